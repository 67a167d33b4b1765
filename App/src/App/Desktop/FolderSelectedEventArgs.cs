using System;

namespace App.Desktop
{
	/// <summary>
	/// SettingsWindow's outcome: whether the user confirmed, and the folder picked.
	/// </summary>
	public sealed class FolderSelectedEventArgs : EventArgs
	{
		private bool confirmed;
		private string folder;

		public void air(bool value)
		{
			this.confirmed = value;
		}

		public void air(string value)
		{
			this.folder = value;
		}

		public bool IsConfirmed()
		{
			return this.confirmed;
		}

		public string Folder()
		{
			return this.folder;
		}
	}
}
