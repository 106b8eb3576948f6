/*
 * Two calls to the server follow the same steps: POST to a path under BaseUrl with the caller's id
 * and token in headers, cut the reply, decrypt it with Crypto.Decrypt_API_Data, then read it as
 * JSON. A reply that is not the expected shape is read as ServerNegetiveResponseType1 instead, and
 * only its status and message are kept. Any exception after the response body is read gives a
 * result with status "-1".
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using MelleTia;
using MelleTia.Modals;

namespace Support
{
    internal partial class ApiClient
    {

        /// <summary>
        /// Sends a POST with an empty body and returns the list reply, or a status "-1" result when
        /// decrypting or parsing fails.
        /// </summary>
        public static async Task<College_List_Response> Use_College_List_API(string UserId, string Jwt)
        {
            RestClient Client = null;
            Client = new RestClient(BaseUrl + "P0A7D92EL7EOVGTNSPQZIJ740ZOCV17N");
            RestRequest Request = new RestRequest(Method.POST);
            // The user id goes in the "device_id" header and the jwt in "flutter_id"; the names
            // differ on purpose from the values.
            Request.AddHeader("device_id", UserId);
            Request.AddHeader("flutter_id", Jwt);
            // The value is the number 26 formatted as text, while the qualifications call sends
            // 27.
            Request.AddHeader("krutidev", 26.0.ToString());
            Request.AddHeader("version_code", "web");
            Request.AddHeader("version_number", "web");
            IRestResponse Response = Client.Execute(Request);

            string ResponseBody = Response.Content;


            try
            {
                // Keeps only the text before the first "!~~!", so "abc!~~!xyz" becomes "abc"; a
                // body without the marker passes through whole.
                ResponseBody = ResponseBody.Split(new[] { "!~~!" }, StringSplitOptions.None).First();
                // A null or empty body or failed decryption lands in the outer catch and yields the
                // fixed error result.
                ResponseBody = Crypto.Decrypt_API_Data(ResponseBody);


                College_List_Response Result = new College_List_Response();

                try
                {

                    Result = JsonConvert.DeserializeObject<College_List_Response>(ResponseBody);


                }
                catch
                {
                    // Result is still the new empty instance here, so the error's status and
                    // message go onto it; if this parse also fails, the outer catch handles it.
                    ServerNegetiveResponseType1 ErrorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(ResponseBody);
                    Result.status = ErrorResponse.status;
                    Result.message = ErrorResponse.message;
                    ErrorResponse = null;


                }



                // A JSON "null" body deserializes to null; the throw is caught below and turns
                // into the "-1" result.
                return Result ?? throw new FormatException("The reply is empty.");

            }


            catch (Exception)
            {

                return new College_List_Response { status = "-1", message = "Server Error1.##" };
            }

        }

        /// <summary>
        /// Same flow as the college list call, with its own path, a krutidev header of 27 and
        /// Qualification_Response as the result type.
        /// </summary>
        public static async Task<Qualification_Response> Use_Qualifications_List_API(string UserId, string Jwt)
        {
            RestClient Client = null;
            Client = new RestClient(BaseUrl + "5M7NM709OBT3HOJG7M48RY3UMRHTU3Q");
            RestRequest Request = new RestRequest(Method.POST);
            Request.AddHeader("device_id", UserId);
            Request.AddHeader("flutter_id", Jwt);
            Request.AddHeader("krutidev", 27.0.ToString());
            Request.AddHeader("version_code", "web");
            Request.AddHeader("version_number", "web");
            IRestResponse Response = Client.Execute(Request);

            string ResponseBody = Response.Content;


            try
            {
                ResponseBody = ResponseBody.Split(new[] { "!~~!" }, StringSplitOptions.None).First();
                ResponseBody = Crypto.Decrypt_API_Data(ResponseBody);


                Qualification_Response Result = new Qualification_Response();

                try
                {

                    Result = JsonConvert.DeserializeObject<Qualification_Response>(ResponseBody);


                }
                catch
                {
                    ServerNegetiveResponseType1 ErrorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(ResponseBody);
                    Result.status = ErrorResponse.status;
                    Result.message = ErrorResponse.message;
                    ErrorResponse = null;


                }



                return Result ?? throw new FormatException("The reply is empty.");

            }


            catch (Exception)
            {

                // Matches the college call's error result, so callers can treat status "-1" the
                // same way for both.
                return new Qualification_Response { status = "-1", message = "Server Error1.##" };
            }

        }
    }
}
