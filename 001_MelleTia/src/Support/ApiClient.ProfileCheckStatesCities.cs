/*
 * Wraps three calls to the remote API (a profile-completion check, a state list and a city
 * lookup), each sent with RestSharp to BaseUrl with the user's UTC offset as a header. Each reply
 * takes the same path: the text before the first '^' goes through Crypto.Decrypt_API_Data, and the
 * plain text is read as JSON into the method's own response type. If that read fails, the body is
 * read again as ServerNegetiveResponseType1 and its status and message are returned. A failure
 * while decoding or reading the reply becomes a result whose status is
 * C_Statuses.API_0_STATUS_NO_INTERNET, so a bad reply reaches callers as an object, not an
 * exception.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Text;
using System.Threading.Tasks;
using MelleTia;
using MelleTia.Modals;

namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// The mobile number is sent twice: as the last path segment and as the AuthToken header.
        /// ApiKey goes in its own header.
        /// </summary>
        public static async Task<UserData_Profile_Complete_Check_Response> UserData_Profile_Complete_Check(string Mobile, string ApiKey)
        {
            var DRALAVIA_API_URL = "Student/UserData_Profile_Complete/YOUR_API_KEY/YOUR_APP_ID/" + Mobile;

            var client = new RestClient(BaseUrl + DRALAVIA_API_URL);
            var request = new RestRequest(Method.GET);
            request.AddHeader("AuthToken", Mobile);
            request.AddHeader("ApiKey", ApiKey);
            request.AddHeader("UtcOffset", C_User_Account_Details.Timezone_Offset_str);
            request.AddHeader("Accept", "text/plain");
            request.AddHeader("Content-Type", "application/json; charset=utf-8");
            IRestResponse response = client.Execute(request);

            var responseBodyasstring = response.Content;
            try
            {
                // Only the text before the first '^' is decrypted and the rest is dropped; a reply
                // with no '^' is used whole. A null body throws here, and an empty one (no server)
                // reads as no reply; both end in the no-connection result.
                responseBodyasstring = responseBodyasstring.Split('^')[0];
                responseBodyasstring = Crypto.Decrypt_API_Data(responseBodyasstring);

                // Starting from an empty object lets the fallback below copy status and message
                // onto it when the reply is not in this shape.
                UserData_Profile_Complete_Check_Response result = new UserData_Profile_Complete_Check_Response();
                try
                {
                    result = JsonConvert.DeserializeObject<UserData_Profile_Complete_Check_Response>(responseBodyasstring);
                }
                catch
                {
                    // Error replies are expected in this smaller shape. If the body does not
                    // parse, or parses to null, the exception reaches the outer catch and the
                    // no-internet result is returned.
                    ServerNegetiveResponseType1 NegativeResult = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseBodyasstring);
                    result.status = NegativeResult.status;
                    result.message = NegativeResult.message;
                }
                // JsonConvert yields null for a decrypted body such as "null" or an empty string.
                // This throw sends that case to the outer catch instead of returning null.
                return result ?? throw new FormatException("The reply is empty.");
            }
            catch (Exception)
            {
                return new UserData_Profile_Complete_Check_Response()
                {
                    status = C_Statuses.API_0_STATUS_NO_INTERNET,
                    message = "No Internet or Unable to Communicate with Server. pl1: DRALAVIA_API_URL: ",
                };
            }
        }

        /// <summary>
        /// Follows the same flow as the profile check, but with no AuthToken or ApiKey header and
        /// no per-user path segment.
        /// </summary>
        public static async Task<State_Response> State_API()
        {
            var client = new RestClient(BaseUrl + "State_Api/YOUR_API_KEY/YOUR_APP_ID");
            var request = new RestRequest(Method.GET);
            request.AddHeader("UtcOffset", C_User_Account_Details.Timezone_Offset_str);
            request.AddHeader("Accept", "text/plain");
            IRestResponse response = client.Execute(request);

            var responseBodyasstring = response.Content;
            try
            {
                responseBodyasstring = responseBodyasstring.Split('^')[0];
                responseBodyasstring = Crypto.Decrypt_API_Data(responseBodyasstring);

                State_Response result = new State_Response();
                try
                {
                    result = JsonConvert.DeserializeObject<State_Response>(responseBodyasstring);
                }
                catch
                {
                    ServerNegetiveResponseType1 NegativeResult = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseBodyasstring);
                    result.status = NegativeResult.status;
                    result.message = NegativeResult.message;
                }
                return result ?? throw new FormatException("The reply is empty.");
            }
            catch (Exception)
            {
                return new State_Response()
                {
                    status = C_Statuses.API_0_STATUS_NO_INTERNET,
                    message = "No Internet or Unable to Communicate with Server."
                };
            }
        }

        /// <summary>
        /// Unlike the two GET calls, this sends the query encrypted in a POST body and rewrites the
        /// reply's status to the app's own codes.
        /// </summary>
        public static async Task<City_Response> City_API(string CityQuery)
        {
            var client = new RestClient(BaseUrl + "City_Api/YOUR_API_KEY/YOUR_APP_ID");
            var request = new RestRequest(Method.POST);
            // A null query is sent as an empty string, so the body reads {"Data":""} rather than
            // {"Data":null}.
            string data = JsonConvert.SerializeObject(new { Data = CityQuery ?? string.Empty });
            // The body is the encrypted JSON, then a '~', then the Base64 of the UTF-8 bytes of
            // Crypto.IV.
            data = Crypto.Encrypt_API_Data(data) + "~" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Crypto.IV));
            request.AddParameter("application/json", data, ParameterType.RequestBody);
            request.AddHeader("UtcOffset", C_User_Account_Details.Timezone_Offset_str);
            request.AddHeader("Accept", "text/plain");
            IRestResponse response = client.Execute(request);

            var responseBodyasstring = response.Content;
            try
            {
                responseBodyasstring = responseBodyasstring.Split('^')[0];
                responseBodyasstring = Crypto.Decrypt_API_Data(responseBodyasstring);

                City_Response result = new City_Response();
                result = JsonConvert.DeserializeObject<City_Response>(responseBodyasstring);
                // Only the server code "1000" maps to OK. Any other status, including a missing
                // one, is reported as no-internet even though the reply was read. A null result
                // throws here and goes to the catch.
                if (result.status == "1000")
                    result.status = C_Statuses.API_1_STATUS_OK;
                else
                    result.status = C_Statuses.API_0_STATUS_NO_INTERNET;
                return result;
            }
            catch (Exception)
            {
                // The error-shape read uses whatever text was last stored: the decrypted JSON if
                // decryption succeeded, otherwise the part before the first '^'.
                try
                {
                    ServerNegetiveResponseType1 NegativeResult = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseBodyasstring);
                    return new City_Response()
                    {
                        status = NegativeResult.status,
                        message = NegativeResult.message,
                    };
                }
                catch (Exception)
                {
                    // Reached when neither shape can be read, including a null body or a null
                    // error object.
                    return new City_Response()
                    {
                        status = C_Statuses.API_0_STATUS_NO_INTERNET,
                        message = "No Internet or Unable to Communicate with Server. pl1: City_API",
                    };
                }
            }
        }
    }
}
