namespace App.Desktop
{
	public static class ApiCommon
	{
		/// <summary>
		/// The server's file type of a tool's files.
		/// </summary>
		public const string ToolFileType = "tool";
	}
}
