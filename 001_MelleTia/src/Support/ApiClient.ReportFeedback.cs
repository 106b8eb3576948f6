/*
 * Two static methods send an encrypted POST to endpoints looked up in StringTable and turn the
 * reply into a FeedbackPositiveRespnse. Each method joins literal markers and caller values into
 * one plaintext, encrypts it, then appends "text2" and the Base64 of Crypto.IV. The reply text
 * before the first separator is decrypted and deserialized. If that fails, the raw reply is read
 * as an error shape. If that also fails, the result is status "E" with a retry message.
 */
using Newtonsoft.Json;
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
        /// Sends feedback built from the caller's identity values and ratings, and reports status
        /// "R" when the server answered "Y" and "E" for anything else.
        /// </summary>
        public async static Task<MelleTia.Modals.FeedbackPositiveRespnse> Apix_report_send_feedback(string AccessToken, string FullName, string EmailAddress, string DeviceId, string CustomerId, string[] Ratings, string ContentType)
        {
            string Endpoint = StringTable.GetString2(30452);

            string url = BaseUrl + Endpoint;
            var Client = new RestClient(url);
            var Request = new RestRequest(Method.POST);
            string Payload;
            // Only an exactly empty DeviceId picks the fixed payload; a null DeviceId takes the
            // ratings branch.
            if (DeviceId == "")
            {
                Payload = "98";
            }
            else
            {
                // The payload brings its own leading separator, so ratings ["5","4"] become
                // ==&==["5","4"] right after the email address.
                Payload = String.Concat("==&==", JsonConvert.SerializeObject(Ratings));
            }

            // The pieces are joined with no extra delimiters, so their order here is the exact
            // plaintext layout; the year comes from the local clock.
            string[] to_encrypt_portion = { "text1", "==eq==", AccessToken, "==&==", DeviceId, "==&==", DateTime.Now.Year.ToString(), "==&==", CustomerId, "==&==", FullName, "==&==", EmailAddress, Payload, "text4" };



            // The body is the ciphertext, then the literal "text2", then the UTF-8 bytes of
            // Crypto.IV in Base64.
            var EncryptedBody = String.Concat(MelleTia.Crypto.Encrypt_API_Data(String.Concat(to_encrypt_portion)), "text2", Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV)));
            Request.AddParameter("text", EncryptedBody, ParameterType.RequestBody);
            // The ContentType argument travels as the Authorization header value.
            Request.AddHeader("Authorization", ContentType);
            Request.AddHeader("system_uid", AccessToken);


            Request.AddHeader(MelleTia.ApiCallHeaderKeys.appVersionCode, MelleTia.GlobalContainer.appVersionCode.ToString());


            Request.AddHeader(MelleTia.ApiCallHeaderKeys.device_uid, MelleTia.GlobalContainer.device_uid);
            Request.AddHeader(MelleTia.ApiCallHeaderKeys.gps, MelleTia.GlobalContainer.gps);
            // Execute runs the request synchronously on the calling thread.
            IRestResponse Response = Client.Execute(Request);
            string ResponseContent = Response.Content;
            try
            {
                MelleTia.Modals.FeedbackPositiveRespnse Result = new MelleTia.Modals.FeedbackPositiveRespnse();
                try
                {
                    // Only the text before the first separator is decrypted; if no separator is
                    // present, the whole content is used.
                    ResponseContent = ResponseContent.Split(new string[] { "$*$1*$*$1*$*", }, StringSplitOptions.None).First();
                    ResponseContent = MelleTia.Crypto.Decrypt_API_Data(ResponseContent);
                    Result = JsonConvert.DeserializeObject<MelleTia.Modals.FeedbackPositiveRespnse>(ResponseContent);
                    // The server's "Y" becomes "R", and every other status becomes "E".
                    if (Result.status == "Y")
                    {
                        Result.status = "R";
                    }
                    else
                    {
                        Result.status = "E";
                    }

                    return Result;
                }
                catch
                {
                    // Reached when splitting, decryption or parsing fails. The undecrypted reply
                    // is then read as an error object, and its status and message are copied.
                    var ErrorResult = JsonConvert.DeserializeObject<MelleTia.Modals.ServerNegetiveResponseType1>(ResponseContent);
                    Result.status = ErrorResult.status;
                    Result.message = ErrorResult.message;
                    ErrorResult = null;
                }
                // Error replies go through the same mapping, so an error body carrying "Y" still
                // ends up as "R".
                if (Result.status == "Y")
                {
                    Result.status = "R";
                }
                else
                {
                    Result.status = "E";
                }

                return Result;


            }
            catch (Exception)
            {
                // Catches a failure of the error-shape parse, such as non-JSON or null content.
                return new MelleTia.Modals.FeedbackPositiveRespnse { status = "E", message = "Please try after some time" };

            }
        }


        /// <summary>
        /// Sends a comment with the access token, ending the plaintext with "text3". The DeviceId
        /// argument goes in the Authorization header.
        /// </summary>
        public async static Task<MelleTia.Modals.FeedbackPositiveRespnse> Apix_report_send_statis(string Comment, string AccessToken, string DeviceId)
        {
            string Endpoint = StringTable.GetString2(30867);

            string url = BaseUrl + Endpoint;
            var Client = new RestClient(url);
            var Request = new RestRequest(Method.POST);


            string[] to_encrypt_portion = { "text1", "==eq==", AccessToken, "==&==", Comment, "text3" };

            var EncryptedBody = String.Concat(MelleTia.Crypto.Encrypt_API_Data(String.Concat(to_encrypt_portion)), "text2", Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV)));



            Request.AddParameter("text", EncryptedBody, ParameterType.RequestBody);
            Request.AddHeader("Authorization", DeviceId);
            Request.AddHeader("system_uid", AccessToken);


            Request.AddHeader(MelleTia.ApiCallHeaderKeys.appVersionCode, MelleTia.GlobalContainer.appVersionCode.ToString());


            Request.AddHeader(MelleTia.ApiCallHeaderKeys.device_uid, MelleTia.GlobalContainer.device_uid);
            Request.AddHeader(MelleTia.ApiCallHeaderKeys.gps, MelleTia.GlobalContainer.gps);



            IRestResponse Response = Client.Execute(Request);
            string ResponseContent = Response.Content;
            try
            {
                MelleTia.Modals.FeedbackPositiveRespnse Result = new MelleTia.Modals.FeedbackPositiveRespnse();
                try
                {
                    ResponseContent = ResponseContent.Split(new string[] { "$*$1*$*$1*$*", }, StringSplitOptions.None).First();
                    ResponseContent = MelleTia.Crypto.Decrypt_API_Data(ResponseContent);
                    Result = JsonConvert.DeserializeObject<MelleTia.Modals.FeedbackPositiveRespnse>(ResponseContent);
                }
                catch (Exception)
                {
                    var ErrorResult = JsonConvert.DeserializeObject<MelleTia.Modals.ServerNegetiveResponseType1>(ResponseContent);
                    Result.status = ErrorResult.status;
                    Result.message = ErrorResult.message;
                    ErrorResult = null;
                }

                // Unlike the feedback method, the status is returned as received, with no mapping
                // to "R" or "E".
                return Result;
            }
            catch (Exception)
            {
                return new MelleTia.Modals.FeedbackPositiveRespnse { status = "E", message = "Please try after some time" };

            }
        }

    }
}
