using System;
using System.Diagnostics;
using System.Web.Script.Serialization;
using System.Windows;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Model.Data;

namespace App.Desktop
{
	/// <summary>
	/// LauncherApp's update check against the server's newest client version.
	/// </summary>
	public static class UpdateLauncher
	{
		private static JavaScriptSerializer jss = new JavaScriptSerializer();
		private static string updateUrl;

		/// <summary>
		/// True once the update has been started in this run.
		/// </summary>
		public static bool HasLaunched { get; private set; }

		/// <summary>
		/// Asks the server for the newest client version; true when it is newer than this
		/// assembly's.
		/// </summary>
		public static bool InvokeHostCheck(out string version)
		{
			LoginResult result = HttpHelper.ExecuteScalar<LoginResult>(WCF.Url, WCF.GetClientVersion, jss);
			version = result.Message;
			updateUrl = result.Url;
			return result.Success && new Version(version) > typeof(UpdateLauncher).Assembly.GetName().Version;
		}

		/// <summary>
		/// Opens the update's address and closes this client so the new one can take its place.
		/// </summary>
		public static void RelaunchApplication()
		{
			if (!HasLaunched)
			{
				Process.Start(updateUrl);
				HasLaunched = true;
			}
			Application.Current.Shutdown();
		}
	}
}
