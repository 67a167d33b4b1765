/// <summary>
/// Holds a short; type code 4.
/// </summary>
internal sealed class Int16Value : VariantBase
{
    private short _value;

    public short Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 4;
    }
}
