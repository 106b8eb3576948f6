/*
 * Posts a rated feedback with answers, and checks whether a user's profile is complete, using the
 * same encrypted-body scheme as the other ApiClient calls. FeedbackWithAnswers sends its fields
 * twice: once as plain request parameters, with one numbered parameter per answer, and once inside
 * the encrypted body built from labelled pieces. CheckProfile sends only the mobile number, in the
 * same two ways. In both methods the reply is cut at a separator, decrypted and deserialized, and
 * read as plain error JSON when that fails. The HTTP method, the answer counters, the parameter
 * type and the split settings are read as numbers from EmbeddedData.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;
using RestSharp;

using MelleTia.Modals;

using Formatting = Newtonsoft.Json.Formatting;

namespace Support
{
internal partial class ApiClient
{
/// <summary>
/// The returned status is mapped as in SendDetailedFeedback. A decrypted reply becomes the 14950 or
/// 26940 value, and an error-JSON reply becomes the 14950 or 30221 value.
/// </summary>
public static async Task<FeedbackPositiveRespnse> FeedbackWithAnswers(
    string UserId
    , string Email
    , string StreamId
    , string SubjectId
    , string Rating
    , string Feedback
    , string FeedbackTime
    , string[] Answers
    , string Jwt
   ){
    try
    {
        string Path = StringTable.GetString2(30452);

        var Client = new RestClient(ApiClient.BaseUrl + Path);
        // The HTTP method is an integer read from EmbeddedData and cast to RestSharp's Method
        // enum.
        var Request = new RestRequest((Method)EmbeddedData.ReadInt32(16928));
        Request.AddParameter(StringTable.GetString2(1346), UserId);
        Request.AddParameter(StringTable.GetString2(34812), Rating);
        Request.AddParameter(StringTable.GetString2(34825), System.DateTime.Now.Year);
        Request.AddParameter(StringTable.GetString2(34834), EmbeddedData.ReadInt32(16932));
        Request.AddParameter(StringTable.GetString2(34853), Feedback);
        Request.AddParameter(StringTable.GetString2(1669), SubjectId);
        Request.AddParameter(StringTable.GetString2(34870), Email);
        Request.AddParameter(StringTable.GetString2(34899), FeedbackTime);
        Request.AddParameter(StringTable.GetString2(34924), StringTable.GetString2(3815));
        Request.AddParameter(StringTable.GetString2(34947), StreamId);
        Request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
        // Answer indices start at one EmbeddedData value and grow by another. With start s and
        // step t, the answer at position i (counting from zero) is named prefix + (s + i·t) +
        // suffix.
        int AnswerIndex = EmbeddedData.ReadInt32(16936);
        // A null Answers array throws here, and an empty one adds no answer parameters.
        foreach (string Details in Answers)
        {
            Request.AddParameter(
              StringTable.GetString2(34966) + AnswerIndex.ToString() + StringTable.GetString2(35001), Details);
            AnswerIndex =
               AnswerIndex + EmbeddedData.ReadInt32(16944);
        }
            ;
        // The same answers are folded again into one string for the encrypted body. That loop has
        // its own start and step read from EmbeddedData, so its numbering can differ from the
        // plain parameters.
        string Comments = "";
        AnswerIndex = EmbeddedData.ReadInt32(16952);
        foreach (string Extra in Answers)
        {
            Comments =
               Comments + StringTable.GetString2(35004) + AnswerIndex.ToString() + StringTable.GetString2(35045) + Extra;
            AnswerIndex =
               AnswerIndex + EmbeddedData.ReadInt32(16984);
        }
        ;

        // The encrypted body carries user, rating, year, subject, email, time, stream and the
        // folded answers. Feedback is sent only as a plain parameter.
        string EncryptedBody = StringTable.GetString2(30546) + UserId + StringTable.GetString2(30571) + Rating + StringTable.GetString2(30596) + DateTime.Now.Year + StringTable.GetString2(30617) + SubjectId + StringTable.GetString2(31187) + Email
            + StringTable.GetString2(31228) + FeedbackTime
            + StringTable.GetString2(30912) + StreamId
            + Comments + StringTable.GetString2(30195);

        EncryptedBody = MelleTia.Crypto.Encrypt_API_Data(EncryptedBody);
        // The Base64 IV is appended after a separator, as in the other encrypted calls.
        EncryptedBody = EncryptedBody + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV));

        // The parameter type is also an integer from EmbeddedData, cast to ParameterType.
        Request.AddParameter(
           StringTable.GetString2(30200), EncryptedBody, (ParameterType)EmbeddedData.ReadInt32(17060)
        );
        Request.AddHeader(
            StringTable.GetString2(1361), Jwt
        );
        // UserId goes in the header that the other feedback calls fill with the access token. Jwt
        // is placed in the header they use for a device or session id.
        Request.AddHeader(StringTable.GetString2(27946), UserId);
        Request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(17064).ToString(StringTable.GetString2(15940)));
        Request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));

        // Blocks until the reply or a transport failure.
        IRestResponse Response = Client.Execute(Request);
        string Content = Response.Content;

        try
        {
            FeedbackPositiveRespnse PositiveResult = new FeedbackPositiveRespnse();

            try
            {
                Content = Content.Split(
                   (char)EmbeddedData.ReadInt32(17072)
                   , (StringSplitOptions)EmbeddedData.ReadInt32(17076)
                ).First();
                Content = MelleTia.Crypto.Decrypt_API_Data(Content);
                PositiveResult = JsonConvert.DeserializeObject<FeedbackPositiveRespnse>(Content);
                // Only the StringTable 3018 status counts as success on the decrypted path. Any
                // other value becomes the 26940 value.
                if (PositiveResult.status == StringTable.GetString2(3018))
                    PositiveResult.status = StringTable.GetString2(14950);
                else
                    PositiveResult.status = StringTable.GetString2(26940);

                return PositiveResult;
            }
            catch
            {
                // The fallback copies status and message from plain error JSON. If that throws,
                // the outer catch returns the fixed failure result.
                ServerNegetiveResponseType1 NegativeResult = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(Content);

                PositiveResult.status = NegativeResult.status;
                PositiveResult.message = NegativeResult.message;
                NegativeResult = null;
            }

            // Error-path mapping: a non-matching status gets the 30221 value here.
            if (PositiveResult.status == StringTable.GetString2(3018))
                PositiveResult.status = StringTable.GetString2(14950);
            else
                PositiveResult.status = StringTable.GetString2(30221);

            return PositiveResult;
        }
        catch (Exception)
        {
            return new FeedbackPositiveRespnse
            {
                status =
               StringTable.GetString2(26940),
                message = StringTable.GetString2(28618)
            };
        }
    }
    catch (Exception)
    {
        throw;
    }
}

/// <summary>
/// Posts the mobile number both as a plain parameter and inside the encrypted body. ApiKey goes in
/// the header slot that the feedback calls give to a device or session id. The status is returned
/// as the server sent it, with no mapping.
/// </summary>
public static async Task<UserData_Profile_Complete_Check_Response>
CheckProfile(string Mobile, string ApiKey){

    try {
        string Path = StringTable.GetString2(30452);

        var Client = new RestClient(ApiClient.BaseUrl + Path);
        // Uses the same EmbeddedData offsets as FeedbackWithAnswers for the method, version and
        // split character, so both calls share those values.
        var Request = new RestRequest((Method)EmbeddedData.ReadInt32(16928));
        Request.AddParameter(StringTable.GetString2(34866), Mobile);

        string EncryptedBody = StringTable.GetString2(30546) +
  Mobile + StringTable.GetString2(30195);

        EncryptedBody = MelleTia.Crypto.Encrypt_API_Data(EncryptedBody);
        EncryptedBody = EncryptedBody + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV));
        Request.AddParameter(
           StringTable.GetString2(30200), EncryptedBody, RestSharp.ParameterType.RequestBody
        );

        Request.AddHeader(
            StringTable.GetString2(1361), ApiKey
        );
        Request.AddHeader(StringTable.GetString2(27946), Mobile);
        Request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(17064).ToString(StringTable.GetString2(15940)));
        Request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));

        IRestResponse Response = Client.Execute(Request);
        // If Content is null, this ToString throws before the inner try, and the exception is
        // rethrown to the caller.
        string Content = Response.Content.ToString();

        try {
            UserData_Profile_Complete_Check_Response ProfileResult = new UserData_Profile_Complete_Check_Response();

            try {
                // With StringSplitOptions.None empty pieces are kept, so a reply that begins with
                // the separator yields an empty first piece to decrypt.
                Content = Content.Split(
                   (char)EmbeddedData.ReadInt32(17072), StringSplitOptions.None
                ).First();
                Content = MelleTia.Crypto.Decrypt_API_Data(Content);
                ProfileResult = JsonConvert.DeserializeObject<UserData_Profile_Complete_Check_Response>(Content);

                return ProfileResult;
            } catch {
                // If this fallback deserialization fails too, the exception is rethrown to the
                // caller rather than turned into a fixed failure result.
                ServerNegetiveResponseType1 NegativeResult = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(Content);

                ProfileResult.status = NegativeResult.status;
                ProfileResult.message = NegativeResult.message;
                NegativeResult = null;
                return ProfileResult;
            }
        } catch (Exception) {
            throw;
        }
    } catch (Exception) {
        throw;
    }
}
}
}
