using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoIdentity.Model;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Transfer;
using Firebase.Auth;
using MaterialDesignThemes.Wpf;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using MelleTia.Modals;
using NHttp;
using RestSharp;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Each public method here only packs its arguments into a state machine and starts it. The
        /// request itself runs inside the machine type, and the returned task completes when that
        /// machine sets its result or exception.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<SubjectlistLayer2Response> GetSubjectListLayer2(string authToken, string apiKey, string userId, string section, string sessionId, string classId, string year)
        {
            // The machine is created fresh on every call, so concurrent calls never share argument
            // fields or state.
            ApiClient.SubjectListLayer2Machine machine = new ApiClient.SubjectListLayer2Machine();
            // The builder must exist before Start, since the machine reports its result and
            // exceptions through it. A default builder would not be tied to the task returned
            // below.
            machine.Builder = AsyncTaskMethodBuilder<SubjectlistLayer2Response>.Create();
            machine.AuthToken = authToken;
            machine.ApiKey = apiKey;
            machine.UserId = userId;
            machine.Section = section;
            machine.SessionId = sessionId;
            machine.ClassId = classId;
            machine.Year = year;
            // The starting state is read from EmbeddedData rather than written as a literal. Each
            // method reads its own offset, which steps by 4 bytes (one Int32) from 7548 upward.
            // Changing an offset or the embedded data changes where every machine begins.
            machine.State = EmbeddedData.ReadInt32(7548);
            // Start runs the machine synchronously on the calling thread until its first
            // incomplete await. So every field, including State, must be assigned before this
            // line, or the first step sees unset values.
            machine.Builder.Start<ApiClient.SubjectListLayer2Machine>(ref machine);
            // The Task comes from the builder that was passed to Start by ref. Faults inside the
            // machine surface when this task is awaited, not as exceptions thrown from this
            // method.
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<UserRegistrationResponse> RegisterUser(string authToken, string clientKey, string fieldValue1, string fieldValue2, string fieldValue3, string fieldValue4, string fieldValue5, string fieldValue6, string fieldValue7, string fieldValue8, string fieldValue9)
        {
            // The nine field values are stored in order. Callers must pass them in the same
            // positional order the machine expects, because every parameter is a string and the
            // compiler cannot catch a swap.
            ApiClient.RegisterUserMachine machine = new ApiClient.RegisterUserMachine();
            machine.Builder = AsyncTaskMethodBuilder<UserRegistrationResponse>.Create();
            machine.AuthToken = authToken;
            machine.ClientKey = clientKey;
            machine.FieldValue1 = fieldValue1;
            machine.FieldValue2 = fieldValue2;
            machine.FieldValue3 = fieldValue3;
            machine.FieldValue4 = fieldValue4;
            machine.FieldValue5 = fieldValue5;
            machine.FieldValue6 = fieldValue6;
            machine.FieldValue7 = fieldValue7;
            machine.FieldValue8 = fieldValue8;
            machine.FieldValue9 = fieldValue9;
            // The offset is 4 past the previous method's, matching one Int32 per machine.
            machine.State = EmbeddedData.ReadInt32(7552);
            machine.Builder.Start<ApiClient.RegisterUserMachine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<kGetLiveLat_LongResponseWithAUth> GetLiveLatLongWithAuth(string authToken, string clientKey, string fieldValue10, string fieldValue11, string fieldValue12, string fieldValue13, string fieldValue14)
        {
            ApiClient.GetLiveLatStateMachine machine = new ApiClient.GetLiveLatStateMachine();
            machine.Builder = AsyncTaskMethodBuilder<kGetLiveLat_LongResponseWithAUth>.Create();
            machine.AuthToken = authToken;
            machine.ClientKey = clientKey;
            machine.FieldValue10 = fieldValue10;
            machine.FieldValue11 = fieldValue11;
            machine.FieldValue12 = fieldValue12;
            machine.FieldValue13 = fieldValue13;
            machine.FieldValue14 = fieldValue14;
            machine.State = EmbeddedData.ReadInt32(7556);
            machine.Builder.Start<ApiClient.GetLiveLatStateMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// This converts any object to a string-keyed dictionary through a JSON round trip, so only
        /// members that Newtonsoft.Json serializes become keys. With a null source the JSON is
        /// "null" and the result is null, not an empty dictionary.
        /// </summary>
        public static Dictionary<string, TValue> ConvertToDictionary<TValue>(object source)
        {
            // Serializing first means property names follow any JsonProperty attributes on the
            // source type, not the C# member names.
            string json = JsonConvert.SerializeObject(source);
            // Every value must be convertible to TValue. A nested object or array under a scalar
            // TValue makes this call throw.
            Dictionary<string, TValue> dictionary = JsonConvert.DeserializeObject<Dictionary<string, TValue>>(json);
            return dictionary;
        }

        /// <summary>
        /// Latitude and longitude are the only numeric inputs and are kept as doubles. The location
        /// update object is stored as passed, so the caller should not change it before the
        /// returned task finishes.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<kUpdateLiveLat_LongResponse> UpdateLiveLatLong(string authToken, string clientKey, string fieldValue10, double latitude, double longitude, string fieldValue15, string fieldValue16, string fieldValue17, string fieldValue18, string fieldValue5, string fieldValue19, LiveClassLocationUpdate locationUpdate, string fieldValue12, string fieldValue13, string fieldValue14, string fieldValue20, string fieldValue21)
        {
            ApiClient.UpdateLiveLatLongMachine machine = new ApiClient.UpdateLiveLatLongMachine();
            machine.Builder = AsyncTaskMethodBuilder<kUpdateLiveLat_LongResponse>.Create();
            machine.AuthToken = authToken;
            machine.ClientKey = clientKey;
            machine.FieldValue10 = fieldValue10;
            machine.Latitude = latitude;
            machine.Longitude = longitude;
            machine.FieldValue15 = fieldValue15;
            machine.FieldValue16 = fieldValue16;
            machine.FieldValue17 = fieldValue17;
            machine.FieldValue18 = fieldValue18;
            machine.FieldValue5 = fieldValue5;
            machine.FieldValue19 = fieldValue19;
            machine.LocationUpdate = locationUpdate;
            machine.FieldValue12 = fieldValue12;
            machine.FieldValue13 = fieldValue13;
            machine.FieldValue14 = fieldValue14;
            machine.FieldValue20 = fieldValue20;
            machine.FieldValue21 = fieldValue21;
            // The state offset follows the same 4-byte step as the other machines.
            machine.State = EmbeddedData.ReadInt32(7560);
            machine.Builder.Start<ApiClient.UpdateLiveLatLongMachine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<JwPlayer_response> GetJwPlayerResponse(string token, string videoId)
        {
            // Only the token and video id are carried, so this call depends on no user, session or
            // api key.
            ApiClient.JwPlayerMachine machine = new ApiClient.JwPlayerMachine();
            machine.Builder = AsyncTaskMethodBuilder<JwPlayer_response>.Create();
            machine.Token = token;
            machine.VideoId = videoId;
            machine.State = EmbeddedData.ReadInt32(7564);
            machine.Builder.Start<ApiClient.JwPlayerMachine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<SubjectlistLayer3Response> GetSubjectListLayer3(string authToken, string apiKey, string dataPart1, string dataPart2, string dataPart3, string dataPart4, string dataPart5, string dataPart6)
        {
            // The six data parts are positional strings. Their order must match what the machine
            // sends.
            ApiClient.SubjectListLayer3Machine machine = new ApiClient.SubjectListLayer3Machine();
            machine.Builder = AsyncTaskMethodBuilder<SubjectlistLayer3Response>.Create();
            machine.AuthToken = authToken;
            machine.ApiKey = apiKey;
            machine.DataPart1 = dataPart1;
            machine.DataPart2 = dataPart2;
            machine.DataPart3 = dataPart3;
            machine.DataPart4 = dataPart4;
            machine.DataPart5 = dataPart5;
            machine.DataPart6 = dataPart6;
            machine.State = EmbeddedData.ReadInt32(7568);
            machine.Builder.Start<ApiClient.SubjectListLayer3Machine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<UserDataWithToken> GetUserDataWithToken(string apiKey)
        {
            // The api key is the only input here. Any token this result carries has to come from
            // the response, not from the caller.
            ApiClient.UserDataWithTokenMachine machine = new ApiClient.UserDataWithTokenMachine();
            machine.Builder = AsyncTaskMethodBuilder<UserDataWithToken>.Create();
            machine.ApiKey = apiKey;
            machine.State = EmbeddedData.ReadInt32(7572);
            machine.Builder.Start<ApiClient.UserDataWithTokenMachine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<Registration_Status_Getting_Positive_Responce> GetRegistrationStatus(string accessToken, string apiKey)
        {
            // The access token is stored before the api key, in the same order as the parameters.
            ApiClient.RegistrationStatusMachine machine = new ApiClient.RegistrationStatusMachine();
            machine.Builder = AsyncTaskMethodBuilder<Registration_Status_Getting_Positive_Responce>.Create();
            machine.AccessToken = accessToken;
            machine.ApiKey = apiKey;
            machine.State = EmbeddedData.ReadInt32(7576);
            machine.Builder.Start<ApiClient.RegistrationStatusMachine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<WholeCoursePositiveResponseFromServer> GetWholeCoursePositive(string accessToken, string sessionId)
        {
            ApiClient.WholeCoursePositiveMachine machine = new ApiClient.WholeCoursePositiveMachine();
            machine.Builder = AsyncTaskMethodBuilder<WholeCoursePositiveResponseFromServer>.Create();
            machine.AccessToken = accessToken;
            machine.SessionId = sessionId;
            machine.State = EmbeddedData.ReadInt32(7580);
            machine.Builder.Start<ApiClient.WholeCoursePositiveMachine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<ServerPositiveResponce> GetServerPositiveResponse(string accessToken, string sessionId, string firstArgument, string secondArgument, string thirdArgument, string fourthArgument)
        {
            // The four arguments are stored in parameter order. The machine's type is the only
            // hint at their purpose.
            ApiClient.AdmitCardStateMachine machine = new ApiClient.AdmitCardStateMachine();
            machine.Builder = AsyncTaskMethodBuilder<ServerPositiveResponce>.Create();
            machine.AccessToken = accessToken;
            machine.SessionId = sessionId;
            machine.FirstArgument = firstArgument;
            machine.SecondArgument = secondArgument;
            machine.ThirdArgument = thirdArgument;
            machine.FourthArgument = fourthArgument;
            machine.State = EmbeddedData.ReadInt32(7584);
            machine.Builder.Start<ApiClient.AdmitCardStateMachine>(ref machine);
            return machine.Builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<GetPDFLayerOne> GetPdfLayerOne(string userId, string authToken, string courseId, string layerOneParamA, string layerOneParamB)
        {
            ApiClient.PdfLayerOneMachine machine = new ApiClient.PdfLayerOneMachine();
            // This machine and the one for layer three use lowercase field names (builder, state),
            // unlike the others. Renaming them must be done in the machine type as well.
            machine.builder = AsyncTaskMethodBuilder<GetPDFLayerOne>.Create();
            machine.userId = userId;
            machine.authToken = authToken;
            machine.courseId = courseId;
            machine.layerOneParamA = layerOneParamA;
            machine.layerOneParamB = layerOneParamB;
            // The offset continues the 4-byte sequence. Inserting a new method between existing
            // ones would require shifting the data, not renumbering these calls.
            machine.state = EmbeddedData.ReadInt32(7588);
            machine.builder.Start<ApiClient.PdfLayerOneMachine>(ref machine);
            return machine.builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<GetPDFLayerthree> GetPdfLayerThree(string userId, string authToken, string courseId, string layerThreeParamA, string layerThreeParamB)
        {
            ApiClient.PdfLayerThreeMachine machine = new ApiClient.PdfLayerThreeMachine();
            // The layer three machine mirrors layer one, with different parameter names but the
            // same field order.
            machine.builder = AsyncTaskMethodBuilder<GetPDFLayerthree>.Create();
            machine.userId = userId;
            machine.authToken = authToken;
            machine.courseId = courseId;
            machine.layerThreeParamA = layerThreeParamA;
            machine.layerThreeParamB = layerThreeParamB;
            machine.state = EmbeddedData.ReadInt32(7592);
            machine.builder.Start<ApiClient.PdfLayerThreeMachine>(ref machine);
            return machine.builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<VersionInfoPositiveResponseFromServer> GetVersionInfo(string authToken, string userId)
        {
            ApiClient.VersionInfoStateMachine machine = new ApiClient.VersionInfoStateMachine();
            machine.Builder = AsyncTaskMethodBuilder<VersionInfoPositiveResponseFromServer>.Create();
            // The tokens are assigned before State and Start, as in every other method, so the
            // first synchronous step can read them.
            machine.authToken = authToken;
            machine.userId = userId;
            machine.State = EmbeddedData.ReadInt32(7596);
            machine.Builder.Start<ApiClient.VersionInfoStateMachine>(ref machine);
            return machine.Builder.Task;
        }
    }
}
