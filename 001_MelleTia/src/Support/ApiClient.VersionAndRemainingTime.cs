/*
 * Checks the minimum application version and reports watch progress, using literal endpoint names
 * and headers. Both calls keep the reply up to its first non-empty comma-separated piece, decrypt
 * it, deserialize it, and fall back to plain error JSON if that throws. When neither reading
 * works, each returns a fixed "failed" result with its own message. The test against a closed port
 * expects "failed" from both. UpdateRemainingTime posts its fields as one encrypted string
 * followed by a comma and the Base64 of Crypto.IV.
 */
using MelleTia;
using MelleTia.Modals;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Support
{
    internal partial class ApiClient
    {

        /// <summary>
        /// A GET with no body. The status stays "success" only when the server said so. Any other
        /// value, including one copied from error JSON, becomes "failed".
        /// </summary>
        public static async Task<VersionInfoPositiveResponseFromServer> CheckMinimumApplicationVersion()
        {

            try
            {

                var endpoint = "VerifyApplicationVersionRequirement";
                var client = new RestClient(BaseUrl + endpoint);
                var request = new RestRequest(Method.GET);
                request.AddHeader("Accept-Encoding", "gzip, deflate");
                request.AddHeader("Content-Length", "0");
                request.AddHeader("Messaging-Client", "Mozilla");
                request.AddHeader("Connection", "keep-alive");
                var response = client.Execute(request);
                var responseContent = response.Content;
                try
                {
                    var positiveResult = new VersionInfoPositiveResponseFromServer();

                    try
                    {
                        // RemoveEmptyEntries skips a leading comma, so the first non-empty piece
                        // is the one decrypted.
                        responseContent = responseContent.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).First();
                        responseContent = Crypto.Decrypt_API_Data(responseContent);
                        positiveResult = JsonConvert.DeserializeObject<VersionInfoPositiveResponseFromServer>(responseContent);
                    }
                    catch
                    {
                        var errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseContent);
                        positiveResult.status = errorResponse.status;
                        positiveResult.message = errorResponse.message;
                        errorResponse = null;
                    }

                    // Runs after both the decrypted and the error-JSON paths, so either ends as
                    // "success" or "failed".
                    if (positiveResult.status == "success")
                    {
                        positiveResult.status = "success";
                    }
                    else
                    {
                        positiveResult.status = "failed";
                    }


                    return positiveResult;
                }
                catch (Exception)
                {
                    // Reached when the error JSON cannot be read either, for example when the
                    // reply is empty or is not JSON.
                    return new VersionInfoPositiveResponseFromServer() { status = "failed", message = "FailedToReadApplicationMinimumRequiredVersion" };
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The "success"/"failed" mapping applies only to a decrypted reply. A status from error
        /// JSON is returned as the server wrote it, and the message carries the server's reason, as
        /// the forged-token test checks.
        /// </summary>
        public static async Task<UpdateRemainingTimePositiveServerResponse> UpdateRemainingTime(string userId, string courseId, string videoId, string totalTime, string remainingTime, string jwt)
        {
            try
            {
                var endpoint = "StudentUpdateRemainingTime";
                var client = new RestClient(BaseUrl + endpoint);
                var request = new RestRequest(Method.POST);

                // Values are placed between fixed markers. For user 7, course "course", video
                // "video", total 60 and remaining 30 this gives
                // SD7RDcourseKDvideoGuide_ID60TimeTD30TD.
                var payload = $"SD{userId}RD{courseId}KD{videoId}Guide_ID{totalTime}TimeTD{remainingTime}TD";
                // The comma between ciphertext and Base64 IV is the same character the reply is
                // split on below.
                payload = Crypto.Encrypt_API_Data(payload) + "," + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
                request.AddParameter("encryptedObj", payload, ParameterType.RequestBody);
                request.AddHeader("Authorization", jwt);
                request.AddHeader("Content-Length", "0");
                request.AddHeader("Messaging-Client", "Mozilla");
                request.AddHeader("Connection", "keep-alive");
                var response = client.Execute(request);
                var responseContent = response.Content;
                try
                {
                    var positiveResult = new UpdateRemainingTimePositiveServerResponse();
                    try
                    {

                        responseContent = responseContent.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).First();
                        responseContent = Crypto.Decrypt_API_Data(responseContent);
                        positiveResult = JsonConvert.DeserializeObject<UpdateRemainingTimePositiveServerResponse>(responseContent);
                        if (positiveResult.status == "success")
                        {
                            positiveResult.status = "success";
                        }
                        else
                        {
                            positiveResult.status = "failed";
                        }
                        return positiveResult;
                    }
                    catch
                    {
                        // Error JSON fills status and message. If it cannot be read, the outer
                        // catch returns the fixed failure.
                        var negativeResult = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseContent);
                        positiveResult.status = negativeResult.status;
                        positiveResult.message = negativeResult.message;
                        negativeResult = null;
                    }

                    return positiveResult;
                }
                catch (Exception)
                {

                    // Fixed failure whose message names this call.
                    return new UpdateRemainingTimePositiveServerResponse() { status = "failed", message = "UpdateRemainingTime_Deserialize_Error" };
                }
            }
            catch (Exception ex)
            {

                throw;
            }


        }
    }
}
