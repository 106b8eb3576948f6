/*
 * Sends two kinds of feedback to the server as encrypted POST bodies and turns each reply into a
 * FeedbackPositiveRespnse. Each method first joins labelled fields into one string and encrypts it
 * with Crypto.Encrypt_API_Data. It then appends a separator and the Base64 of Crypto.IV, and posts
 * the result as the request body with identity, token, version and content-type headers. From the
 * reply, the part before a separator character is decrypted and deserialized. If any of that
 * throws, the raw content is read as a ServerNegetiveResponseType1 instead, and if that also fails
 * a fixed failure result is returned.
 */
using MelleTia;
using MelleTia.Modals;
using RestSharp;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Sends a reference and a comment with the access token. The server's status and message
        /// are returned as they arrived, with none of the status mapping that SendDetailedFeedback
        /// applies.
        /// </summary>
        public static async Task<FeedbackPositiveRespnse> SendPositiveFeedback(string reference, string comment, string accessToken, string deviceId)
        {
            var endpoint = StringTable.GetString2(30987);
            var client = new RestClient(string.Concat(BaseUrl, endpoint));


            var request = new RestRequest(Method.POST);


            // The pieces are joined with no separators, so each StringTable label alone marks
            // where the next value begins. The trailing label closes the payload.
            var requestFromClient = new string[]
                {
                    StringTable.GetString2(30546),
                    accessToken,
                    StringTable.GetString2(31046),
                    reference,
                    StringTable.GetString2(31123),
                    comment,
                    StringTable.GetString2(30195),
                };

            string apiDataString = string.Concat(requestFromClient);
            // The ciphertext, a StringTable separator and the Base64 of Crypto.IV's UTF-8 bytes
            // are sent together in one body string, so the IV goes out with the data it was used
            // on.
            apiDataString = string.Concat(Crypto.Encrypt_API_Data(apiDataString), StringTable.GetString2(2314), Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Crypto.IV)));

            request.AddParameter(StringTable.GetString2(30200), apiDataString, ParameterType.RequestBody);
            request.AddHeader(StringTable.GetString2(1361), deviceId);
            request.AddHeader(StringTable.GetString2(27946), accessToken);
            // A number read from EmbeddedData is formatted with a StringTable format string, so
            // the header text depends on both.
            request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15116).ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            // Execute blocks until a reply or a transport failure. Content that cannot be parsed
            // below is handled by the nested catch blocks.
            var restResponse = client.Execute(request);
            var response = restResponse.Content;


            try
            {
                // Created before parsing, so the inner catch has an object to copy the error
                // status and message into.
                var result = new FeedbackPositiveRespnse();
                try
                {

                    // The split character and the split options are read from EmbeddedData. Only
                    // the first piece is decrypted.
                    response = response.Split((char)EmbeddedData.ReadInt32(15124), (StringSplitOptions)EmbeddedData.ReadInt32(15128)).First();
                    response = Crypto.Decrypt_API_Data(response);

                    result = Newtonsoft.Json.JsonConvert.DeserializeObject<FeedbackPositiveRespnse>(response);
                }
                catch
                {
                    // When the reply is not a decryptable success body, it is read as plain error
                    // JSON. If this throws, or yields null so that reading status throws, the
                    // outer catch returns the fixed failure.
                    var errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(response);
                    result.status = errorResponse.status;
                    result.message = errorResponse.message;

                }
                return result;


            }
            catch (Exception)
            {

                // Fixed failure status and message, both taken from StringTable.
                return new FeedbackPositiveRespnse { status = StringTable.GetString2(26940), message = StringTable.GetString2(28618) };
            }

        }


        /// <summary>
        /// Posts the detailed feedback form and normalizes the status. A decrypted reply maps to
        /// either the StringTable 14950 or the 26940 value. An error-JSON reply maps to 14950 or
        /// 30221. This lets callers tell the two failure paths apart.
        /// </summary>
        public static async Task<FeedbackPositiveRespnse> SendDetailedFeedback(string apiToken, string department, string category, string subject, string mode, string email, string phone, string[] options, string sessionId)
        {
            var endpoint = StringTable.GetString2(30452);
            var client = new RestClient(string.Concat(BaseUrl, endpoint));


            var request = new RestRequest(Method.POST);


            string query;
            // For one mode value the options are replaced by a fixed StringTable piece. Otherwise
            // a label followed by the JSON array of options is sent.
            if (mode == StringTable.GetString2(20711))
            {
                query = StringTable.GetString2(6647);
            }
            else
                query = string.Concat(StringTable.GetString2(30503), Newtonsoft.Json.JsonConvert.SerializeObject(options));


            // The year comes from DateTime.Now, so it follows the local clock. The query piece
            // sits between category and the closing label, with no label of its own in front.
            var requestFromClient = new string[]
                {
                    StringTable.GetString2(30546),
                    apiToken,
                    StringTable.GetString2(30571),
                    mode,
                    StringTable.GetString2(30596),
                    DateTime.Now.Year.ToString(),
                    StringTable.GetString2(30617),
                    email,
                    StringTable.GetString2(31154),
                    subject,
                    StringTable.GetString2(31187),
                    department,
                    StringTable.GetString2(31228),
                    phone,
                    StringTable.GetString2(30912),
                    category,
                    query,
                    StringTable.GetString2(30864),
                };

            string apiDataString = string.Concat(requestFromClient);
            apiDataString = string.Concat(Crypto.Encrypt_API_Data(apiDataString), StringTable.GetString2(2314), Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Crypto.IV)));

            request.AddParameter(StringTable.GetString2(30200), apiDataString, ParameterType.RequestBody);
            // sessionId goes in the same header that SendPositiveFeedback fills with deviceId.
            request.AddHeader(StringTable.GetString2(1361), sessionId);
            request.AddHeader(StringTable.GetString2(27946), apiToken);
            request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15232).ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            var restResponse = client.Execute(request);
            var response = restResponse.Content;


            try
            {
                var result = new FeedbackPositiveRespnse();
                try
                {

                    response = response.Split((char)EmbeddedData.ReadInt32(15240), (StringSplitOptions)EmbeddedData.ReadInt32(15244)).First();
                    response = Crypto.Decrypt_API_Data(response);

                    result = Newtonsoft.Json.JsonConvert.DeserializeObject<FeedbackPositiveRespnse>(response);

                    // Any status other than the StringTable 3018 value becomes the failure value
                    // for this path.
                    if (result.status == StringTable.GetString2(3018))
                        result.status = StringTable.GetString2(14950);
                    else
                        result.status = StringTable.GetString2(26940);
                    // Returning here keeps the second mapping below from running on a status that
                    // was already mapped.
                    return result;
                }
                catch
                {
                    var errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(response);
                    result.status = errorResponse.status;
                    result.message = errorResponse.message;

                }

                // Reached only after the error-JSON path. A non-matching status maps to the 30221
                // value here, not 26940.
                if (result.status == StringTable.GetString2(3018))
                    result.status = StringTable.GetString2(14950);
                else
                    result.status = StringTable.GetString2(30221);
                return result;


            }
            catch (Exception)
            {

                return new FeedbackPositiveRespnse { status = StringTable.GetString2(26940), message = StringTable.GetString2(28618) };
            }
        }
    }
}
