/// <summary>
/// Holds a short; type code 21.
/// </summary>
internal sealed class ShortValue : VariantBase
{
    private short _value;

    public short Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 21;
    }
}
