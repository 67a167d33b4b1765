/// <summary>
/// One type layer: Type 0 pointer, 1 by-ref, 2 array of Rank dimensions.
/// </summary>
internal sealed class TypeSpecifier
{
    public int Type { get; set; }

    public int Rank { get; set; }
}
