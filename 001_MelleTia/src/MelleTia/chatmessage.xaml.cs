/*
 * Fills one chat message control with the message text, user name and date from a
 * MessageDisplayerInfo when it is constructed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelleTia.Modals;
using System.Windows.Media.Animation;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for chatmessage.xaml
    /// </summary>
    public partial class chatmessage : UserControl
    {
        public chatmessage(MessageDisplayerInfo MessageInfo)
        {
            // This must run first, because it creates the named elements that the next lines write
            // into.
            InitializeComponent();
            this.MessageText.Text = MessageInfo.Message;
            this.UserNameBox.Text = MessageInfo.UserName;
            // A null, empty or whitespace-only date shows as an empty date box, so a date of only
            // spaces shows nothing.
            if (!String.IsNullOrWhiteSpace(MessageInfo.date))
            {
                this.DateBox.Text = MessageInfo.date;
            }
            else
            {
                this.DateBox.Text = "";
            }
        }

        private void chattext_KeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
