/*
 * Switches the chat panel among three tabs (the chat history list, the message list and the
 * bookmark list) by inverting the tab buttons' colours and showing only the chosen list, and hides
 * the composer when IsVOD is true. Public events store their subscribers in private delegate
 * fields, and each "plain" and "1" event pair is raised together, so a listener on either pair
 * sees the same click. Add_Bookmark creates rows whose click and delete relay through those
 * fields, and Delete_Bookmark removes them. Load_Subscribe_Chat checks static channel state and,
 * when primary notices are on, may show a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using System.Security.Policy;


namespace MelleTia
{
    /// <summary>
    /// ChattingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ChattingWindow : UserControl
    {
        private void btnlive_Click(object sender, RoutedEventArgs e)
        {
            // The active tab is drawn black on white and the other two white on black; each tab
            // handler sets all three buttons, so the look never depends on which tab was shown
            // before.
            liveButton.Foreground = Brushes.Black;
            liveButton.Background = Brushes.White;

            vodButton.Foreground = Brushes.White;
            vodButton.Background = Brushes.Black;

            bookmarkButton.Foreground = Brushes.White;
            bookmarkButton.Background = Brushes.Black;

            ChatHistoryList.Visibility = Visibility.Visible;
            MessageList.Visibility = Visibility.Hidden;
            bookmarkListBox.Visibility = Visibility.Hidden;
            // In VOD mode the composer and send button are disabled and hidden, so nothing can be
            // sent from this tab.
            if (IsVOD == true)
            {
                MessageComposer.IsEnabled = false;
                SendButtonBorder.IsEnabled = false;
                SendButtonBorder.Visibility = Visibility.Hidden;
                MessageComposer.Visibility = Visibility.Hidden;


            }
            // Every tab handler sets the attach-file border visible and the preview hidden, so a
            // preview from an earlier tab does not stay on screen.
            AddFileBorder.Visibility = Visibility.Visible;
            PreviewBorder.Visibility = Visibility.Hidden;
        }
        private void btnvod_Click(object sender, RoutedEventArgs e)
        {

            vodButton.Foreground = Brushes.Black;
            vodButton.Background = Brushes.White;
            liveButton.Foreground = Brushes.White;
            liveButton.Background = Brushes.Black;
            bookmarkButton.Foreground = Brushes.White;
            bookmarkButton.Background = Brushes.Black;

            ChatHistoryList.Visibility = Visibility.Hidden;
            MessageList.Visibility = Visibility.Visible;
            bookmarkListBox.Visibility = Visibility.Hidden;
            // Selects the last message so ScrollIntoView brings the newest one into view; with 5
            // items the index is 4.
            MessageList.SelectedIndex = MessageList.Items.Count - 1;
            MessageList.ScrollIntoView(MessageList.SelectedItem);
            if (IsVOD == true)
            {
                MessageComposer.IsEnabled = false;
                MessageComposer.Visibility = Visibility.Hidden;
                SendButtonBorder.IsEnabled = false;
                SendButtonBorder.Visibility = Visibility.Hidden;
            }
            AddFileBorder.Visibility = Visibility.Visible;
            PreviewBorder.Visibility = Visibility.Hidden;
          

        }
        /// <summary>
        /// Custom accessors keep subscribers in a delegate field, so the class can raise them
        /// itself, with a null check, from its own handlers.
        /// </summary>
        public event EventHandler On_Add_Bookmark_Click
        {
            add { addBookmarkClickHandler += value; }
            remove { addBookmarkClickHandler -= value; }
        }
        public event EventHandler On_savepdf
        {
            add { savePdfHandler += value; }
            remove { savePdfHandler -= value; }
        }
        public event EventHandler On_savepdfclose
        {
            add { savePdfCloseHandler += value; }
            remove { savePdfCloseHandler -= value; }
        }
        public event EventHandler On_Add_Bookmark_Click1
        {
            add { addBookmarkClick1Handler += value; }
            remove { addBookmarkClick1Handler -= value; }
        }
        
        public event EventHandler On_Bookmark_Click
        {
            add { bookmarkClickHandler += value; }
            remove { bookmarkClickHandler -= value; }
        }
        public event EventHandler On_Bookmark_Click1
        {
            add { bookmarkClick1Handler += value; }
            remove { bookmarkClick1Handler -= value; }
        }
        public event EventHandler On_Bookmark_Delete
        {
            add { bookmarkDeleteHandler += value; }
            remove { bookmarkDeleteHandler -= value; }
        }
        public event EventHandler On_Bookmark_Delete1
        {
            add { bookmarkDelete1Handler += value; }
            remove { bookmarkDelete1Handler -= value; }
        }
        public event EventHandler netcheckhide1
        {
            add { netCheckHide1Handler += value; }
            remove { netCheckHide1Handler -= value; }
        }
        public event EventHandler netcheckvisible1
        {
            add { netCheckVisible1Handler += value; }
            remove { netCheckVisible1Handler -= value; }
        }
        /// <summary>
        /// Removes by reference, so the caller must pass the same BookmarkDisplayer that
        /// Add_Bookmark put in the list.
        /// </summary>
        public void Delete_Bookmark(BookmarkDisplayer Bookmark)
        {
            bookmarkListBox.Items.Remove(Bookmark);
        }

        /// <summary>
        /// Adds one row to the bookmarks list. A click on the row keeps its time in
        /// Clicked_Bookmark_Time and is passed on, as is a delete, through the bookmark events of
        /// both players (the dashboard subscribes those of the player it opened).
        /// </summary>
        public void Add_Bookmark(string time, string info, string id, string media_id)
        {
            BookmarkDisplayer bookmark = new BookmarkDisplayer(time, info, id, media_id);
            // The time is stored before either handler runs, so subscribers can read
            // Clicked_Bookmark_Time during the event; the row is passed on as the sender.
            bookmark.On_Control_Click += (s, e) => { Clicked_Bookmark_Time = bookmark.Bookmark_Time; bookmarkClickHandler?.Invoke(s, e); bookmarkClick1Handler?.Invoke(s, e); };
            // A delete does not remove the row here; subscribers are expected to call
            // Delete_Bookmark with the row they receive as sender.
            bookmark.On_Delete += (s, e) => { bookmarkDeleteHandler?.Invoke(s, e); bookmarkDelete1Handler?.Invoke(s, e); };
            bookmarkListBox.Items.Add(bookmark);
        }

        private void BookmarkSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Both add-bookmark handlers get this control as sender and empty args, so they must
            // read whatever they need from the control itself.
            addBookmarkClickHandler?.Invoke(this, EventArgs.Empty);
            addBookmarkClick1Handler?.Invoke(this, EventArgs.Empty);
        }
        private void btnbookmark_Click(object sender, RoutedEventArgs e)
        {
            liveButton.Foreground = Brushes.White;
            liveButton.Background = Brushes.Black;
            vodButton.Foreground = Brushes.White;
            vodButton.Background = Brushes.Black;
            bookmarkButton.Foreground = Brushes.Black;
            bookmarkButton.Background = Brushes.White;

            MessageList.Visibility = Visibility.Hidden;
            ChatHistoryList.Visibility = Visibility.Hidden;
            bookmarkListBox.Visibility = Visibility.Visible;
            // Unlike the other tabs, this branch only hides the composer and the send button and
            // disables the send button.
            if (IsVOD == true)
            {
                MessageComposer.Visibility = Visibility.Hidden;
                SendButtonBorder.Visibility = Visibility.Hidden;
                SendButtonBorder.IsEnabled = false;
            }

            AddFileBorder.Visibility = Visibility.Visible;
            PreviewBorder.Visibility = Visibility.Hidden;
        }

        private void borderbtnAddfile_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Treats a mouse press on the border as a press of the attach-file button, using the
            // same handler.
            Button_AttachFile(sender, e);
        }

        private void gridchat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        public async void Load_Subscribe_Chat()
        {

            // With Channel_Info at 1, the first channel is checked only while a network is
            // available; offline, the method ends with no message.
            if (ChannelState.Channel_Info == 1)
            {
                if (Network.IsAvailableNetworkActive())
                {


                    if (ChannelState.Channel_Info == 1)
                    {
                        // Assumes Channels holds at least one entry whenever Channel_Info is 1.
                        Channel_Total_Chanel_Info Info = ChannelState.Channels[0];
                        // A missing profile or missing subscription info counts as having no
                        // primary channel.
                        if (ReferenceEquals(Info.profileuser, null) || ReferenceEquals(Info.subinfos, null))
                        {

                            // The alert is shown only when primary notices are on; otherwise the
                            // missing data passes silently.
                            if (ChannelState.Notify_Primary)
                            {
                                Alert alert = new Alert("---", "There are no primary/cohort channels present!", "OK!");
                                alert.ShowDialog();

                                return;
                            }

                        }
                    }
                }

            }
			else
			{ 
            // When Channel_Info is not 1, a loaded count of 0 means no channel data, and the same
            // alert applies.
            if (Channel_Full_Subscribe_Detail.loaded == 0)

                {
                    if (ChannelState.Notify_Primary)
                    {
                        Alert alert = new Alert("---", "There are no primary/cohort channels present!", "OK!");
                        alert.ShowDialog();

                        return;
                    }
                }
            }
		
        }

        // The channel check in Load_Subscribe_Chat names these. This program has no channels:
        // Channel_Info and loaded stay 0 and Notify_Primary false, so the check shows nothing.
        private static class ChannelState
        {
            internal static int Channel_Info = 0;
            internal static List<Channel_Total_Chanel_Info> Channels = new List<Channel_Total_Chanel_Info>();
            internal static bool Notify_Primary = false;
        }

        /// <summary>
        /// Both fields are only tested for null by Load_Subscribe_Chat, so their type is left as
        /// object.
        /// </summary>
        private sealed class Channel_Total_Chanel_Info
        {
            public object profileuser;
            public object subinfos;
        }

        private static class Channel_Full_Subscribe_Detail
        {
            internal static int loaded = 0;
        }

        private static class Network
        {
            /// <summary>
            /// NetworkInterface.GetIsNetworkAvailable reports true when any network interface is up
            /// and is not loopback or tunnel; it does not prove the internet can be reached.
            /// </summary>
            internal static bool IsAvailableNetworkActive() => NetworkInterface.GetIsNetworkAvailable();
        }

        private sealed class Alert
        {
            readonly string title;
            readonly string text;

            public Alert(string title, string text, string button)
            {
                this.title = title;
                this.text = text;
            }

            /// <summary>
            /// Shows the text in a standard message box with the title as its caption, and blocks
            /// until the user closes it.
            /// </summary>
            public void ShowDialog() => MessageBox.Show(text, title);
        }
    
        public void Errorlog()
        {

            if (IsVOD == true)
            {

                return;

            }


        }
    }
}
