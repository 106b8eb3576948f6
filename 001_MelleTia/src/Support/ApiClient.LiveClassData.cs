/*
 * Sends one encrypted POST request carrying a user's course, stream, subject, topic and video
 * identifiers, then decrypts and parses the reply into a kGetLiveLat_LongResponseWithAUth. The
 * request text puts each identifier between table strings, is encrypted by Crypto, and ends with
 * the Base64 form of Crypto.IV. The Jwt and UserId also travel as headers. The reply is cut to its
 * first line, decrypted and deserialized, and the server's status is replaced with one of the
 * table's status strings. Each failure path returns a response object instead of throwing.
 */
namespace Support {
    using Newtonsoft.Json;
    using MelleTia;
    using MelleTia.Modals;
    using RestSharp;
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    internal partial class ApiClient
    {

        internal async static Task<kGetLiveLat_LongResponseWithAUth> GetLiveClassData(string Jwt, string UserId, string CourseId, string StreamId, string CourseCategory, string CourseGroup, string Term, string SubjectId, string TopicId, string VideoId)
        {
            //Webresponse 
            string endpoint = StringTable.GetString2(32264);
            // The client is built on each call from BaseUrl plus the table endpoint, so calls
            // share no client state.
            var client = new RestClient(BaseUrl + endpoint);

            var request = new RestRequest(Method.POST);

            // The identifiers go in this fixed order, each followed by a table string, before the
            // whole text is encrypted.
            string content = StringTable.GetString2(30546) + UserId + StringTable.GetString2(31332) + CourseId + StringTable.GetString2(31123) + StreamId + StringTable.GetString2(31154) + SubjectId + StringTable.GetString2(32202) + TopicId + StringTable.GetString2(31363) + VideoId + StringTable.GetString2(30195);
            // After a table separator, the ciphertext is followed by the Base64 of Crypto.IV's
            // UTF-8 bytes, so the IV travels with the data.
            content = Crypto.Encrypt_API_Data(content) + StringTable.GetString2(2314) + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Crypto.IV));
            request.AddParameter(StringTable.GetString2(30200), content, ParameterType.RequestBody);
            request.AddHeader(StringTable.GetString2(1361), Jwt);
            request.AddHeader(StringTable.GetString2(27946), UserId);
            request.AddHeader(StringTable.GetString2(27910), 7.0.ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(27925), StringTable.GetString2(1192));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            // Execute blocks until the call ends; a transport failure leaves StatusCode not OK and
            // falls to the else branch.
            IRestResponse response = client.Execute(request);

            ///Receive Datas
            kGetLiveLat_LongResponseWithAUth kGetLiveLat_LongResponseWithAUth = new kGetLiveLat_LongResponseWithAUth();

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                string ReceivedData = response.Content;
                try
                {
                    // Only the first non-empty line is decrypted; empty or null Content throws
                    // here and ends in the catch.
                    ReceivedData = ReceivedData.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).First();
                    ReceivedData = Crypto.Decrypt_API_Data(ReceivedData);
                    // A reply containing this marker skips the dictionary step, and its status is
                    // mapped to one of two table strings.
                    if (ReceivedData.Contains(StringTable.GetString2(25986)))
                    {
                        kGetLiveLat_LongResponseWithAUth = JsonConvert.DeserializeObject<kGetLiveLat_LongResponseWithAUth>(ReceivedData);
                        if (kGetLiveLat_LongResponseWithAUth.status == StringTable.GetString2(6585))
                            kGetLiveLat_LongResponseWithAUth.status = StringTable.GetString2(32323);
                        else
                            kGetLiveLat_LongResponseWithAUth.status = StringTable.GetString2(32340);
                        return kGetLiveLat_LongResponseWithAUth;
                    }
                    kGetLiveLat_LongResponseWithAUth = JsonConvert.DeserializeObject<kGetLiveLat_LongResponseWithAUth>(ReceivedData);
                    // data is also converted into dataDictionary; a deserialization or conversion
                    // error falls to the catch.
                    kGetLiveLat_LongResponseWithAUth.dataDictionary = ConvertToDictionary<string>(kGetLiveLat_LongResponseWithAUth.data);
                    if (kGetLiveLat_LongResponseWithAUth.status == StringTable.GetString2(3018))
                        kGetLiveLat_LongResponseWithAUth.status = StringTable.GetString2(14950);
                    else kGetLiveLat_LongResponseWithAUth.status = StringTable.GetString2(26940);
                    return kGetLiveLat_LongResponseWithAUth;
                }
                catch (Exception)
                {
                    // Decryption, parsing and conversion failures all give this one status and
                    // message, with data left unset.
                    return new kGetLiveLat_LongResponseWithAUth { status = StringTable.GetString2(26940), message = StringTable.GetString2(25836) };
                }
            }
            else
            {
                // A non-OK HTTP status gets an empty data array rather than null, plus its own
                // status and message.
                return new kGetLiveLat_LongResponseWithAUth
                {
                    data = new string[0],
                    status = StringTable.GetString2(28592),
                    message = StringTable.GetString2(32353)

                };
            }
        }
    }
}
