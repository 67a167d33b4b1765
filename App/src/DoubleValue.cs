/// <summary>
/// Holds a double; type code 24.
/// </summary>
internal sealed class DoubleValue : VariantBase
{
    private double _value;

    public double Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 24;
    }
}
