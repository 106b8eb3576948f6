/*
 * Sends bookmark actions and customer feedback to the server as encrypted request bodies, and
 * turns each reply into a result object whose status reads "Success", "Failed", "Error" or a value
 * taken from the server. Both methods build a JSON string by joining literal fragments with values
 * passed through EscapeJsonValue. They encrypt it with MelleTia.Crypto, append "|" and the Base64
 * of the IV, and post it with the JWT, user id and FirebaseUserData.authExpiresAt as headers. In
 * each reply, the first "|" segment is decrypted and parsed, and if that fails the text is read as
 * the server's error shape instead.
 */
using Newtonsoft.Json;
using MelleTia;
using MelleTia.Modals;
using RestSharp;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;


namespace Support
{
    partial class ApiClient
    {
        /// <summary>
        /// Check, Add or Edit bookmark status on the sever
        /// </summary>
        public static async Task<BookMarkAddOrDeletePositiveResponseForomServer> Check_Add_Del_BookMark(string UserId, string VideoId, string Time, string Info, string Action, string BookmarkId, string Jwt)
        {
            try
            {
                string endpoint = "book-mark/AddBookmark";

                string payload;

                // A position holding a dot, or a word such as the list call's "learner", is sent
                // unchanged. A whole number of seconds is written as a time.
                switch (Time.Contains(".") || !double.TryParse(Time, out _))
                {
                    case true:
                        {
                            payload = Time;
                            break;
                        }
                    default:
                        {
                            double positionValue;

                            int seconds;

                            positionValue = Convert.ToDouble(Time);

                            // Only strings with no dot reach here, so the value is a whole number.
                            // For example, "75" parses to 75.0, becomes 75 seconds and is handed
                            // to FormatElapsedTime. A value beyond int range throws
                            // OverflowException, which reaches the outer catch and gives the
                            // generic "Failed" result.
                            seconds = Convert.ToInt32(positionValue);

                            payload = FormatElapsedTime(seconds);

                            break;
                        }
                }

                // Each argument lands in a field with a different name: UserId in "token", VideoId
                // in "serviceType", the time in "PageType", Info in "ResourceTypeCode", BookmarkId
                // in "ResourceTitle" and Action in "ReqBody". The requestID field is the literal
                // string "null". Escaping keeps quotes or backslashes in a value from breaking the
                // JSON.
                string[] parts = { "{\"requestID\":\"null\",\"token\":\""
                                        , EscapeJsonValue(UserId)
                                        , "\",\"serviceType\":\""
                                        , EscapeJsonValue(VideoId)
                                        , "\",\"PageType\":\""
                                        , EscapeJsonValue(payload)
                                        , "\",\"ResourceTypeCode\":\""
                                        , EscapeJsonValue(Info)
                                        , "\",\"ResourceTitle\":\""
                                        , EscapeJsonValue(BookmarkId)
                                        , "\",\"ReqBody\":\""
                                        , EscapeJsonValue(Action)
                                        , "\"}" };

                var client = new RestClient(BaseUrl
                                                                            + endpoint);

                var request = new RestRequest(Method.POST);

                string encryptedPayload;

                encryptedPayload = string.Concat(parts);

                // The body is the encrypted JSON, a "|" separator, then the IV's UTF-8 bytes in
                // Base64, so the server gets both pieces in one plain-text body.
                encryptedPayload = MelleTia.Crypto.Encrypt_API_Data(encryptedPayload) + "|" +

                                                       Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV));

                request.AddParameter("text/plain", encryptedPayload, ParameterType.RequestBody);

                request.AddHeader("Token", Jwt);

                request.AddHeader("UserName", UserId);

                // The header value is a single space followed by the TotalSeconds of
                // FirebaseUserData.authExpiresAt.
                request.AddHeader("ExpiresAt", " " + FirebaseUserData.authExpiresAt.TotalSeconds);

                request.AddHeader("Content-Type", "application/json");

                request.AddHeader("Cache-Control", "no-cache");

                // Execute is RestSharp's synchronous call, so the request has finished before the
                // returned task completes.
                IRestResponse response = client.Execute(request);


                string responseContent = response.Content;

                try
                {

                    var positiveResult = new BookMarkAddOrDeletePositiveResponseForomServer();

                    try
                    {

                        // The reply is split on "|" with empty pieces dropped, and only the first
                        // piece is decrypted. An empty reply leaves no pieces, so First throws and
                        // control drops to the catch below.
                        responseContent = responseContent.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).First();
                        responseContent = MelleTia.Crypto.Decrypt_API_Data(responseContent);

                        positiveResult = JsonConvert.DeserializeObject<BookMarkAddOrDeletePositiveResponseForomServer>(responseContent);

                        // Only a server status of exactly "200" counts as success; any other
                        // value, including null, becomes "Failed".
                        if (positiveResult.status == "200")
                        {
                            positiveResult.status = "Success";
                        }
                        else
                        {
                            positiveResult.status = "Failed";
                        }

                        return positiveResult;

                    }
                    catch
                    {

                        // A failure above lands here with responseContent in whatever state it had
                        // reached: raw, first segment only, or decrypted. If reading it as
                        // ServerNegetiveResponseType1 also throws or yields null, the outer catch
                        // returns the generic "Failed" result.
                        var errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseContent);

                        positiveResult.status = errorResponse.status;

                        positiveResult.message = errorResponse.message;

                        errorResponse = null;

                    }
                    // Reached only after the error fallback. The status copied from the error body
                    // is mapped here: "200" becomes "Success" and anything else becomes "Error".
                    if (positiveResult.status == "200")
                        positiveResult.status = "Success";
                    else positiveResult.status = "Error";

                    return positiveResult;
                }
                catch (Exception)
                {
                    return new BookMarkAddOrDeletePositiveResponseForomServer { status = "Failed", message = "Something went wrong. Please try again." };
                }


            }
            catch (Exception exception)
            {
                // Covers failures before the reply is handled, such as encryption, the number
                // conversion or the request itself.
                return new BookMarkAddOrDeletePositiveResponseForomServer { status = "Failed", message = "Something went wrong. Please try again." };

            }
        }



            /// <summary>
            /// This Function sends the customer feedback data to our cloud.
            /// </summary>
            /// <returns>FeedbackPositiveRespnse</returns>
            public static async Task<FeedbackPositiveRespnse> Produce_Customer_Feedback(string Feedback, string UserId, string Jwt)
        {
                // Unlike the bookmark method, building, encrypting and sending the request sit
                // outside any try block. An exception there faults the returned task instead of
                // producing a "Failed" result.
                string endpoint = "feedback/AddFeedback";

                var client = new RestClient(BaseUrl + endpoint);

                var request = new RestRequest(Method.POST);

                // UserId goes in the "token" field and the feedback text in "ReqBody", both
                // escaped; requestID is the literal string "null".
                string[] parts = {    "{\"requestID\":\"null\",\"token\":\""
                                         , EscapeJsonValue(UserId)
                                         , "\",\"ReqBody\":\""
                                         , EscapeJsonValue(Feedback)
                                         , "\"}" };

                string payload;

                payload = string.Concat(parts);
                payload = MelleTia.Crypto.Encrypt_API_Data(payload) + "|" + Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV));

                request.AddParameter("text/plain", payload, ParameterType.RequestBody);

                request.AddHeader("Token", Jwt);

                request.AddHeader("UserName", UserId);

                request.AddHeader("ExpiresAt", " " + FirebaseUserData.authExpiresAt.TotalSeconds);

                request.AddHeader("Content-Type", "application/json");

                request.AddHeader("Cache-Control", "no-cache");

                //Execute the request
                IRestResponse response = client.Execute(request);

                string responseContent = response.Content;

                try
                {

                    var result = new FeedbackPositiveRespnse();

                    try
                    {

                        responseContent = responseContent.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).First();
                        responseContent = MelleTia.Crypto.Decrypt_API_Data(responseContent);
                        result = JsonConvert.DeserializeObject<FeedbackPositiveRespnse>(responseContent);
                        if (result.status == "200")
                        {
                            result.status = "Success";
                        }
                        else
                            result.status = "Failed";

                        return result;

                    }
                    catch
                    {

                        // As in the bookmark method, responseContent may be raw, split or
                        // decrypted when this runs. The error body's status is returned as sent,
                        // with no mapping of "200" to "Success".
                        var errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseContent);

                        result.status = errorResponse.status;

                        result.message = errorResponse.message;

                        errorResponse = null;

                    }

                    return result;
                }
                catch (Exception)
                {
                    return new FeedbackPositiveRespnse { status = "Failed", message = "Something went wrong. Please try again." };
                }
        }

        /// <summary>
        /// Uses Json.NET to write the value as a quoted JSON string, then strips the outer quotes,
        /// leaving text that can sit between quotes in a hand-built JSON string. Null is treated as
        /// empty. Example: a"b becomes "a\"b" and then a\"b, while an empty string becomes "" and
        /// then nothing.
        /// </summary>
        private static string EscapeJsonValue(string value)
        {
            string quoted = JsonConvert.ToString(value ?? string.Empty);
            return quoted.Substring(1, quoted.Length - 2);
        }
    }
}
