/// <summary>
/// Holds a byte; type code 5.
/// </summary>
internal sealed class ByteVariant : VariantBase
{
    private byte _value;

    public byte Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 5;
    }
}
