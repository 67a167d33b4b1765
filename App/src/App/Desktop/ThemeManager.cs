namespace App.Desktop
{
	/// <summary>
	/// Keeps the id of the theme LauncherApp chose at start.
	/// </summary>
	public static class ThemeManager
	{
		private static string theme = string.Empty;

		public static void SetTheme(string themeId)
		{
			theme = themeId;
		}

		public static string GetTheme()
		{
			return theme;
		}
	}
}
