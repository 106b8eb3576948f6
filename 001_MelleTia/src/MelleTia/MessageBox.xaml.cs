/*
 * Shows a modal message dialog and reports which button closed it. Show creates the window and
 * sets its text and button layout through the Message, Heading and Buttons setters. It then sizes
 * the window from the measured message text, blocks in ShowDialog and returns the DialogResult
 * field. Each button handler maps the current Buttons value to a result before closing, so Buttons
 * must be set before any click. The border drags the window, and on activation Window_Activated
 * calls Relocate while _Relocate is true.
 */
using MelleTia.Controls;
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for MessageBox.xaml
    /// </summary>
    public partial class MessageBox : Window
    {

        /// <summary>
        /// A plain field hides Window.DialogResult, so the handlers can store a result without the
        /// assignment itself closing the window. Show reads this field after ShowDialog returns. It
        /// starts as None, which is also what a close without any button press yields.
        /// </summary>
        public new MelleTia.DialogResult DialogResult = DialogResult.None;

        MessageBoxButton _Buttons;

        string _Message;

        string _Heading;

        /// <summary>
        /// Window_Activated checks this flag. While it is true, the next activation recenters the
        /// window, and Relocate then resets the flag.
        /// </summary>
        bool _Relocate = false;

        public MessageBoxButton Buttons
        {
            get
            {
                return _Buttons;
            }

            set
            {
                _Buttons = value;

                // Each of the four values sets the label and visibility of every button. Hidden
                // keeps a button's layout space, so the buttons do not shift. Any other value
                // leaves the buttons unchanged.
                if (value == MessageBoxButton.OK)
                {
                    leftButton.Text = "OK";
                    leftButton.Visibility = Visibility.Visible;
                    rightButton.Visibility = Visibility.Hidden;
                    middleButton.Visibility = Visibility.Hidden;
                }

                else if (value == MessageBoxButton.OKCancel)
                {
                    leftButton.Text = "OK";
                    leftButton.Visibility = Visibility.Visible;
                    middleButton.Text = "Cancel";
                    middleButton.Visibility = Visibility.Visible;
                    rightButton.Visibility = Visibility.Hidden;
                }

                else if (value == MessageBoxButton.YesNo)
                {
                    leftButton.Text = "Yes";
                    leftButton.Visibility = Visibility.Visible;
                    middleButton.Text = "No";
                    middleButton.Visibility = Visibility.Visible;
                    rightButton.Visibility = Visibility.Hidden;
                }

                else if (value == MessageBoxButton.YesNoCancel)
                {
                    leftButton.Text = "Yes";
                    leftButton.Visibility = Visibility.Visible;
                    middleButton.Text = "No";
                    middleButton.Visibility = Visibility.Visible;
                    rightButton.Text = "Cancel";
                    rightButton.Visibility = Visibility.Visible;
                }
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
                messageText.Text = value;
            }
        }

        public string Heading
        {
            get
            {
                return _Heading;
            }

            set
            {
                _Heading = value;
                headingText.Text = value;
            }
        }

        public void Relocate()
        {
            // This centers the window horizontally. For example, a screen width of 1920 and a
            // Width of 600 give a Left of 660. A window wider than the screen gets a negative
            // Left, which is clamped to 0. Top is left unchanged.
            Left = (Helper.Get_Screen_Size().Width - Width) / 2;

            Left = Left >= 0 ? Left : 0;

            _Relocate = false;
        }

        private void Close_Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing through this button reports None, the same as making no choice.
            DialogResult = DialogResult.None;
            Close();
        }

        public static DialogResult Show(string Message = "", string Heading = "", MessageBoxButton Buttons = MessageBoxButton.OK)
        {
            MessageBox messageBox = new MessageBox();

            messageBox.Message = Message;
            messageBox.Heading = Heading;
            messageBox.Buttons = Buttons;

            // The message is measured with the text block's own font settings, and 450 is passed
            // as the last argument to Helper.Measure_Text_Size.
            Size Size = Helper.Measure_Text_Size(Message, messageBox.messageText.FontFamily, messageBox.messageText.FontStyle, messageBox.messageText.FontWeight, messageBox.messageText.FontStretch, messageBox.messageText.FontSize, 450);

            // A measured text height of 40 gives a window 150 high. The width follows the measured
            // text width directly.
            messageBox.Height = 110 + Size.Height;
            messageBox.Width = Size.Width;

            messageBox.ShowDialog();

            return messageBox.DialogResult;
        }

        private void Button_Left_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handled keeps the press from reaching Border_MouseDown, whose DragMove would
            // run on the closed window.
            e.Handled = true;
            // The left button is the affirmative choice: OK in the OK layouts and Yes in the Yes
            // layouts.
            if (Buttons == MessageBoxButton.OK)
                DialogResult = DialogResult.OK;

            else if (Buttons == MessageBoxButton.OKCancel)
                DialogResult = DialogResult.OK;

            else if (Buttons == MessageBoxButton.YesNo)
                DialogResult = DialogResult.Yes;

            else if (Buttons == MessageBoxButton.YesNoCancel)
                DialogResult = DialogResult.Yes;

            Close();
        }

        private void Button_Middle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // The middle button yields No in both Yes/No layouts and None otherwise.
            if (Buttons == MessageBoxButton.OK)
                DialogResult = DialogResult.None;

            else if (Buttons == MessageBoxButton.OKCancel)
                DialogResult = DialogResult.None;

            else if (Buttons == MessageBoxButton.YesNo)
                DialogResult = DialogResult.No;

            else if (Buttons == MessageBoxButton.YesNoCancel)
                DialogResult = DialogResult.No;

            Close();
        }

        private void Button_Right_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // The setter shows this button only for YesNoCancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            if(_Relocate == true)
                Relocate();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is held down, hence the check.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }
    }
}
