/*
 * A borderless, draggable message dialog that stands in for MessageBox: the static Show fills in
 * the text and button layout, sizes the window from the measured message and blocks in ShowDialog.
 * Clicking a button maps the active MessageBoxButton choice to a result stored in the public
 * DialogResult field, then closes. On first activation the window is centred horizontally on the
 * screen.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MelleTia;

namespace zoom_sdk_demo
{
    /// <summary>
    /// Interaction logic for MessagePop.xaml
    /// </summary>
    public partial class MessagePop : Window
    {
        MessageBoxButton _Buttons;
        /// <summary>
        /// Must be set before the window is used, because the button handlers switch on it to
        /// choose the result. Hidden, unlike Collapsed, keeps each unused button's layout slot, so
        /// the right button stays in place whatever the set.
        /// </summary>
        public MessageBoxButton Buttons
        {
            get { return _Buttons; }
            set
            {
                _Buttons = value;
                switch (value)
                {
                    case MessageBoxButton.OK:
                        Button_Right.Text = "OK";
                        Button_Right.Visibility = Visibility.Visible;
                        Button_Left.Visibility = Visibility.Hidden;
                        Button_Middle.Visibility = Visibility.Hidden;
                        break;
                    case MessageBoxButton.OKCancel:
                        Button_Right.Text = "OK";
                        Button_Right.Visibility = Visibility.Visible;
                        Button_Middle.Text = "Cancel";
                        Button_Middle.Visibility = Visibility.Visible;
                        Button_Left.Visibility = Visibility.Hidden;
                        break;
                    case MessageBoxButton.YesNo:
                        Button_Right.Text = "Yes";
                        Button_Right.Visibility = Visibility.Visible;
                        Button_Middle.Text = "No";
                        Button_Middle.Visibility = Visibility.Visible;
                        Button_Left.Visibility = Visibility.Hidden;
                        break;
                    case MessageBoxButton.YesNoCancel:
                        Button_Right.Text = "Yes";
                        Button_Right.Visibility = Visibility.Visible;
                        Button_Middle.Text = "No";
                        Button_Middle.Visibility = Visibility.Visible;
                        Button_Left.Text = "Cancel";
                        Button_Left.Visibility = Visibility.Visible;
                        break;
                }
            }
        }
        string _Message;
        /// <summary>
        /// Setting this also pushes the text into Content_Presenter, so the window can be sized
        /// from that control's font afterwards.
        /// </summary>
        public string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                Content_Presenter.Text = value;
            }
        }
        string _Heading;
        public string Heading
        {
            get { return _Heading; }
            set
            {
                _Heading = value;
                Heading_.Text = value;
            }
        }
        /// <summary>
        /// This public field hides Window.DialogResult, so Show returns this value rather than
        /// WPF's property. Cancel is the default if the window closes without a button handler
        /// running.
        /// </summary>
        public DialogResult DialogResult = DialogResult.Cancel;
        /// <summary>
        /// Prevents Window_Activated from centring the window again after the user has dragged it.
        /// </summary>
        bool Relocated = false;
        public MessagePop()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Centres only horizontally; Top is left as it is. For a 1920-wide screen and Width 600,
        /// Left is (1920 - 600) / 2 = 660. A 2000-wide window gives -40, which is clamped to 0 so
        /// the left edge stays on screen.
        /// </summary>
        public void Relocate()
        {
            Left = ((Helper.Get_Screen_Size().Width - Width) / 2);
            Left = Left >= 0 ? Left : 0;
            Relocated = true;
        }
        private void Close_Application(object sender, RoutedEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        public static DialogResult Show(string Message = "", string Heading = "", MessageBoxButton Buttons = MessageBoxButton.OK)
        {
            MessagePop Pop = new MessagePop();
            Pop.Message = Message;
            Pop.Heading = Heading;
            Pop.Buttons = Buttons;
            // Width and height come from the size measured for the message in Content_Presenter's
            // font settings.
            Size S = Helper.Measure_Text_Size(Message, Pop.Content_Presenter.FontFamily, Pop.Content_Presenter.FontStyle, Pop.Content_Presenter.FontWeight, Pop.Content_Presenter.FontStretch, Pop.Content_Presenter.FontSize, 40);
            // The height adds a fixed 200 to the text height, so a text height of 60 yields a
            // 260-high window.
            Pop.Height = 200 + S.Height;
            Pop.Width = S.Width;
            // Blocks until a handler or Close_Application closes the window, then the chosen
            // result is read back.
            Pop.ShowDialog();
            return Pop.DialogResult;
        }
        private void Button_Right_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handled keeps the press from reaching Border_MouseDown, whose DragMove would then act
            // on the closed window.
            e.Handled = true;
            switch (Buttons)
            {
                case MessageBoxButton.OK:
                    DialogResult = DialogResult.OK;
                    break;
                case MessageBoxButton.OKCancel:
                    DialogResult = DialogResult.OK;
                    break;
                case MessageBoxButton.YesNo:
                    DialogResult = DialogResult.Yes;
                    break;
                case MessageBoxButton.YesNoCancel:
                    DialogResult = DialogResult.Yes;
                    break;
            }
            Close();
        }
        /// <summary>
        /// Middle is "Cancel" for OK/Cancel and "No" for Yes/No sets, so it maps to Cancel or No.
        /// </summary>
        private void Button_Middle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            switch (Buttons)
            {
                case MessageBoxButton.OK:
                    DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButton.OKCancel:
                    DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButton.YesNo:
                    DialogResult = DialogResult.No;
                    break;
                case MessageBoxButton.YesNoCancel:
                    DialogResult = DialogResult.No;
                    break;
            }
            Close();
        }
        /// <summary>
        /// The left button is shown only for YesNoCancel, where it is labelled "Cancel".
        /// </summary>
        private void Button_Left_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void Window_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the window regains focus, so the flag limits centring to
            // the first time. By then Show has already set Width.
            if (!Relocated) Relocate();
        }
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons are filtered out
            // here.
            if (e.ChangedButton == MouseButton.Left) DragMove();
        }
    }
}
