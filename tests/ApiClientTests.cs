/*
 * Tests client behavior that needs no server: every call pointed at a closed port must return its
 * own failure result, and ConvertToDictionary must accept only flat JSON objects. Base_Endpoint is
 * shared global state, so the test restores it in finally.
 */
using System;
using MelleTia;
using Newtonsoft.Json.Linq;
using Support;
using Xunit;

namespace Tests
{
    // Every test that sets Api_Manager.Base_Endpoint stands in this collection, so none runs while
    // another points the client elsewhere.
    [Collection("Base address")]
    public class ApiClientTests
    {
        /// <summary>
        /// FreePort has just released this port, so nothing is listening on it and connections are
        /// refused.
        /// </summary>
        internal static string ClosedAddress()
        {
            return "http://127.0.0.1:" + ApiTests.FreePort() + "/";
        }

        [Fact]
        public void AnUnreachableServerGivesEachCallerItsFailureResult()
        {
            string before = Api_Manager.Base_Endpoint;
            Api_Manager.Base_Endpoint = ClosedAddress();
            try
            {
                MelleTia.Models.Global_Responce videos = Api_Manager.Get_Video_List("jwt", "7");
                Assert.False(videos.status);
                Assert.False(string.IsNullOrEmpty(videos.message));

                // Each client call reports the failure in its own form: a status constant, "-1",
                // "Failed" or "failed". The expected values therefore differ from call to call.
                Assert.Equal(C_Statuses.API_0_STATUS_NO_INTERNET, ApiClient.GetStates().Result.status);
                Assert.Equal(C_Statuses.API_0_STATUS_NO_INTERNET, ApiClient.GetCities("Pune").Result.status);
                Assert.Equal("-1", ApiClient.GetColleges("7", "jwt").Result.status);
                Assert.Equal("Failed", ApiClient.BookmarkAddOrDelete("7", "lecture", "learner", "vod", "list", "", jwt: "jwt").Result.status);
                Assert.Equal("failed", ApiClient.UpdateRemainingTime("7", "course", "video", "60", "30", "jwt").Result.status);
                Assert.Equal("failed", ApiClient.CheckMinimumApplicationVersion().Result.status);
            }
            finally
            {
                Api_Manager.Base_Endpoint = before;
            }
        }

        [Fact]
        public void LiveCheckDataBecomesADictionaryOnlyWhenItIsFlat()
        {
            var flat = ApiClient.ConvertToDictionary<string>(JObject.Parse("{\"valid_to\":\"2030-01-01\",\"video_id\":\"9\"}"));
            Assert.Equal("9", flat["video_id"]);

            // A nested object's value cannot become a string entry, so the conversion throws.
            Assert.ThrowsAny<Exception>(() => ApiClient.ConvertToDictionary<string>(JObject.Parse("{\"video\":{\"id\":\"9\"}}")));
        }
    }
}
