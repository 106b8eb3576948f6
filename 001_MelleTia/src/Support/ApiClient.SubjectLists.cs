/*
 * Builds an encrypted request body from the caller's values, sends it with RestSharp to one
 * endpoint, and turns the encrypted reply into a subject-list response object. Both methods take
 * the same path: they assemble fragments and values into one string, encrypt it with
 * MelleTia.Crypto, append the Base64 of Crypto.IV, add headers, execute the request, then decrypt
 * and deserialize the reply. Reply statuses are rewritten to values from StringTable, and any
 * exception raised while reading the reply ends in a response object rather than propagating.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MelleTia;
using MelleTia.Modals;
using RestSharp;

namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Fetches the first-level subject list for a grade, class and branch; the request is sent
        /// with the blocking Execute, not an awaited call.
        /// </summary>
        public static async Task<SubjectlistLayer1Response> GetSubjectList(string AuthToken, string SessionToken, string ApiKey, string Grade, string ClassId, string Branch)
        {
            string endpoint = StringTable.GetString2(31800);
            RestClient client = new RestSharp.RestClient(ApiClient.BaseUrl + endpoint);
            RestRequest request = new RestSharp.RestRequest((RestSharp.Method)EmbeddedData.ReadInt32(15528));
            // The array length and every slot index come from EmbeddedData, so that data fixes the
            // layout of the plain-text payload; a slot left unassigned stays null, which
            // string.Concat treats as empty.
            string[] parts = StringArrayFactory.CreateArray(EmbeddedData.ReadInt32(15532));
            // Fixed fragments from StringTable alternate with the caller's values; AuthToken
            // travels inside the encrypted body and again as a header below.
            parts[EmbeddedData.ReadInt32(15536)] = StringTable.GetString2(30546);
            parts[EmbeddedData.ReadInt32(15540)] = AuthToken;
            parts[EmbeddedData.ReadInt32(15544)] = StringTable.GetString2(31865);
            parts[EmbeddedData.ReadInt32(15548)] = SessionToken;
            parts[EmbeddedData.ReadInt32(15552)] = StringTable.GetString2(31906);
            parts[EmbeddedData.ReadInt32(15556)] = Grade;
            parts[EmbeddedData.ReadInt32(15560)] = StringTable.GetString2(31959);
            parts[EmbeddedData.ReadInt32(15564)] = ClassId;
            parts[EmbeddedData.ReadInt32(15568)] = StringTable.GetString2(31986);
            parts[EmbeddedData.ReadInt32(15572)] = Branch;
            parts[EmbeddedData.ReadInt32(15576)] = StringTable.GetString2(30195);
            string payload = string.Concat(parts);
            // The sent value is ciphertext, a separator from StringTable, then Base64 of the UTF-8
            // bytes of whatever Crypto.IV holds at this moment, all in one parameter.
            payload = string.Concat(MelleTia.Crypto.Encrypt_API_Data(payload), StringTable.GetString2(2314), System.Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV)));
            // The parameter type read from EmbeddedData decides where RestSharp places the payload
            // in the request.
            request.AddParameter(StringTable.GetString2(30200), (object)payload, (RestSharp.ParameterType)EmbeddedData.ReadInt32(15580));
            request.AddHeader(StringTable.GetString2(1361), ApiKey);
            request.AddHeader(StringTable.GetString2(27946), AuthToken);
            // The version number is stored as a double and turned into header text with a format
            // string from StringTable.
            double version = EmbeddedData.ReadDouble(15584);
            request.AddHeader(StringTable.GetString2(27910), version.ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            IRestResponse response = client.Execute(request);
            string content = response.Content;
            // Catches failures of the recovery path below, for example a reply that fits neither
            // the encrypted form nor the error shape, and turns them into the fixed failure
            // object.
            try
            {
                SubjectlistLayer1Response result = new SubjectlistLayer1Response();
                try
                {
                    // Keeps only the text before the separator character; if the reply content is
                    // null, Split throws and control moves to the inner catch.
                    content = content.Split((char)EmbeddedData.ReadInt32(15592), (System.StringSplitOptions)EmbeddedData.ReadInt32(15596)).First();
                    content = MelleTia.Crypto.Decrypt_API_Data(content);
                    result = JsonConvert.DeserializeObject<SubjectlistLayer1Response>(content);
                    // A matching status is replaced with one StringTable value and any other
                    // status with a second, so callers compare against these values, not the
                    // server's.
                    if (result.status == StringTable.GetString2(3018))
                    {
                        result.status = StringTable.GetString2(14950);
                    }
                    else
                    {
                        result.status = StringTable.GetString2(26940);
                    }
                    return result;
                }
                catch
                {
                    // Reached when splitting, decrypting or deserializing fails; content then
                    // holds the raw, trimmed or decrypted text depending on which step threw, and
                    // is parsed as an error body. If this yields null, reading status throws into
                    // the outer catch.
                    ServerNegetiveResponseType1 errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(content);
                    result.status = errorResponse.status;
                    result.message = errorResponse.message;
                }
                // Only the error path gets here; a non-matching status maps to a different
                // StringTable entry than in the decrypted path, which lets callers tell the two
                // apart.
                if (result.status == StringTable.GetString2(3018))
                {
                    result.status = StringTable.GetString2(14950);
                }
                else
                {
                    result.status = StringTable.GetString2(30221);
                }
                return result;
            }
            catch (System.Exception)
            {
                // Uses the same status as a non-matching decrypted reply, plus a fixed message
                // from StringTable.
                return new SubjectlistLayer1Response
                {
                    status = StringTable.GetString2(26940),
                    message = StringTable.GetString2(31458)
                };
            }
        }

        /// <summary>
        /// Fetches the second-level list keyed by user, section, session, class and year; it posts
        /// to the same endpoint as GetSubjectList but reads its layout, method and headers from its
        /// own EmbeddedData range.
        /// </summary>
        public static async Task<SubjectlistLayer2Response> GetSubjectListLayer2(string AuthToken, string ApiKey, string UserId, string Section, string SessionId, string ClassId, string Year)
        {
            string endpoint = StringTable.GetString2(31800);
            RestClient client = new RestSharp.RestClient(ApiClient.BaseUrl + endpoint);
            RestRequest request = new RestSharp.RestRequest((RestSharp.Method)EmbeddedData.ReadInt32(15608));
            string[] parts = StringArrayFactory.CreateArray(EmbeddedData.ReadInt32(15612));
            parts[EmbeddedData.ReadInt32(15616)] = StringTable.GetString2(30546);
            parts[EmbeddedData.ReadInt32(15620)] = AuthToken;
            // This fragment and the one before Section differ from the first-level request; the
            // remaining fragments match it.
            parts[EmbeddedData.ReadInt32(15624)] = StringTable.GetString2(32019);
            parts[EmbeddedData.ReadInt32(15628)] = UserId;
            parts[EmbeddedData.ReadInt32(15632)] = StringTable.GetString2(31154);
            parts[EmbeddedData.ReadInt32(15636)] = Section;
            parts[EmbeddedData.ReadInt32(15640)] = StringTable.GetString2(31906);
            parts[EmbeddedData.ReadInt32(15644)] = SessionId;
            parts[EmbeddedData.ReadInt32(15648)] = StringTable.GetString2(31959);
            parts[EmbeddedData.ReadInt32(15652)] = ClassId;
            parts[EmbeddedData.ReadInt32(15656)] = StringTable.GetString2(31986);
            parts[EmbeddedData.ReadInt32(15660)] = Year;
            parts[EmbeddedData.ReadInt32(15664)] = StringTable.GetString2(30195);
            string payload = string.Concat(parts);
            payload = string.Concat(MelleTia.Crypto.Encrypt_API_Data(payload), StringTable.GetString2(2314), System.Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV)));
            request.AddParameter(StringTable.GetString2(30200), (object)payload, (RestSharp.ParameterType)EmbeddedData.ReadInt32(15668));
            request.AddHeader(StringTable.GetString2(1361), ApiKey);
            request.AddHeader(StringTable.GetString2(27946), AuthToken);
            double version = EmbeddedData.ReadDouble(15672);
            request.AddHeader(StringTable.GetString2(27910), version.ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            IRestResponse response = client.Execute(request);
            string responseBody = response.Content;
            try
            {
                SubjectlistLayer2Response result = new SubjectlistLayer2Response();
                try
                {
                    // Same trimming rule as the first-level reply, with its separator and split
                    // options read from this method's own EmbeddedData offsets.
                    responseBody = responseBody.Split((char)EmbeddedData.ReadInt32(15680), (System.StringSplitOptions)EmbeddedData.ReadInt32(15684)).First();
                    responseBody = MelleTia.Crypto.Decrypt_API_Data(responseBody);
                    result = JsonConvert.DeserializeObject<SubjectlistLayer2Response>(responseBody);
                    if (result.status == StringTable.GetString2(3018))
                    {
                        result.status = StringTable.GetString2(14950);
                    }
                    else
                    {
                        result.status = StringTable.GetString2(26940);
                    }
                    return result;
                }
                catch
                {
                    // Parses whatever responseBody holds when the failure occurred as an
                    // unencrypted error body carrying status and message.
                    ServerNegetiveResponseType1 errorResult = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseBody);
                    result.status = errorResult.status;
                    result.message = errorResult.message;
                }
                if (result.status == StringTable.GetString2(3018))
                {
                    result.status = StringTable.GetString2(14950);
                }
                else
                {
                    // As in GetSubjectList, a non-matching status from an error body maps to a
                    // value distinct from the decrypted path's failure value.
                    result.status = StringTable.GetString2(30221);
                }
                return result;
            }
            catch (System.Exception)
            {
                // Returned when even the error body cannot be read; status and message match the
                // first-level fallback.
                return new SubjectlistLayer2Response
                {
                    status = StringTable.GetString2(26940),
                    message = StringTable.GetString2(31458)
                };
            }
        }
    }
}
