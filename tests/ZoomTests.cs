using System;
using System.Threading.Tasks;
using MelleTia;
using Support;
using Xunit;
using zoom_sdk_demo.Modals;

namespace Tests
{
    // It points Api_Manager.Base_Endpoint at a closed port, so it stands with the other tests that do.
    [Collection("Base address")]
    public class ZoomTests
    {
        [Fact]
        public async Task TheLiveClassValidityCheckStopsAtItsHiddenStateAndGivesTheTickNoReply()
        {
            // The live-class program's once-a-second tick (MainWindow) asks this call with the session's
            // UserModal fields, and any reply but "Unable to get Data" keeps the class open. The call's
            // start state and endpoint are hidden strings, so it stops before sending anything: the tick
            // gets an exception, never a reply that would keep the class open.
            string before = Api_Manager.Base_Endpoint;
            Api_Manager.Base_Endpoint = ApiClientTests.ClosedAddress();
            try
            {
                UserModal.jwt = "jwt";
                UserModal.user_id = "1001";
                UserModal.courseid = "7";
                UserModal.streamid1 = "3";
                UserModal.subjectid = "501";
                UserModal.topicid = "601";
                UserModal.Video_Id = "9";

                await Assert.ThrowsAnyAsync<ArgumentException>(async () => await ApiClient.GetLiveLatLongWithAuth(UserModal.jwt, UserModal.user_id, UserModal.courseid, UserModal.streamid1, UserModal.subjectid, UserModal.topicid, UserModal.Video_Id));
            }
            finally
            {
                Api_Manager.Base_Endpoint = before;
            }
        }

        [Fact]
        public void SplitByCharactersPutsTheSeparatorOnlyBetweenPieces()
        {
            Assert.Equal("1234 5678", zoom_custom_ui_wpf.Helpers.StringHelper.SplitByCharacters("12345678", 4, " "));
            Assert.Equal("1234 5678 9", zoom_custom_ui_wpf.Helpers.StringHelper.SplitByCharacters("123456789", 4, " "));
        }
    }
}
