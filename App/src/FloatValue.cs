/// <summary>
/// Holds a float; type code 20.
/// </summary>
internal sealed class FloatValue : VariantBase
{
    private float _value;

    public float Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 20;
    }
}
