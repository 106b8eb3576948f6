/*
 * Sends encrypted POST requests to the course server and turns each reply into a typed response
 * object. Each request method builds its route from ApiClient.BaseUrl plus a StringTable entry,
 * joins its fields between fixed StringTable pieces, encrypts that text with Crypto, appends a
 * separator and the Base64 of Crypto.IV, and sends the result as the raw body with a fixed set of
 * headers. Each reply is cut at its first '|', decrypted and deserialized, and its status is
 * rewritten to one of a few StringTable codes. A failed decrypt or parse falls back to reading
 * ServerNegetiveResponseType1, and any further exception yields a fixed failure object.
 * VideoStatus shares GetWholeCourse's whole path.
 */
using RestSharp;
using System;
using System.Threading.Tasks;

using MelleTia;
using MelleTia.Modals;
using System.Linq;
using System.Windows;
using System.Text;
using Newtonsoft.Json;


namespace Support
{
    partial class ApiClient
    {
        /// <summary>
        /// Posts the encrypted user id and course id and returns the decoded account data.
        /// Status holds one of the mapped codes, not the raw server status.
        /// </summary>
        public static async Task<BasicDataAPIResponce> GetBasicDataFromServer(string UserId, string CourseId, string Jwt)
        {
            var baseRoute = StringTable.GetString2(31499);
            // The route is appended to BaseUrl with nothing between them, so any slash must come
            // from one of the two strings.
            var client = new RestClient(string.Concat(ApiClient.BaseUrl, baseRoute));
            var request = new RestRequest(Method.POST);



            // The id, course and closing text are joined with no separator between them, so the
            // fixed pieces from StringTable alone mark where each field starts and ends.
            string paramer = string.Concat(StringTable.GetString2(30546), UserId, StringTable.GetString2(31554), CourseId, StringTable.GetString2(30195));
            string encryptedPayload = Crypto.Encrypt_API_Data(paramer);
            // The IV text is UTF-8 encoded and Base64 encoded, then placed after the ciphertext
            // behind a StringTable separator, so both travel in the one body value.
            encryptedPayload = encryptedPayload + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
            request.AddParameter(StringTable.GetString2(30200), encryptedPayload, ParameterType.RequestBody);
            // UserId goes out both inside the encrypted payload and as a plain header, while the
            // Jwt appears only in a header.
            request.AddHeader(StringTable.GetString2(1361), Jwt);
            request.AddHeader(StringTable.GetString2(27946), UserId);
            // A double is read from EmbeddedData with argument 15424 and formatted with a
            // StringTable format string; GetStudentLayer1_SubjectList passes the same argument,
            // and GetWholeCourse passes 15504.
            request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15424).ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));

            // Execute is synchronous and the method contains no await, so the caller is blocked
            // until the reply arrives and the returned Task is already complete.
            IRestResponse response = client.Execute(request);


            var content = response.Content;


            try
            {
                var course = new BasicDataAPIResponce();

                try
                {
                    // Only the text before the first '|' is decrypted; with no '|' the whole
                    // content is used. Null content throws here and is handled by the catch below.
                    content = content.Split('|').First<string>();
                    content = Crypto.Decrypt_API_Data(content);
                    // If this yields null, reading status throws and course is then null, so the
                    // catch's assignments throw as well and the outer catch produces the result.
                    course = JsonConvert.DeserializeObject<BasicDataAPIResponce>(content);
                    // Example: a decrypted status equal to entry 3018 becomes code 14950, and any
                    // other status becomes 26940, the same code the outer catch uses.
                    if (course.status == StringTable.GetString2(3018))
                    {
                        course.status = StringTable.GetString2(14950);
                    }
                    else
                    {
                        course.status = StringTable.GetString2(26940);
                    }
                    return course;
                }
                catch
                {
                    // At this point content holds whatever the try reached: the raw first piece if
                    // decryption failed, or the decrypted text if only the typed parse failed. If
                    // this parse throws or returns null, the outer catch supplies the result.
                    ServerNegetiveResponseType1 errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(content);
                    course.status = errorResponse.status;
                    course.message = errorResponse.message;
                    errorResponse = null;
                }




                // A server error that still carries status 3018 is reported with the success code
                // 14950.
                if (course.status == StringTable.GetString2(3018))
                {
                    course.status = StringTable.GetString2(14950);
                }
                else
                {
                    // Error replies with any other status get 30221, which keeps them distinct
                    // both from a decrypted reply with another status and from the outer catch,
                    // both of which use 26940.
                    course.status = StringTable.GetString2(30221);
                }

                return course;
            }
            catch (Exception)
            {
                // The status and message here are fixed StringTable entries, so the server's own
                // error text is lost.
                return new BasicDataAPIResponce() { status = StringTable.GetString2(26940), message = StringTable.GetString2(31458) };
            }
        }









        //Request For Whole Course : Subject , Material , Content
        // Callers send their error and help-desk reports through it: user id, jwt, lecture id,
        // the message and a title.

        public static async Task<WholeCoursePositiveResponseFromServer> GetWholeCourse(string UserId, string Jwt, string LectureId, string Message, string Title)
        {
            // Same route entry as GetStudentLayer1_SubjectList; only the payload fields differ
            // between the two requests.
            var endpoint = StringTable.GetString2(31571);
            var client = new RestClient(string.Concat(ApiClient.BaseUrl, endpoint));
            var request = new RestRequest(Method.POST);


            // Five fields are joined, each after its own StringTable label: user id, lecture id,
            // title, message and Jwt, followed by the closing text. The Jwt travels both inside
            // the payload and as a header.
            string paramer = string.Concat(StringTable.GetString2(31668), UserId, StringTable.GetString2(31363), LectureId, StringTable.GetString2(31693), Title, StringTable.GetString2(31750), Message, StringTable.GetString2(31779), Jwt, StringTable.GetString2(30195));
            string payload = Crypto.Encrypt_API_Data(paramer);
            payload = payload + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
            request.AddParameter(StringTable.GetString2(30200), payload, ParameterType.RequestBody);
            request.AddHeader(StringTable.GetString2(1361), Jwt);
            request.AddHeader(StringTable.GetString2(27946), UserId);
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            // This request passes 15504 to EmbeddedData.ReadDouble, where the other two requests
            // pass 15424.
            request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15504).ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
            IRestResponse response = client.Execute(request);


            var content = response.Content;


            try
            {

                var result = new WholeCoursePositiveResponseFromServer();

                try
                {
                    // The parse and fallback steps match GetBasicDataFromServer, including the
                    // null-result case ending in the outer catch.
                    content = content.Split('|').First<string>();
                    content = Crypto.Decrypt_API_Data(content);
                    result = JsonConvert.DeserializeObject<WholeCoursePositiveResponseFromServer>(content);
                    // A decrypted status of 3018 becomes 14950, and anything else becomes 26940.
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
                    ServerNegetiveResponseType1 errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(content);
                    result.status = errorResponse.status;
                    result.message = errorResponse.message;
                    errorResponse = null;
                }


                if (result.status == StringTable.GetString2(3018))
                {
                    result.status = StringTable.GetString2(14950);
                }
                else
                {
                    // Error replies map as in GetBasicDataFromServer: 3018 gives 14950, and any
                    // other status gives 30221.
                    result.status = StringTable.GetString2(30221);
                }

                return result;
            }
            catch (Exception)
            {
                // Both a failed error parse and a failure while mapping a null result end here
                // with the fixed 26940 status and message.
                return new WholeCoursePositiveResponseFromServer() { status = StringTable.GetString2(26940), message = StringTable.GetString2(31458) };
            }
        }





        /// <summary>
        /// The report that a video or its chat ended, sent the same way as GetWholeCourse.
        /// </summary>
        public static Task<WholeCoursePositiveResponseFromServer> VideoStatus(string UserId, string Jwt, string LectureId, string Message, string Title)
        {
            // Returns GetWholeCourse's task unchanged, so the status codes and fallbacks are
            // exactly those of GetWholeCourse.
            return GetWholeCourse(UserId, Jwt, LectureId, Message, Title);
        }

        //Request For SubjectList Layer 1 i.e. Form ALL POssible Materails of a Perticular Student

        public static async Task<SubjectlistLayer1Response> GetStudentLayer1_SubjectList(string AuthToken, string SessionToken, string ApiKey, string Grade, string ClassId, string Branch)
        {
            var endpoint = StringTable.GetString2(31571);
            var client = new RestClient(string.Concat(ApiClient.BaseUrl, endpoint));
            var request = new RestRequest(Method.POST);

            // Like GetSubjectList, each value follows its label and the closing text comes last;
            // ApiKey travels in the header below.
            string paramer = string.Concat(StringTable.GetString2(31814), AuthToken, StringTable.GetString2(32004), Grade, StringTable.GetString2(31392), SessionToken, StringTable.GetString2(31959), ClassId, StringTable.GetString2(31986), Branch, StringTable.GetString2(30195));
            string payload = Crypto.Encrypt_API_Data(paramer);
            payload = payload + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
            request.AddParameter(StringTable.GetString2(30200), payload, ParameterType.RequestBody);
            // ApiKey fills the header slot that the other requests use for the Jwt, and AuthToken
            // fills the user-id slot; AuthToken is also sent inside the payload.
            request.AddHeader(StringTable.GetString2(1361), ApiKey);
            request.AddHeader(StringTable.GetString2(27946), AuthToken);
            request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
            // Uses the same EmbeddedData argument, 15424, as GetBasicDataFromServer.
            request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15424).ToString(StringTable.GetString2(15940)));
            request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));

            IRestResponse response = client.Execute(request);


            var content = response.Content;


            try
            {
                var result = new SubjectlistLayer1Response();

                try
                {
                    // As in the requests above, only the text before the first '|' is decrypted,
                    // and a null reply or parse result drops into the catches below.
                    content = content.Split('|').First<string>();
                    content = Crypto.Decrypt_API_Data(content);
                    result = JsonConvert.DeserializeObject<SubjectlistLayer1Response>(content);
                    // Example: a decrypted status equal to entry 3018 becomes 14950, and any other
                    // status becomes 26940.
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
                    // If this also throws or returns null, the outer catch below supplies the
                    // fixed failure object.
                    ServerNegetiveResponseType1 errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(content);
                    result.status = errorResponse.status;
                    result.message = errorResponse.message;
                    errorResponse = null;
                }



                // An error reply's status is mapped as in the requests above.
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
            catch (Exception)
            {
                // Same fixed failure object as the other requests, with status 26940 and message
                // 31458.
                return new SubjectlistLayer1Response() { status = StringTable.GetString2(26940), message = StringTable.GetString2(31458) };
            }
        }


    }
}
