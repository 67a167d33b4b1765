/// <summary>
/// Holds a char; type code 15.
/// </summary>
internal sealed class CharValue : VariantBase
{
    private char _value;

    public char Value()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 15;
    }
}
