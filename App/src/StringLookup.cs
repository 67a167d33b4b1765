/// <summary>
/// Stand-in for the hidden-string lookup: it decodes nothing and gives each id back as text.
/// Get and amf are the two names the code calls it by.
/// </summary>
public static class StringLookup
{
    public static string Get(int id)
    {
        return id.ToString();
    }

    public static string amf(int id)
    {
        return Get(id);
    }
}
