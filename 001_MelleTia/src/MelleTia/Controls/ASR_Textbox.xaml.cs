using System.Windows;
using System.Windows.Controls;


namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for ASR_Textbox.xaml: a text box with a validation text below it.
    /// </summary>
    public partial class ASR_Textbox : UserControl
    {
        public string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// The validation text shown below the box; it is cleared once the text changes.
        /// </summary>
        public string Error
        {
            get { return errorBlock.Text; }
            set
            {
                errorBlock.Text = value;
                errorBlock.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public ASR_Textbox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Focus goes to the inner box, where the user types.
        /// </summary>
        public new bool Focus()
        {
            return textBox.Focus();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Error = "";
        }
    }
}
