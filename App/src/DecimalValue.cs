/// <summary>
/// Holds a decimal; type code 7.
/// </summary>
internal sealed class DecimalValue : VariantBase
{
    private decimal _value;

    public decimal Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 7;
    }
}
