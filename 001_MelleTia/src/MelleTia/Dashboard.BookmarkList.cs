/*
 * Refreshes the lecture's bookmarks in the chat window. It first asks the server for the bookmark
 * list, then sends an update request keyed on the last listed bookmark's id, and adds each
 * bookmark that the update returns. Both calls pass the user id, this lecture id and the stored
 * JWT.
 */
namespace MelleTia
{
    using Support;
    using Modals;
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Windows;
    using System.Windows.Threading;


    public partial class Dashboard : Window
    {

        #region Bookmarks

        /// <summary>
        /// Being async void, callers cannot await this method, and every failure stays inside it.
        /// </summary>
        public async void UpdateAllBookmarks()
        {
            try
            {
                Modals.BookMarkAddOrDeletePositiveResponseForomServer responsefromserver = await ApiClient.BookmarkAddOrDelete(userData.User_Data.user_data.id, this.lectureid, "learner", "vod", "list", "", jwt: userData.User_Data.jwt);
                if (responsefromserver.status == "Success")
                {
                    // If the list comes back empty, Last() throws, the catch absorbs it, and no
                    // bookmarks are added.
                    Modals.BookMarkAddOrDeletePositiveResponseForomServer responsefromserver_new = await ApiClient.BookmarkAddOrDelete(userData.User_Data.user_data.id, this.lectureid, "learner", "vod", "update", responsefromserver.data.Last().id, jwt: userData.User_Data.jwt);
                    foreach (var item in responsefromserver_new.data)
                    {
                        // Each bookmark is tagged with the media id of the stream selected when
                        // the loop runs.
                        chattingWindow.Add_Bookmark(item.time, item.info, item.id, selectedStream.media_id);
                    }
                }
                else
                {
                    // Any status but "Success", including a null status, takes this path and ends in
                    // the empty catch.
                    throw new Exception("400 error or not 200");
                }
            }
            catch (Exception exc)
            {

            }
        }

        #endregion
    }
}
