namespace App.Desktop
{
	public static class PlugInEnvironment
	{
		/// <summary>
		/// The Maya theme, one of the two ids LauncherApp sets.
		/// </summary>
		public static readonly string MayaId = StringLookup.Get(1092372442);
	}
}
