/// <summary>
/// Holds a sbyte; type code 22.
/// </summary>
internal sealed class ByteValue : VariantBase
{
    private sbyte _value;

    public sbyte Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 22;
    }
}
