/*
 * Part of the Dashboard window that ends video sessions and reads network details. A timer tick
 * handler sends the user's JWT and session identifiers to an API. When the reply message equals a
 * stored string, it makes a second API call, shows the taskbar, closes the player view and stops
 * the timer. A second handler reads the public IP and picks a MAC address from the adapters that
 * are up, and failures in both handlers are written to the update log. A helper opens a stored URI
 * through the Windows launcher.
 */
using System;
using System.ComponentModel;

using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

using System.Windows;

using System.Windows.Controls;

using MelleTia.Modals;
using MaterialDesignThemes.Wpf;
using System.Net.Http;
using Newtonsoft.Json;
using MelleTia.Classess;
using Site_Wrapper.Classes;
using Support;
using Keys = System.Windows.Forms.Keys;





namespace MelleTia
{
    public partial class Dashboard : Window
    {
        /// <summary>
        /// Checks whether the current video session is still valid and closes the player when the server reports otherwise
        /// </summary>
        private async void JwPlayerAccessCheck_Tick(object sender, EventArgs e)
        {
            // Only assigned in the catch block, where it becomes the log entry's prefix.
            string errorMessage;
            try
            {
                // The request carries the JWT plus the user, course, stream, subject and video
                // identifiers.
                kGetLiveLat_LongResponseWithAUth liveLatLongResponse = await ApiClient.GetLiveLatLongWithAuth(userData.User_Data.jwt, userid, courseid, streamid, subjectid, streamid, Video_Id);

                // Only an exact match shuts the player down; any other message leaves it open and
                // the next tick checks again.
                if (liveLatLongResponse.message == StringTable.GetString2(25836))
                {
                    // Awaited before the teardown, so if this call throws, the catch logs it and
                    // the player and timer keep running.
                    await ApiClient.GetWholeCourse(userData.User_Data.user_data.id, userData.User_Data.jwt, "", encryptedUrlResponse.message, StringTable.GetString2(25873));
                    Taskbar.Show();
                    watermark retryWatermark = new watermark();
                    retryWatermark.Hide();
                    jwPlayerView.Close();
                    // Stopping the timer ends the polling; otherwise every later tick would send
                    // the check again.
                    jwPlayerAccessTimer.Stop();
                }
            }
            catch (Exception lastException)
            {
                errorMessage = StringTable.GetString2(25888);
                // The entry holds prefix, stack trace, a stored separator, a timestamp in the
                // global format and the exception message.
                fileWriter.writeByStream(clsGlobal._kupdateAPIRelatedLogger, errorMessage + lastException.StackTrace + Environment.NewLine + StringTable.GetString2(4387) + DateTime.Now.ToString(clsGlobal._DtFormat) + Environment.NewLine + lastException.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Collects the public IP and the MAC address of the active network adapter
        /// </summary>
        private async void CollectNetworkInfo(object sender, EventArgs e)
        {
            // Called outside the try, so an exception here is not caught by the handler below.
            string publicIp = Helper.GetPublicIP();
            string logPrefix = StringTable.GetString2(25939);
            string statusText = StringTable.GetString2(3594);
            string versionText = EmbeddedData.ReadDouble(12156).ToString(StringTable.GetString2(15940));
            string macAddress = "";
            UserProfile userProfile = new UserProfile();

            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                // The loop never breaks, so the last qualifying adapter wins; with adapter A up
                // with an address and adapter B up with an empty one, A's address is kept.
                foreach (NetworkInterface currentInterface in networkInterfaces)
                {
                    if (currentInterface.OperationalStatus == OperationalStatus.Up && !currentInterface.Description.Contains(StringTable.GetString2(1104)) && !currentInterface.Description.Contains(StringTable.GetString2(1119)))
                    {
                        if (currentInterface.GetPhysicalAddress().ToString() != "")
                        {
                            macAddress = currentInterface.GetPhysicalAddress().ToString();
                        }
                    }
                }
            }
            catch
            {
                // Any address found before the exception is replaced by a stored fallback string.
                macAddress = StringTable.GetString2(1132);
                fileWriter.writeByStream(clsGlobal._kupdateAPIRelatedLogger, logPrefix + StringTable.GetString2(4387) + DateTime.Now.ToString(clsGlobal._DtFormat) + Environment.NewLine);
            }

            string resolvedMacAddress = macAddress;
        }

        private static async Task<bool> LaunchUriAsync()
        {
            // Returns the result of the WinRT launcher, which is true when the URI was launched.
            return await Windows.System.Launcher.LaunchUriAsync(new Uri(StringTable.GetString2(36707)));
        }
    }
}
