using System;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Management;
using Newtonsoft.Json;
using RestSharp;
using Firebase.Auth;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;


using System.Security.Cryptography.X509Certificates;
using Amazon;
using Amazon.Runtime;
using Amazon.CognitoIdentity;
using Amazon.CognitoIdentity.Model;
using Amazon.S3.Transfer;
using Amazon.S3;
using MelleTia.Modals;
using System.Web.Http;
namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Requests a protected video link. Every field is sent encrypted with the cipher for the
        /// same version that picks the endpoint. The server answer is parsed as the positive
        /// response whatever the HTTP status.
        /// </summary>
        public static async Task<GetEncryptedURLPositiveResponse> GetEncryptedUrl(string serviceKey, string token, string userName, string checksum, string deviceId, string appVersion, string contentId)
        {
            // The version selects both the endpoint (GetConfigValue) and the cipher (GetCipher),
            // so changing it here changes both together, and it is also stamped on the result.
            double version = 1.6;
            RestClient client = new RestClient(GetConfigValue(version));
            RestRequest request = new RestRequest(RestSharp.Method.POST);
            // The hash covers the service key and token joined by one space, so the server can
            // check that pair. The order and separator must match what the server recomputes.
            string encryptedHash = GetCipher(version).Encrypt(ComputeHash(serviceKey + " " + token));
            string encryptedUserName = GetCipher(version).Encrypt(userName);
            string encryptedChecksum = GetCipher(version).Encrypt(checksum);
            string encryptedDeviceId = GetCipher(version).Encrypt(deviceId);
            string encryptedAppVersion = GetCipher(version).Encrypt(appVersion);
            string encryptedContentId = GetCipher(version).Encrypt(contentId);
            // Parameter names come from GetConfigValue keys. The pairing of key to value sets the
            // form field names, so reordering values against keys sends fields under the wrong
            // names.
            request.AddParameter(GetConfigValue(7565), encryptedHash);
            request.AddParameter(GetConfigValue(7571), encryptedUserName);
            request.AddParameter(GetConfigValue(7576), encryptedChecksum);
            request.AddParameter(GetConfigValue(7581), encryptedDeviceId);
            request.AddParameter(GetConfigValue(7585), encryptedAppVersion);
            request.AddParameter(GetConfigValue(7589), encryptedContentId);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            // The response content is parsed without checking the HTTP status, so a failed call
            // reaches the parser with whatever body came back.
            GetEncryptedURLPositiveResponse result = JsonParser<GetEncryptedURLPositiveResponse>.Parse(response.Content);
            // The result is assumed non-null here; setting ApiVersion throws if the parser returns
            // null for an empty body.
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// Reports remaining viewing time for a session. It uses the same field keys as
        /// GetEncryptedUrl, but the keys carry different values here, so each key's meaning depends
        /// on the call.
        /// </summary>
        public static async Task<UpdateRemainingTimePositiveServerResponse> UpdateRemainingTime(string token, string sessionId, string deviceId, string appVersion, string platform, string checksum)
        {
            double version = 1.6;
            RestClient client = new RestClient(GetConfigValue(version));
            RestRequest request = new RestRequest(RestSharp.Method.POST);
            // The hash binds the token to the session id with a single space between them.
            string encryptedHash = GetCipher(version).Encrypt(ComputeHash(token + " " + sessionId));
            string encryptedDeviceId = GetCipher(version).Encrypt(deviceId);
            string encryptedAppVersion = GetCipher(version).Encrypt(appVersion);
            string encryptedPlatform = GetCipher(version).Encrypt(platform);
            string encryptedChecksum = GetCipher(version).Encrypt(checksum);
            request.AddParameter(GetConfigValue(7565), encryptedHash);
            request.AddParameter(GetConfigValue(7571), encryptedDeviceId);
            request.AddParameter(GetConfigValue(7576), encryptedAppVersion);
            request.AddParameter(GetConfigValue(7581), encryptedPlatform);
            request.AddParameter(GetConfigValue(7585), encryptedChecksum);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            UpdateRemainingTimePositiveServerResponse result = JsonParser<UpdateRemainingTimePositiveServerResponse>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// Adds or deletes a bookmark. The shown code sends no separate add/delete flag, so which
        /// one happens is decided by the server from these fields.
        /// </summary>
        public static async Task<BookMarkAddOrDeletePositiveResponseForomServer> BookmarkAddOrDelete(string userName, string bookId, string position, string chapterTitle, string note, string subject, string sessionToken)
        {
            double version = 1.6;
            RestClient client = new RestClient(GetConfigValue(version));
            RestRequest request = new RestRequest(RestSharp.Method.POST);
            // Only the user name and book id are hashed. The other fields are sent encrypted but
            // are not covered by the hash.
            string encryptedHash = GetCipher(version).Encrypt(ComputeHash(userName + " " + bookId));
            string encryptedPosition = GetCipher(version).Encrypt(position);
            string encryptedChapterTitle = GetCipher(version).Encrypt(chapterTitle);
            string encryptedNote = GetCipher(version).Encrypt(note);
            string encryptedSubject = GetCipher(version).Encrypt(subject);
            string encryptedSessionToken = GetCipher(version).Encrypt(sessionToken);
            request.AddParameter(GetConfigValue(7565), encryptedHash);
            request.AddParameter(GetConfigValue(7571), encryptedPosition);
            request.AddParameter(GetConfigValue(7576), encryptedChapterTitle);
            request.AddParameter(GetConfigValue(7581), encryptedNote);
            request.AddParameter(GetConfigValue(7585), encryptedSubject);
            request.AddParameter(GetConfigValue(7589), encryptedSessionToken);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            BookMarkAddOrDeletePositiveResponseForomServer result = JsonParser<BookMarkAddOrDeletePositiveResponseForomServer>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// Builds an H:M:S style string. Each part under 10 is prefixed with the 1214 string, and a
        /// zero hour or minute is replaced by the 17882 string, so zero parts take a fixed form
        /// instead of a number.
        /// </summary>
        private static string FormatElapsedTime(long seconds)
        {
            try
            {
                string result = string.Empty;
                // TimeSpan.Hours wraps at 24, so with no days part, 90000 seconds (25 h) shows
                // hour 1. Values beyond the TimeSpan range throw OverflowException, which the
                // catch below rethrows unchanged.
                TimeSpan time = TimeSpan.FromSeconds(seconds);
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
                // Seconds are always written, even when zero. Only hours and minutes use the zero
                // substitute.
                if (time.Seconds < 10) result += StringTable.GetString2(1214) + time.Seconds.ToString();
                else result += time.Seconds.ToString();
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Formats with a single format string taking hours, minutes and seconds in that order.
        /// Days are dropped, so 86461 seconds gives 0, 1, 1.
        /// </summary>
        private static string FormatTimeSpan(int seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(seconds);
            string formatted = string.Format(StringTable.GetString2(17889), time.Hours, time.Minutes, time.Seconds);
            return formatted;
        }
        public static async Task<FeedbackPositiveRespnse> SubmitFeedback(string feedback, string userName, string sessionToken)
        {
            double version = 1.6;
            RestClient client = new RestClient(GetConfigValue(version));
            RestRequest request = new RestRequest(RestSharp.Method.POST);
            // Here the hash covers the feedback text and session token; the user name is not part
            // of the hash.
            string encryptedHash = GetCipher(version).Encrypt(ComputeHash(feedback + " " + sessionToken));
            string encryptedUserName = GetCipher(version).Encrypt(userName);
            string encryptedSessionToken = GetCipher(version).Encrypt(sessionToken);
            request.AddParameter(GetConfigValue(7565), encryptedHash);
            request.AddParameter(GetConfigValue(7571), encryptedUserName);
            request.AddParameter(GetConfigValue(7576), encryptedSessionToken);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            FeedbackPositiveRespnse result = JsonParser<FeedbackPositiveRespnse>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// Sends rated feedback with answers. The answers array is serialized to JSON before
        /// encryption, so the server receives one encrypted JSON string, and a null array becomes
        /// the text "null".
        /// </summary>
        public static async Task<FeedbackPositiveRespnse> SubmitFeedbackWithFiles(string accessToken, string email, string comment, string name, string category, string city, string rating, string[] answers, string apiKey)
        {
            double version = 1.6;
            RestClient client = new RestClient(GetConfigValue(version));
            RestRequest request = new RestRequest(RestSharp.Method.POST);
            // The hash binds the access token to the email. The email is not sent as its own
            // field, so the server can only check it through the hash.
            string encryptedHash = GetCipher(version).Encrypt(ComputeHash(accessToken + " " + email));
            string encryptedComment = GetCipher(version).Encrypt(comment);
            string encryptedName = GetCipher(version).Encrypt(name);
            string encryptedCategory = GetCipher(version).Encrypt(category);
            string encryptedCity = GetCipher(version).Encrypt(city);
            string encryptedRating = GetCipher(version).Encrypt(rating);
            string encryptedAnswers = GetCipher(version).Encrypt(JsonConvert.SerializeObject(answers));
            string encryptedApiKey = GetCipher(version).Encrypt(apiKey);
            request.AddParameter(GetConfigValue(7565), encryptedHash);
            request.AddParameter(GetConfigValue(7571), encryptedComment);
            request.AddParameter(GetConfigValue(7576), encryptedName);
            request.AddParameter(GetConfigValue(7581), encryptedCategory);
            request.AddParameter(GetConfigValue(7585), encryptedCity);
            request.AddParameter(GetConfigValue(7589), encryptedRating);
            request.AddParameter(GetConfigValue(7594), encryptedAnswers);
            request.AddParameter(GetConfigValue(7599), encryptedApiKey);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            FeedbackPositiveRespnse result = JsonParser<FeedbackPositiveRespnse>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// Sends just one field, the encrypted hash of mobile and api key, so the server has to
        /// match that hash against known values.
        /// </summary>
        public static async Task<UserData_Profile_Complete_Check_Response> CheckProfileComplete(string mobile, string apiKey)
        {
            double version = 1.6;
            RestClient client = new RestClient(GetConfigValue(version));
            RestRequest request = new RestRequest(RestSharp.Method.POST);
            string encryptedHash = GetCipher(version).Encrypt(ComputeHash(mobile + " " + apiKey));
            request.AddParameter(GetConfigValue(7565), encryptedHash);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            UserData_Profile_Complete_Check_Response result = JsonParser<UserData_Profile_Complete_Check_Response>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// A GET where the endpoint path is built from a string plus a hash of an encrypted string.
        /// The whole path is then encrypted and placed into the URL template, so the hash and
        /// encryption must stay deterministic for the URL to stay stable.
        /// </summary>
        public static async Task<State_Response> GetStates()
        {
            double version = 1.6;
            string endpointPath = StringTable.GetString2(10673) + ComputeHash(GetCipher(version).Encrypt(StringTable.GetString2(14149)));
            RestClient client = new RestClient(string.Format(StringTable.GetString2(17907), GetCipher(version).Encrypt(endpointPath)));
            RestRequest request = new RestRequest(Method.GET);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            State_Response result = JsonParser<State_Response>.Parse(response.Content);
            // The parsed states are normalized before the version is stamped; GetColleges and
            // GetQualifications skip this step.
            result = NormalizeStates(result);
            result.ApiVersion = version;
            return result;
        }
        public static async Task<City_Response> GetCities(string cityQuery)
        {
            double version = 1.6;
            string endpointPath = StringTable.GetString2(14161) + ComputeHash(GetCipher(version).Encrypt(StringTable.GetString2(14134)));
            // The city query goes into the URL template as it is, without encryption or escaping.
            RestClient client = new RestClient(string.Format(StringTable.GetString2(14156), GetCipher(version).Encrypt(endpointPath), cityQuery));
            RestRequest request = new RestRequest(Method.GET);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            City_Response result = JsonParser<City_Response>.Parse(response.Content);
            result = NormalizeCities(result);
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// authToken and deviceId are not used in the request; the URL depends only on fixed
        /// strings.
        /// </summary>
        public static async Task<College_List_Response> GetColleges(string authToken, string deviceId)
        {
            double version = 1.6;
            string endpoint = StringTable.GetString2(14244) + ComputeHash(GetCipher(version).Encrypt(StringTable.GetString2(14227)));
            RestClient client = new RestClient(string.Format(StringTable.GetString2(14239), GetCipher(version).Encrypt(endpoint)));
            RestRequest request = new RestRequest(Method.GET);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            College_List_Response result = JsonParser<College_List_Response>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
        /// <summary>
        /// authToken and userId are not used in the request either.
        /// </summary>
        public static async Task<Qualification_Response> GetQualifications(string authToken, string userId)
        {
            double version = 1.6;
            string endpoint = StringTable.GetString2(14337) + ComputeHash(GetCipher(version).Encrypt(StringTable.GetString2(14318)));
            RestClient client = new RestClient(string.Format(StringTable.GetString2(14332), GetCipher(version).Encrypt(endpoint)));
            RestRequest request = new RestRequest(Method.GET);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            Qualification_Response result = JsonParser<Qualification_Response>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
        public static async Task<Update_Profile_Response> UpdateProfile(Profile_Request_Parameters profileParameters, string authToken, string apiKey)
        {
            double version = 1.6;
            RestClient client = new RestClient(GetConfigValue(version));
            RestRequest request = new RestRequest(RestSharp.Method.POST);
            // The hash joins user id, api key and name with single spaces. Each of these fields is
            // also sent encrypted on its own, so the server can recompute and compare.
            string encryptedHash = GetCipher(version).Encrypt(ComputeHash(profileParameters.UserId + " " + apiKey + " " + profileParameters.Name));
            string encryptedUserId = GetCipher(version).Encrypt(profileParameters.UserId);
            string encryptedApiKey = GetCipher(version).Encrypt(apiKey);
            string encryptedName = GetCipher(version).Encrypt(profileParameters.Name);
            request.AddParameter(GetConfigValue(7565), encryptedHash);
            request.AddParameter(GetConfigValue(7571), encryptedUserId);
            request.AddParameter(GetConfigValue(7576), encryptedApiKey);
            request.AddParameter(GetConfigValue(7581), encryptedName);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            LogResponse(response.Content);
            Update_Profile_Response result = JsonParser<Update_Profile_Response>.Parse(response.Content);
            result.ApiVersion = version;
            return result;
        }
    }
}
