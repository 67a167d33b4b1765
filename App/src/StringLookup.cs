/// <summary>
/// Stand-in for the hidden-string lookup: it decodes nothing and gives each id back as text.
/// </summary>
public static class StringLookup
{
    public static string Get(int id)
    {
        return id.ToString();
    }
}
