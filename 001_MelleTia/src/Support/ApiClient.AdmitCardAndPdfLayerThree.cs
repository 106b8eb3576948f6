/*
 * Sends two authenticated requests to the server and turns their encrypted replies into result
 * objects. Each method builds a request body and encrypts it with Crypto.Encrypt_API_Data. It then
 * appends a separator and the Base64 of Crypto.IV, sends the body as one parameter with the token,
 * user id and fixed headers, and executes the request synchronously. Only the reply text before a
 * delimiter is decrypted and deserialized. If that fails, the same text is read as a
 * ServerNegetiveResponseType1 so its status and message can be copied across.
 */
using Newtonsoft.Json;
using MelleTia;
using MelleTia.Modals;
using RestSharp;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Support {
    internal partial class ApiClient {
        /// <summary>
        /// The message argument picks the request shape: null, empty or whitespace-only sends roll
        /// number and image, and any other text sends the Admit_Card_Cancel_Request_Parms shape
        /// carrying that message.
        /// </summary>
        public static async Task<ServerPositiveResponce> AdmitCard(string userId, string token, string courseId, string image, string rollNo, string message) {
            string endpoint = StringTable.GetString2(33515);
            RestClient client = new RestClient(BaseUrl + endpoint);
            RestRequest request = new RestRequest((Method)EmbeddedData.ReadInt32(16296));
            string payload = "";
            if (string.IsNullOrWhiteSpace(message)) {
                Admit_Card_Request_Parms admitCardParams = new Admit_Card_Request_Parms {
                    user_id = userId,
                    course_id = courseId,
                    type = StringTable.GetString2(1214),
                    roll_no = rollNo,
                    detail = JsonConvert.SerializeObject(new Admit_Card_File_Detail { image = image })
                };
                payload = JsonConvert.SerializeObject(admitCardParams);
            } else {
                Admit_Card_Cancel_Request_Parms cancelParams = new Admit_Card_Cancel_Request_Parms {
                    user_id = userId,
                    course_id = courseId,
                    type = StringTable.GetString2(3594),
                    message = message
                };
                payload = JsonConvert.SerializeObject(cancelParams);
            }
            // Encryption happens before the separator and IV are appended, so the IV stays
            // readable as plain Base64 after the ciphertext.
            payload = Crypto.Encrypt_API_Data(payload) + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
            request.AddParameter(StringTable.GetString2(30200), payload, (ParameterType)EmbeddedData.ReadInt32(16300));
            request.AddHeader(StringTable.GetString2(1361), token);
            request.AddHeader(StringTable.GetString2(27946), userId);
            request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(16304).ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            // Execute blocks until the reply arrives; nothing in this method is awaited.
            IRestResponse response = client.Execute(request);
            string responseContent = response.Content;
            try {
                ServerPositiveResponce result = new ServerPositiveResponce();
                try {
                    // Only the first piece is kept. With a reply of the form "X<delim>Y", only X
                    // is decrypted.
                    responseContent = responseContent.Split((char)EmbeddedData.ReadInt32(16312), (StringSplitOptions)EmbeddedData.ReadInt32(16316)).First();
                    responseContent = Crypto.Decrypt_API_Data(responseContent);
                    result = JsonConvert.DeserializeObject<ServerPositiveResponce>(responseContent);
                    return result;
                } catch {
                    // A null or unparsable error body makes this line throw, and the outer catch
                    // then takes over.
                    ServerNegetiveResponseType1 errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseContent);
                    result.status = errorResponse.status;
                    result.message = errorResponse.message;
                }
                return result;
            } catch (Exception) {
                // The outer fallback puts the raw, possibly split, response text into message so
                // the caller can still see what came back.
                return new ServerPositiveResponce {
                    status = StringTable.GetString2(26940),
                    message = responseContent
                };
            }
        }

        /// <summary>
        /// Builds the body by joining fixed strings with userId, courseId and layerThreeParamB as
        /// they are given, then follows the same encrypt, send and decrypt steps as AdmitCard.
        /// </summary>
        public static async Task<GetPDFLayerthree> GetPDFLayerThree(string userId, string authToken, string courseId, string layerThreeParamA, string layerThreeParamB) {
            string endpointPath = StringTable.GetString2(33674);
            RestClient restClient = new RestClient(BaseUrl + endpointPath);
            RestRequest restRequest = new RestRequest((Method)EmbeddedData.ReadInt32(16508));
            string requestBody = string.Concat(
                StringTable.GetString2(30546), userId,
                StringTable.GetString2(32972), courseId,
                StringTable.GetString2(32202), layerThreeParamB,
                StringTable.GetString2(33637));
            requestBody = Crypto.Encrypt_API_Data(requestBody) + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
            restRequest.AddParameter(StringTable.GetString2(30200), requestBody, (ParameterType)EmbeddedData.ReadInt32(16544));
            restRequest.AddHeader(StringTable.GetString2(1361), authToken);
            restRequest.AddHeader(StringTable.GetString2(27946), userId);
            restRequest.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(16548).ToString(StringTable.GetString2(15940)));
            restRequest.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            restRequest.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            IRestResponse restResponse = restClient.Execute(restRequest);
            string responseContent = restResponse.Content;
            try {
                GetPDFLayerthree layerThreeResult = new GetPDFLayerthree();
                try {
                    responseContent = responseContent.Split((char)EmbeddedData.ReadInt32(16556), (StringSplitOptions)EmbeddedData.ReadInt32(16560)).First();
                    responseContent = Crypto.Decrypt_API_Data(responseContent);
                    layerThreeResult = JsonConvert.DeserializeObject<GetPDFLayerthree>(responseContent);
                    // On a decrypted reply, one status value is mapped to the success status. Any
                    // other value gets the same status string the outer fallback uses.
                    if (layerThreeResult.status == StringTable.GetString2(3018)) {
                        layerThreeResult.status = StringTable.GetString2(14950);
                    } else {
                        layerThreeResult.status = StringTable.GetString2(26940);
                    }
                    return layerThreeResult;
                } catch {
                    ServerNegetiveResponseType1 errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseContent);
                    layerThreeResult.status = errorResponse.status;
                    layerThreeResult.message = errorResponse.message;
                }
                // After an error reply, a non-matching status maps to a different value than on
                // the decrypted path, so callers can tell which path produced the result.
                if (layerThreeResult.status == StringTable.GetString2(3018)) {
                    layerThreeResult.status = StringTable.GetString2(14950);
                } else {
                    layerThreeResult.status = StringTable.GetString2(30221);
                }
                return layerThreeResult;
            } catch (Exception) {
                // Unlike AdmitCard, this fallback returns a fixed message instead of the raw
                // response text.
                return new GetPDFLayerthree {
                    status = StringTable.GetString2(26940),
                    message = StringTable.GetString2(31458)
                };
            }
        }
    }
}
