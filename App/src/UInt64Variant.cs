/// <summary>
/// Holds a ulong; type code 18.
/// </summary>
internal sealed class UInt64Variant : VariantBase
{
    private ulong _value;

    public ulong Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 18;
    }
}
