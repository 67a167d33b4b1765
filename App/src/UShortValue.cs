/// <summary>
/// Holds a ushort; type code 19.
/// </summary>
internal sealed class UShortValue : VariantBase
{
    private ushort _value;

    public ushort Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 19;
    }
}
