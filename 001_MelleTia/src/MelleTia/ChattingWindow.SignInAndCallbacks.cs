/*
 * Signs the chat control in to Firebase and routes streamed message events. Login_or_Refresh_Auth
 * returns a token: it signs in on the first call, and on later calls refreshes authLink, retrying
 * while the refreshed link reports expired. Both the live and the VOD subscriptions, whether keyed
 * by user or by type, pass their events to shared handlers. Helpers empty whole lists once their
 * item count exceeds a threshold read from EmbeddedData.
 */
using Firebase.Auth;
using Firebase.Database.Streaming;
using MelleTia.Modals;
using Support;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for ChattingWindow.xaml
    /// </summary>
    public partial class ChattingWindow : UserControl
    {

        /// <summary>
        /// First call signs in (creating the account if sign-in throws) and sets isSignedIn; every
        /// later call only refreshes the existing authLink.
        /// </summary>
        private async Task<string> Login_or_Refresh_Auth()
        {
            if (isSignedIn == false)
            {
                try
                {
                    authLink = authProvider.SignInWithEmailAndPasswordAsync(userEmail, signInPassword).Result;
                }
                catch (Exception)
                {
                    // If creation also throws, the exception propagates and isSignedIn stays
                    // false, so the next call retries the full sign-in.
                    authLink = authProvider.CreateUserWithEmailAndPasswordAsync(userEmail, signInPassword, userName, false).Result;
                }
                isSignedIn = true;

                return authLink.FirebaseToken;
            }

            int retryCount = EmbeddedData.ReadInt32(10704);
            // One refresh runs before expiry is checked, so an already valid link needs a single
            // call.
            FirebaseAuthLink freshLink = await authLink.GetFreshAuthAsync();
            // The loop ends when the link is valid or the counter reaches the limit; if the limit
            // is reached, the token is returned even if it is still expired.
            while (freshLink.IsExpired() && retryCount < EmbeddedData.ReadInt32(10728))
            {
                freshLink = await authLink.GetFreshAuthAsync();
                // The number of retries depends on three embedded values: the start count, this
                // step and the limit.
                retryCount += EmbeddedData.ReadInt32(10724);
            }

            return freshLink.FirebaseToken;
        }

        /// <summary>
        /// This delegates entirely, so a call made before sign-in performs the full sign-in.
        /// </summary>
        private Task<string> RefreshAuthTokenAsync() => Login_or_Refresh_Auth();

        private void OnLiveByUserMessage(FirebaseEvent<MessageToSend> item)
        {
            // Messages that arrive by user or by type go through the same handler.
            HandleLiveMessage(item);
        }

        private void OnLiveByTypeMessage(FirebaseEvent<MessageToSend> item)
        {
            HandleLiveMessage(item);
        }

        private void SetPopupRowHeight()
        {
            RowPopup.Height = new GridLength(EmbeddedData.ReadDouble(1688));
        }

        private void OnVodByUserMessage(FirebaseEvent<MessageToSend> item)
        {
            HandleVodMessage(item);
        }

        private void OnVodByTypeMessage(FirebaseEvent<MessageToSend> item)
        {
            HandleVodMessage(item);
        }

        private DateTimeOffset GetMessageSortTime(MessageDisplayerInfo info) => ParseTimestamp(info.date);

        private void ClearMessageList()
        {
            // Above the threshold the whole list is cleared, not trimmed; at or below it, nothing
            // changes.
            if (MessageList.Items.Count > EmbeddedData.ReadInt32(1696)) { MessageList.Items.Clear(); }
        }

        private DateTimeOffset GetDisplayerSortTime(MessageDisplayerInfo info) => ParseTimestamp(info.date);

        private void ClearChatHistory()
        {
            if (ChatHistoryList.Items.Count > EmbeddedData.ReadInt32(1700)) { ChatHistoryList.Items.Clear(); }
        }
    }
}
