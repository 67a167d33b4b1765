/*
 * A TextBox with a watermark-text property and a ShowWatermark flag. The flag is cleared on focus
 * and set again when focus leaves an empty box. A template part named ClearButton empties the
 * text. OnApplyTemplate finds that button, and from then on each text change shows it only while
 * there is text.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Desktop
{
	public sealed class WatermarkTextBox : TextBox
	{
		#region PrivateField
        /// <summary>
        /// Null until OnApplyTemplate runs, and stays null if the template has no Button named
        /// ClearButton.
        /// </summary>
        private Button ClearButton;
        #endregion
		
        public static readonly DependencyProperty WatermarkTextProperty = DependencyProperty.Register("WatermarkText", typeof(string), typeof(WatermarkTextBox), new PropertyMetadata("请输入..."));

        public string WatermarkText
        {
            get
            {
                return (string)GetValue(WatermarkTextProperty);
            }
            set
            {
                SetValue(WatermarkTextProperty, value);
            }
        }

        /// <summary>
        /// Starts true, so a fresh control reports the watermark as shown.
        /// </summary>
        public static readonly DependencyProperty ShowWatermarkProperty = DependencyProperty.Register("ShowWatermark", typeof(bool), typeof(WatermarkTextBox), new PropertyMetadata(true));

        public bool ShowWatermark
        {
            get
            {
               
                return (bool)GetValue(ShowWatermarkProperty);
            }
            // Only the focus handlers change the flag, but styles and bindings can still read it
            // as a dependency property.
            private set
            {
                SetValue(ShowWatermarkProperty, value);
            }
        }
		#region Event
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ClearButton = GetTemplateChild("ClearButton") as Button;
            if (ClearButton != null)
            {
                ClearButton.Click += ClearButton_Click;
            }
        }
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            Text = string.Empty;
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Text set before the template is applied leaves the button's visibility as the
            // template defines it until the next change.
            if (ClearButton == null)
            {
                return;
            }
            if(!string.IsNullOrEmpty(Text))
            {
                ClearButton.Visibility=Visibility.Visible;
            }else{
                ClearButton.Visibility=Visibility.Collapsed;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            ShowWatermark = false;
        }
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // When focus leaves a box that still has text, ShowWatermark stays false.
            if (string.IsNullOrEmpty(Text))
            {
                ShowWatermark = true;
            }
        }
        #endregion
	}
}
