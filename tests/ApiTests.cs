/*
 * Runs the client against an in-process LearningServer, with one server per test. The constructor
 * picks a free loopback port, starts the server with a StringWriter as its console, and points
 * Api_Manager.Base_Endpoint at it. Dispose restores the old address and disposes the server.
 * Signing in takes two login posts: the first, with an empty OTP, makes the server write a code to
 * its console. LastOtp reads that code back, and the second post returns the user data and JWT.
 * Tests then use the JWT for lists, bookmarks, feedback, progress and refusals, and set activation
 * directly through Server.Store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using MelleTia;
using MelleTia.Modals;
using Newtonsoft.Json;
using Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client's own calls against the local learning server, started in-process for each test on a free
    /// 127.0.0.1 port. Api_Manager.User_Login itself reads App.lat (WPF) and Win_APIs.getOSInfo (hidden data), so
    /// the sign-in posts User_Login's form through the client's Call_Api.
    /// </summary>
    [Collection("Base address")]
    public class ApiTests : IDisposable
    {
        /// <summary>
        /// Account, password and PC id that the tests sign in with. The local server must accept
        /// this mobile and password, and must answer UserId as the user's id.
        /// </summary>
        private const string Mobile = "9000000001", Password = "larare-2024", UserId = "1001", PcId = "PC-TEST-1";
        /// <summary>
        /// Captures the server's console output, which is where the tests read each OTP from.
        /// </summary>
        private readonly StringWriter ServerConsole = new StringWriter();
        private readonly LearningServer.Server Server;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the address from
        /// before the constructor changes it, and Dispose can put it back.
        /// </summary>
        private readonly string Before = Api_Manager.Base_Endpoint;

        public ApiTests()
        {
            // FreePort releases the port before the server binds to it.
            int port = FreePort();
            Server = new LearningServer.Server(port, ServerConsole);
            Server.Start();
            Api_Manager.Base_Endpoint = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            Api_Manager.Base_Endpoint = Before;
            Server.Dispose();
        }

        /// <summary>
        /// A 127.0.0.1 port that nothing listens on at this moment.
        /// </summary>
        internal static int FreePort()
        {
            // Port 0 lets the OS choose an unused port. Reading it and then stopping the listener
            // leaves the port free for the server to take.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static MelleTia.Models.Global_Responce Login(string mobile, string password, string otp, string pcId = PcId)
        {
            // Posts the login form fields through Call_Api. An empty OTP makes the server issue a
            // code, and a correct code completes the sign-in. pcId lets a test sign in as another
            // computer.
            return Api_Manager.Call_Api("login", null, new Dictionary<string, string>
            {
                ["mobile"] = mobile, ["password"] = password, ["pc_id"] = pcId, ["mac_address"] = "001122334455",
                ["ip_address"] = "10.0.0.1", ["OTP_key"] = otp, ["hash_key"] = "0_0_10.0.0.1_12345_1_maker_001122334455_os_1"
            });
        }

        private string LastOtp()
        {
            // Takes the last OTP line, so the code from the most recent request is used. It throws
            // if no OTP has been printed yet.
            return Regex.Matches(ServerConsole.ToString(), @"OTP for \d+: (\d+)").Last().Groups[1].Value;
        }

        /// <summary>
        /// Both logins must succeed. The JWT is read from the second reply's user data.
        /// </summary>
        private string SignIn(string pcId = PcId)
        {
            Assert.True(Login(Mobile, Password, "", pcId).status);
            var reply = Login(Mobile, Password, LastOtp(), pcId);
            Assert.True(reply.status, reply.message);
            return JsonConvert.DeserializeObject<MelleTia.Models.User_Data>(reply.data.ToString()).jwt;
        }

        private static MelleTia.Models.Subject_Stream_Data_Server_Response Subjects(MelleTia.Models.Global_Responce reply)
        {
            Assert.True(reply.status, reply.message);
            return JsonConvert.DeserializeObject<MelleTia.Models.Subject_Stream_Data_Server_Response>(reply.data.ToString());
        }

        [Fact]
        public void LoginSendsTheOtpToTheServerConsoleOnlyAndSignsInWithIt()
        {
            var first = Login(Mobile, Password, "");
            Assert.True(first.status);
            Assert.Null(first.data);
            string otp = LastOtp();
            // The code must appear only on the server console, not in Api_Manager.Data.
            Assert.DoesNotContain(otp, Api_Manager.Data);

            var second = Login(Mobile, Password, otp);
            Assert.True(second.status, second.message);
            var user = JsonConvert.DeserializeObject<MelleTia.Models.User_Data>(second.data.ToString());
            Assert.Equal(UserId, user.user_data.id);
            // The returned user record carries an empty password field.
            Assert.Equal("", user.user_data.password);
            Assert.True(Api_Manager.Get_Video_List(user.jwt, UserId).status);
            // An OTP is good once.
            Assert.False(Login(Mobile, Password, otp).status);
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAWrongOtpAndAnotherPc()
        {
            Assert.False(Login(Mobile, "wrong", "").status);
            // A wrong password is refused before any OTP is issued.
            Assert.DoesNotContain("OTP for", ServerConsole.ToString());

            Assert.True(Login(Mobile, Password, "").status);
            string otp = LastOtp();
            // Picks a code that is sure to differ from the real one.
            Assert.False(Login(Mobile, Password, otp == "123456" ? "654321" : "123456").status);
            Assert.False(Login(Mobile, "wrong", otp).status);

            // After signing in on PcId, a login from a second PC id is refused.
            SignIn();
            var otherPc = Login(Mobile, Password, "", "PC-TEST-2");
            Assert.False(otherPc.status);
            Assert.Contains("another computer", otherPc.message);
        }

        /// <summary>
        /// The subject activation that Subject_Activator submits (Activate_Unit).
        /// </summary>
        [Fact]
        public void ActivationAlwaysRefusesAndLeavesTheSubjectClosed()
        {
            string jwt = SignIn();

            var reply = Api_Manager.Activate_Subject(jwt, UserId, "501", Mobile, "123456");
            Assert.False(reply.status);
            Assert.Contains("cannot be activated", reply.message);

            // A refused activation leaves the video list empty.
            Assert.Empty(Subjects(Api_Manager.Get_Video_List(jwt, UserId)).subject_list);
        }

        [Fact]
        public void VideoListHoldsOnlyActivatedUnexpiredSubjects()
        {
            string jwt = SignIn();
            Assert.Empty(Subjects(Api_Manager.Get_Video_List(jwt, UserId)).subject_list);

            // Activation is written straight into the store. Subject 501 is valid for 30 days and
            // 601 expired yesterday, so only 501 is listed.
            Server.Store.SetActivated(UserId, "501", DateTime.Now.AddDays(30));
            Server.Store.SetActivated(UserId, "601", DateTime.Now.AddDays(-1));
            var subject = Assert.Single(Subjects(Api_Manager.Get_Video_List(jwt, UserId)).subject_list);
            Assert.Equal("501", subject.id);
            // The expected stream ids are compared in the order the server returns them.
            Assert.Equal(new[] { "5011", "5012" }, subject.stream_list.Select(v => v.id));
        }

        [Fact]
        public void PdfListAndNotesFollowActivation()
        {
            string jwt = SignIn();
            // Only 601 is activated, and its list holds a single PDF entry.
            Server.Store.SetActivated(UserId, "601", DateTime.Now.AddDays(30));

            var pdf = Assert.Single(Assert.Single(Subjects(Api_Manager.Get_PDF_List(jwt, UserId)).subject_list).stream_list);
            Assert.Equal("6021", pdf.id);
            Assert.Equal("pdf", pdf.file_type);

            var notes = Api_Manager.Get_Notes_And_Notification_List(jwt, UserId);
            Assert.True(notes.status);
            var data = JsonConvert.DeserializeObject<MelleTia.Models.Notes_and_Notification_Data>(notes.data.ToString());
            // Two notifications, and exactly one important note.
            Assert.Equal(2, data.notification_list.Count);
            Assert.Equal("Fysik 1", Assert.Single(data.important_notes).subject_name);
        }

        [Fact]
        public void CallsWithAnotherUsersOrAForgedJwtAreRefused()
        {
            string jwt = SignIn();
            // Keeps the header and payload and replaces only the signature, so the token can be
            // rejected only by checking the signature.
            string forged = jwt.Substring(0, jwt.LastIndexOf('.') + 1) + "AAAA";

            // A valid token used with another user's id is refused with a re-login message.
            var videos = Api_Manager.Get_Video_List(jwt, "1002");
            Assert.False(videos.status);
            Assert.Contains("log in again", videos.message);
            Assert.False(Api_Manager.Get_PDF_List(forged, UserId).status);
            Assert.Equal("Failed", ApiClient.BookmarkAddOrDelete(UserId, "5011", "learner", "vod", "list", "", jwt: forged).Result.status);
            Assert.Equal("Failed", ApiClient.SubmitFeedback("Bra kurs", UserId, forged).Result.status);
            Assert.Contains("log in again", ApiClient.UpdateRemainingTime(UserId, "501", "5011", "1260", "600", forged).Result.message);
            // GetColleges reports an unauthorized call as status "401".
            Assert.Equal("401", ApiClient.GetColleges(UserId, forged).Result.status);
        }

        [Fact]
        public void StatesComeWithTheirCategories()
        {
            State_Response states = ApiClient.GetStates().Result;

            // States come back with status "1000", along with two categories.
            Assert.Equal("1000", states.status);
            Assert.Contains(states.data.states, s => s.name == "Skåne län");
            Assert.Equal(2, states.data.category.Count);
        }

        [Fact]
        public void CitiesAreThoseOfTheAskedState()
        {
            // State id 2 gives exactly these two cities, in the server's order.
            City_Response cities = ApiClient.GetCities("2").Result;

            Assert.Equal(C_Statuses.API_1_STATUS_OK, cities.status);
            Assert.Equal(new[] { "Göteborg", "Borås" }, cities.data.Select(c => c.name));
        }

        [Fact]
        public void CollegesAndQualificationsComeToASignedInUser()
        {
            string jwt = SignIn();

            Assert.Contains(ApiClient.GetColleges(UserId, jwt).Result.data, c => c.name == "Lunds universitet");
            Assert.Equal(3, ApiClient.GetQualifications(UserId, jwt).Result.data.Count);
        }

        [Fact]
        public void ProfileCheckTellsCompleteIncompleteAndUnknown()
        {
            // The profile check has three outcomes by status: "1000" for a complete profile with
            // its data, "1001" for an incomplete one, and "1002" for an unknown mobile.
            var complete = ApiClient.CheckProfileComplete(Mobile, "key").Result;
            Assert.Equal("1000", complete.status);
            Assert.Equal("Elsa Lind", complete.data.name);

            Assert.Equal("1001", ApiClient.CheckProfileComplete("9000000002", "key").Result.status);
            Assert.Equal("1002", ApiClient.CheckProfileComplete("9999999999", "key").Result.status);
        }

        [Fact]
        public void VersionCheckAnswersTheDataFilesVersion()
        {
            VersionInfoPositiveResponseFromServer version = ApiClient.CheckMinimumApplicationVersion().Result;

            Assert.Equal("success", version.status);
            // The windows field of the reply carries the version the server answers.
            Assert.Equal("1.0", version.data.windows);
        }

        [Fact]
        public void RemainingTimeIsStoredAndReadBackInTheVideoList()
        {
            string jwt = SignIn();
            Server.Store.SetActivated(UserId, "501", DateTime.Now.AddDays(30));

            // The reply's model (RemainingTimeResponseData.modified) defaults to a hidden value, so the client
            // cannot read the record the server sends back; the stored time is read back through the video list.
            ApiClient.UpdateRemainingTime(UserId, "501", "5012", "1500", "640", jwt).Wait();

            // The stored remaining time shows up on the video's own entry in the list.
            var video = Subjects(Api_Manager.Get_Video_List(jwt, UserId)).subject_list.Single().stream_list.Single(v => v.id == "5012");
            Assert.Equal("640", video.remaining_time);
        }

        /// <summary>
        /// In the forms the Dashboard sends them: the add, the list and its update (UpdateAllBookmarks), the delete
        /// by the bookmark's id; each is read as done on "Success".
        /// </summary>
        [Fact]
        public void BookmarksAreAddedListedAndDeletedPerUserAndVideo()
        {
            string jwt = SignIn();

            // In the add form, the third and fourth arguments carry the bookmark's time and text.
            // The reply lists the video's bookmarks.
            var added = ApiClient.BookmarkAddOrDelete(UserId, "5011", "75.5", "Viktig formel", "Add", "", jwt).Result;
            Assert.Equal("Success", added.status);
            var bookmark = Assert.Single(added.data);
            Assert.Equal("75.5", bookmark.time);
            Assert.Equal("Viktig formel", bookmark.info);

            // Bookmarks are kept per video, so another video's list stays empty.
            Assert.Empty(ApiClient.BookmarkAddOrDelete(UserId, "5012", "learner", "vod", "list", "", jwt).Result.data);
            var listed = ApiClient.BookmarkAddOrDelete(UserId, "5011", "learner", "vod", "list", "", jwt).Result;
            Assert.Equal("Success", listed.status);
            // The update form takes an existing bookmark id and returns the video's list, which
            // still holds that one bookmark.
            var updated = ApiClient.BookmarkAddOrDelete(UserId, "5011", "learner", "vod", "update", listed.data.Last().id, jwt).Result;
            Assert.Equal(bookmark.id, Assert.Single(updated.data).id);

            var deleted = ApiClient.BookmarkAddOrDelete(UserId, "5011", "75.5", "", "Delete", bookmark.id, jwt).Result;
            Assert.Equal("Success", deleted.status);
            Assert.Empty(deleted.data);
            // Deleting the same id a second time fails because the bookmark is already gone.
            Assert.Equal("Failed", ApiClient.BookmarkAddOrDelete(UserId, "5011", "75.5", "", "Delete", bookmark.id, jwt).Result.status);
        }

        [Fact]
        public void FeedbackIsStoredAndReadBack()
        {
            string jwt = SignIn();

            // The reply echoes the stored text and a feedback time that the server sets.
            FeedbackPositiveRespnse reply = ApiClient.SubmitFeedback("Tydliga genomgångar", UserId, jwt).Result;

            Assert.Equal("Success", reply.status);
            Assert.Equal("Tydliga genomgångar", reply.data.verbose_feedback);
            Assert.False(string.IsNullOrEmpty(reply.data.feedback_time));
        }
    }
}
