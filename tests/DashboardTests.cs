using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MelleTia;
using MelleTia.Modals;
using Support;
using Xunit;

namespace Tests
{
    [Collection("Base address")]
    public class DashboardTests
    {
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The Dashboard's bookmark calls in the forms it sends them: the add hands the chat window
        /// the reply's last entry, the list form (and its update) loads the video's bookmarks, the
        /// delete sends the bookmark's id; each is read as done on "Success".
        /// </summary>
        [Fact]
        public void BookmarksAddListAndDeleteInTheDashboardsCallForms()
        {
            int port = FreePort();
            string before = Api_Manager.Base_Endpoint;
            using (LearningServer.Server server = new LearningServer.Server(port, TextWriter.Null))
            {
                server.Start();
                Api_Manager.Base_Endpoint = "http://127.0.0.1:" + port + "/";
                try
                {
                    string jwt = server.Store.IssueJwt("7");

                    BookMarkAddOrDeletePositiveResponseForomServer added = ApiClient.BookmarkAddOrDelete("7", "lecture-1", "95.5", "intro", "Add", "", jwt).Result;
                    Assert.Equal("Success", added.status);
                    BookmarkData bookmark = added.data.Last();
                    Assert.Equal(("95.5", "intro"), (bookmark.time, bookmark.info));

                    BookMarkAddOrDeletePositiveResponseForomServer listed = ApiClient.BookmarkAddOrDelete("7", "lecture-1", "learner", "vod", "list", "", jwt: jwt).Result;
                    Assert.Equal("Success", listed.status);
                    BookMarkAddOrDeletePositiveResponseForomServer updated = ApiClient.BookmarkAddOrDelete("7", "lecture-1", "learner", "vod", "update", listed.data.Last().id, jwt: jwt).Result;
                    Assert.Equal(new[] { bookmark.id }, updated.data.Select(b => b.id));
                    Assert.Empty(ApiClient.BookmarkAddOrDelete("7", "lecture-2", "learner", "vod", "list", "", jwt: jwt).Result.data);

                    BookMarkAddOrDeletePositiveResponseForomServer deleted = ApiClient.BookmarkAddOrDelete("7", "lecture-1", bookmark.time, "", "Delete", bookmark.id, jwt).Result;
                    Assert.Equal("Success", deleted.status);
                    Assert.Empty(deleted.data);
                    Assert.NotEqual("Success", ApiClient.BookmarkAddOrDelete("7", "lecture-1", "95.5", "", "Delete", bookmark.id, jwt).Result.status);
                }
                finally
                {
                    Api_Manager.Base_Endpoint = before;
                }
            }
        }
    }
}
