/// <summary>
/// A variant holding no value.
/// </summary>
internal class NullVariant : VariantBase
{
}
