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

		public void SetConfirmed(bool value)
		{
			this.confirmed = value;
		}

		public void SetFolder(string value)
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
