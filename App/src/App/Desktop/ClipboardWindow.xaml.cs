namespace App.Desktop
{
    using System;
    using System.Windows;

    public sealed partial class ClipboardWindow : System.Windows.Window
    {
        private string savedText;

        public ClipboardWindow()
        {
            this.InitializeComponent();
        }

        public string GetSavedText()
        {
            return this.savedText;
        }

        public void SetSavedText(string value)
        {
            this.savedText = value;
        }

        /// <summary>
        /// Empty text copies nothing and shows no message. Any exception, a missing resource key
        /// included, is logged and shown as an error message instead of leaving the handler.
        /// </summary>
        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.clipboardTextBox.Text))
                {
                    Clipboard.SetDataObject(this.clipboardTextBox.Text);
                    DispatchHelper.ShowMessage(MessageKind.Success, this.FindResource("CopySuccess").ToString(), null);
                }
            }
            catch (Exception err)
            {
                ErrorLogger.GetInstance().LogException(err);
                DispatchHelper.ShowMessage(MessageKind.Error, this.FindResource("Copyfailure").ToString(), null);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The saved text has to be set before the window loads; null or empty leaves the text
            // box as it is.
            if (!string.IsNullOrEmpty(this.GetSavedText()))
            {
                this.clipboardTextBox.Text = this.GetSavedText();
            }
        }

        private void TitleBar_MouseLeftButtonDown(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // DragMove throws unless the left button is down, so a late event does nothing.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
