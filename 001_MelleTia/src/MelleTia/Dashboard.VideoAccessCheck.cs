/*
 * Polls the server on each tick with the user's token and the current course, stream, subject and
 * video ids; when the reply message matches one stored string, it makes a course request, shows
 * the taskbar, closes the video player and stops both access timers.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using MelleTia.Classess;
using Site_Wrapper.Classes;
using Support;

namespace MelleTia
{
    public partial class Dashboard : Window, IComponentConnector
    {
        private async void VideoPlayerAccessCheck_Tick(object sender, EventArgs e)
        {
            // Async void handlers pass uncaught exceptions to no caller, so failures are logged
            // here instead.
            try
            {
                var liveLatLongResponse = await ApiClient.GetLiveLatLongWithAuth(userData.User_Data.jwt, userid, courseid, streamid, subjectid, streamid, Video_Id);
                if (liveLatLongResponse.message == StringTable.GetString2(25836))
                {
                    await ApiClient.GetWholeCourse(userData.User_Data.user_data.id, userData.User_Data.jwt, "", encryptedUrlResponse.message, StringTable.GetString2(25873));
                    Taskbar.Show();
                    watermark watermarkWindow = new watermark();
                    watermarkWindow.Hide();
                    videoPlayer.Close();
                    // Stopping both timers keeps later ticks from repeating this shutdown.
                    videoPlayerAccessTimer.Stop();
                    jwPlayerAccessTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = StringTable.GetString2(25888);
                // Appends the stack trace, a timestamp in the shared date format and the exception
                // message.
                fileWriter.writeByStream(clsGlobal._kupdateAPIRelatedLogger,
                    errorMessage + ex.StackTrace + Environment.NewLine
                    + StringTable.GetString2(4387) + DateTime.Now.ToString(clsGlobal._DtFormat) + Environment.NewLine
                    + ex.Message + Environment.NewLine);
            }
        }
    }
}
