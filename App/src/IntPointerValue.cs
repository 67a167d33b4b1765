/// <summary>
/// Holds a nint; type code 13.
/// </summary>
internal sealed class IntPointerValue : VariantBase
{
    private nint _value;

    public nint Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 13;
    }
}
