using System.Windows;
using BrineNix.ToolBox.Common;

namespace App.Desktop
{
	public sealed partial class PromptWindow : Window
	{
		public PromptWindow()
		{
			this.InitializeComponent();
		}

		private void ConfirmButton_Click(object sender, RoutedEventArgs e)
		{
			// The flag is saved only if the user does not confirm. The window closes either way.
			DispatchHelper.ShowMessage(MessageKind.Confirm, this.FindResource(StringLookup.Get(1092372068)).ToString(), null);
			if (!DispatchHelper.Confirmed)
			{
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372315), StringLookup.Get(1092372088), AppState.dataDirectory);
			}
			this.Close();
		}
	}
}
