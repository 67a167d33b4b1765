/// <summary>
/// Variant subclass that stores one char, with no accessors of its own.
/// </summary>
internal sealed class CharHolder : VariantBase
{
    private char _value;
}
