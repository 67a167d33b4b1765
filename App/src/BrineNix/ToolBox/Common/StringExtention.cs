namespace BrineNix.ToolBox.Common
{
    public static class StringExtention
    {
        /// <summary>
        /// "true" in any case, or "1", is true; anything else, empty or null included, is false.
        /// </summary>
        public static bool ToBool(this string value)
        {
            bool result;
            if (bool.TryParse(value, out result))
            {
                return result;
            }
            return value == "1";
        }
    }
}
