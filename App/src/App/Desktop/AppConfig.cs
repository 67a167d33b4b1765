namespace App.Desktop
{
	public static class AppConfig
	{
		/// <summary>
		/// INI section holding the tool folder, under the key "Path".
		/// </summary>
		public const string ToolFileSectionPath = "ToolFile";
	}
}
