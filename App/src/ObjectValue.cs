/// <summary>
/// Holds a object; type code 8.
/// </summary>
internal sealed class ObjectValue : VariantBase
{
    private object _value;

    public object Content()
    {
        return this._value;
    }

    public override int GetTypeCode()
    {
        return 8;
    }
}
