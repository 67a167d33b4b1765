/// <summary>
/// Holds a uint; type code 2.
/// </summary>
internal sealed class UIntValue : VariantBase
{
    private uint _value;

    public uint Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 2;
    }
}
