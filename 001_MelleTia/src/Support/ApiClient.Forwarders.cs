/*
 * Exposes static ApiClient wrappers that await other ApiClient request methods and return their
 * results unchanged, plus two helpers that turn a count of seconds into text built from
 * StringTable entries. Each public method except UpdateProfile passes its arguments through in the
 * same order. UpdateProfile instead fills an UpdateProfileStateMachine and starts it through an
 * AsyncTaskMethodBuilder, returning the builder's task.
 */
using System;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Management;
using Newtonsoft.Json;
using RestSharp;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;


using System.Security.Cryptography.X509Certificates;
using Amazon;
using Amazon.Runtime;
using Amazon.S3.Transfer;
using Amazon.S3;
using MelleTia.Modals;
namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Adds, deletes, lists or updates a bookmark: callers pass user id, video id, time, info,
        /// the action word, the bookmark id and the jwt. The request is Check_Add_Del_BookMark.
        /// </summary>
        public static async Task<BookMarkAddOrDeletePositiveResponseForomServer> BookmarkAddOrDelete(string userId, string videoId, string time, string info, string action, string bookmarkId, string jwt)
        {
            return await Check_Add_Del_BookMark(userId, videoId, time, info, action, bookmarkId, jwt);
        }
        /// <summary>
        /// Builds the text as hours, minutes, then seconds. A count below 10 gets entry 1214 in
        /// front, and hours and minutes are each followed by entry 2314. A zero hour or minute
        /// count is replaced by entry 17882 alone. For 3725 seconds, the hours are 1, the minutes 2
        /// and the seconds 5, so all three take the 1214 prefix.
        /// </summary>
        private static string FormatElapsedTime(long seconds)
        {
            try
            {
                string result = string.Empty;
                // TimeSpan.Hours is only the 0 to 23 component, so for 90000 seconds (one day and
                // one hour) only the 1 hour reaches the text.
                TimeSpan time = TimeSpan.FromSeconds(seconds);
                // Negative input gives negative components, so hours and minutes take the zero
                // branch; for -65 the minutes are -1 and the seconds are -5.
                if (time.Hours > 0)
                {
                    if (time.Hours < 10) result += StringTable.GetString2(1214) + time.Hours.ToString() + StringTable.GetString2(2314);
                    else result += time.Hours.ToString() + StringTable.GetString2(2314);
                }
                else
                {
                    result += StringTable.GetString2(17882);
                }
                if (time.Minutes > 0)
                {
                    if (time.Minutes < 10) result += StringTable.GetString2(1214) + time.Minutes.ToString() + StringTable.GetString2(2314);
                    else result += time.Minutes.ToString() + StringTable.GetString2(2314);
                }
                else
                {
                    result += StringTable.GetString2(17882);
                }
                // Seconds always appear, with the same below-10 prefix but no trailing 2314 entry.
                if (time.Seconds < 10) result += StringTable.GetString2(1214) + time.Seconds.ToString();
                else result += time.Seconds.ToString();
                return result;
            }
            catch (Exception)
            {
                // Rethrows the same exception, so callers see it as if there were no try block.
                throw;
            }
        }
        /// <summary>
        /// Fills format string 17889 with hours, minutes and seconds as arguments 0, 1 and 2; whole
        /// days drop out here too, so 3661 gives 1, 1 and 1.
        /// </summary>
        private static string FormatTimeSpan(int seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(seconds);
            return string.Format(StringTable.GetString2(17889), time.Hours, time.Minutes, time.Seconds);
        }
        public static async Task<FeedbackPositiveRespnse> SubmitFeedback(string feedback, string userId, string jwt)
        {
            // This overload sends only the free-text feedback, with no rating or answers.
            return await Produce_Customer_Feedback(feedback, userId, jwt);
        }
        /// <summary>
        /// Sends rated feedback with its answers, through FeedbackWithAnswers.
        /// </summary>
        public static async Task<FeedbackPositiveRespnse> SubmitFeedback(string userId, string email, string streamId, string subjectId, string rating, string feedback, string feedbackTime, string[] answers, string jwt)
        {
            return await FeedbackWithAnswers(userId, email, streamId, subjectId, rating, feedback, feedbackTime, answers, jwt);
        }
        public static async Task<UserData_Profile_Complete_Check_Response> CheckProfileComplete(string mobile, string apiKey)
        {
            return await UserData_Profile_Complete_Check(mobile, apiKey);
        }
        public static async Task<State_Response> GetStates()
        {
            return await State_API();
        }
        public static async Task<City_Response> GetCities(string cityQuery)
        {
            return await City_API(cityQuery);
        }
        /// <summary>
        /// The user id goes in the device_id header and the jwt in flutter_id (Use_College_List_API).
        /// </summary>
        public static async Task<College_List_Response> GetColleges(string userId, string jwt)
        {
            return await Use_College_List_API(userId, jwt);
        }
        public static async Task<Qualification_Response> GetQualifications(string userId, string jwt)
        {
            return await Use_Qualifications_List_API(userId, jwt);
        }
        /// <summary>
        /// Sends the profile form; authToken is the user id and apiKey the jwt. The request runs in
        /// UpdateProfileStateMachine.
        /// </summary>
        public static Task<Update_Profile_Response> UpdateProfile(Profile_Request_Parameters profileParameters, string authToken, string apiKey)
        {
            // Every field must be set before Start below, because Start begins running the machine
            // at once.
            UpdateProfileStateMachine machine = new UpdateProfileStateMachine();
            machine.Builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Update_Profile_Response>.Create();
            machine.ProfileParameters = profileParameters;
            machine.AuthToken = authToken;
            machine.ApiKey = apiKey;
            // -1 marks the machine as not yet started, the usual starting state for builder-driven
            // state machines.
            machine.State = -1;
            // Start runs the machine's first step on the calling thread until its first incomplete
            // await, then returns.
            machine.Builder.Start(ref machine);
            // The task completes or faults according to what the machine sets through Builder.
            return machine.Builder.Task;
        }
    }
}
