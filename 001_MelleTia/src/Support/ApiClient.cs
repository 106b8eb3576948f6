/*
 * Wraps calls to the learning server behind static methods that return tasks. Except for
 * Login_User and ConvertToDictionary, each public method creates a state machine object, copies
 * its arguments into the machine's fields, sets an initial State, starts it with
 * AsyncTaskMethodBuilder.Start and returns the builder's task. For the machines defined here,
 * MoveNext hands the stored fields to a request method of this class through RunMachine.
 * RunMachine waits for that request and completes the builder with its result or exception.
 * Because Start runs MoveNext on the calling thread, those requests finish before the public
 * method returns its task. Login_User instead calls Api_Manager directly and reshapes its reply
 * for the login window.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Transfer;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using MelleTia.Modals;
using RestSharp;
using System;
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
        /// The learning server's address, ending with "/". It is the one setting that Api_Manager
        /// reads too, so both clients always talk to the same server.
        /// </summary>
        internal static string BaseUrl => MelleTia.Api_Manager.Base_Endpoint;

        /// <summary>
        /// Signs in through Api_Manager.User_Login (mobile, password, OTP, PC id and version) and
        /// hands its reply on in the form the login window reads: status "success" or "failed",
        /// the message, and data carrying jwt and user_data. The last argument is not sent.
        /// </summary>
        public static async Task<LoginPositiveResponseFromUser> Login_User(string mobile, string password, string pcId, double applicationVersion, string otp, string reserved)
        {
            // A fresh result object is created up front so that both the success path and the
            // catch block fill the same instance; the method never returns null.
            LoginPositiveResponseFromUser result = new LoginPositiveResponseFromUser();
            try
            {
                // Api_Manager.User_Login is called synchronously and nothing in this method is
                // awaited, so the whole sign-in runs on the caller's thread and the returned task
                // is already complete. The argument order differs from this method's own: otp
                // comes before pcId here.
                MelleTia.Models.Global_Responce reply = MelleTia.Api_Manager.User_Login(mobile, password, otp, pcId, applicationVersion);
                result.status = reply.status ? "success" : "failed";
                // A null message is replaced by an empty string, so readers of result.message need
                // no null check on this path.
                result.message = reply.message ?? string.Empty;
                // The reply's data is serialized to a JSON token and read back as
                // SolmeNexUserDetails, so only members whose JSON names match are filled and the
                // rest keep their defaults. When data is null, result.data is left unset.
                if (reply.data != null)
                    result.data = Newtonsoft.Json.Linq.JToken.FromObject(reply.data).ToObject<SolmeNexUserDetails>();
            }
            catch (Exception exception)
            {
                // Any exception lands here and turns the result back to "failed". That includes an
                // exception from the JSON conversion after status was already set to "success", so
                // a half-converted reply is never reported as a success.
                result.status = "failed";
                // The exception's own message is shown to the caller in place of a server message;
                // the exception itself is not rethrown.
                result.message = exception.Message;
            }
            return result;
        }

        /// <summary>
        /// Start calls the machine's MoveNext once on this thread before the task is returned, so
        /// the caller receives the builder's task in whatever state that first step leaves it.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<UserRegistrationResponse> RegisterUser(string authToken, string clientKey, string fieldValue1, string fieldValue2, string fieldValue3, string fieldValue4, string fieldValue5, string fieldValue6, string fieldValue7, string fieldValue8, string fieldValue9)
        {
            // A new machine is created for every call, so concurrent registrations never share
            // fields.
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
            // The starting State is read from EmbeddedData, and each entry point passes its own
            // offset.
            machine.State = EmbeddedData.ReadInt32(7552);
            machine.Builder.Start<ApiClient.RegisterUserMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Stores the course, stream, subject, topic and video ids with the auth token and client
        /// key on GetLiveLatStateMachine and returns its task; as with the other entry points, the
        /// first MoveNext runs inside Start.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<kGetLiveLat_LongResponseWithAUth> GetLiveLatLongWithAuth(string authToken, string clientKey, string courseId, string streamId, string subjectId, string topicId, string videoId)
        {
            ApiClient.GetLiveLatStateMachine machine = new ApiClient.GetLiveLatStateMachine();
            machine.Builder = AsyncTaskMethodBuilder<kGetLiveLat_LongResponseWithAUth>.Create();
            machine.AuthToken = authToken;
            machine.ClientKey = clientKey;
            machine.CourseId = courseId;
            machine.StreamId = streamId;
            machine.SubjectId = subjectId;
            machine.TopicId = topicId;
            machine.VideoId = videoId;
            machine.State = EmbeddedData.ReadInt32(7556);
            machine.Builder.Start<ApiClient.GetLiveLatStateMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Turns any object into a string-keyed dictionary by round-tripping it through JSON. For
        /// example, an anonymous object with a = 1 and b = 2 and TValue int gives {"a": 1, "b": 2}.
        /// A null source serializes to "null" and comes back as a null dictionary. A source that
        /// serializes to a JSON array or a bare value cannot be read as a dictionary, and Json.NET
        /// throws.
        /// </summary>
        public static Dictionary<string, TValue> ConvertToDictionary<TValue>(object source)
        {
            // Serializing first means the keys are the JSON property names, so Json.NET attributes
            // on the source's members decide the keys and ignored members are left out.
            string json = JsonConvert.SerializeObject(source);
            // Every value must convert to TValue; with TValue object, nested values come back as
            // JSON tokens.
            return JsonConvert.DeserializeObject<Dictionary<string, TValue>>(json);
        }

        /// <summary>
        /// Copies seventeen arguments onto UpdateLiveLatLongMachine, whose MoveNext sends them to
        /// LiveLatLongApi in the same order. Latitude and longitude stay doubles all the way
        /// through; only locationUpdate changes form before the call.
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
            // The enum is kept as given here and reduced to a boolean only inside the machine's
            // MoveNext.
            machine.LocationUpdate = locationUpdate;
            machine.FieldValue12 = fieldValue12;
            machine.FieldValue13 = fieldValue13;
            machine.FieldValue14 = fieldValue14;
            machine.FieldValue20 = fieldValue20;
            machine.FieldValue21 = fieldValue21;
            machine.State = EmbeddedData.ReadInt32(7560);
            machine.Builder.Start<ApiClient.UpdateLiveLatLongMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Runs Update_Users_JwPlayer_Timestamp for the token and video id through JwPlayerMachine.
        /// Since that machine's MoveNext waits for the request, the task returned here is already
        /// finished.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<JwPlayer_response> GetJwPlayerResponse(string token, string videoId)
        {
            ApiClient.JwPlayerMachine machine = new ApiClient.JwPlayerMachine();
            machine.Builder = AsyncTaskMethodBuilder<JwPlayer_response>.Create();
            machine.Token = token;
            machine.VideoId = videoId;
            machine.State = EmbeddedData.ReadInt32(7564);
            machine.Builder.Start<ApiClient.JwPlayerMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Passes the auth token, API key and six data parts to SubjectListLayer3Machine and
        /// returns its task; the data parts keep the order in which they were received.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<SubjectlistLayer3Response> GetSubjectListLayer3(string authToken, string apiKey, string dataPart1, string dataPart2, string dataPart3, string dataPart4, string dataPart5, string dataPart6)
        {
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
        public static Task<UserDataWithToken> GetUserDataWithToken(string jwt)
        {
            // The jwt is the only input here. Any token this result carries has to come from
            // the response, not from the caller.
            ApiClient.UserDataWithTokenMachine machine = new ApiClient.UserDataWithTokenMachine();
            machine.Builder = AsyncTaskMethodBuilder<UserDataWithToken>.Create();
            machine.Jwt = jwt;
            machine.State = EmbeddedData.ReadInt32(7572);
            machine.Builder.Start<ApiClient.UserDataWithTokenMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// The user id comes first and the jwt second, matching the order in which
        /// WholeCoursePositiveMachine hands its fields to RequestWholeCourse.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<WholeCoursePositiveResponseFromServer> GetWholeCoursePositive(string userId, string jwt)
        {
            ApiClient.WholeCoursePositiveMachine machine = new ApiClient.WholeCoursePositiveMachine();
            machine.Builder = AsyncTaskMethodBuilder<WholeCoursePositiveResponseFromServer>.Create();
            machine.UserId = userId;
            machine.Jwt = jwt;
            machine.State = EmbeddedData.ReadInt32(7580);
            machine.Builder.Start<ApiClient.WholeCoursePositiveMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Sends the admit card request through AdmitCardStateMachine, which calls AdmitCard with
        /// all six fields and completes the returned task before it is handed back.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<ServerPositiveResponce> RequestAdmitCard(string accessToken, string sessionId, string courseId, string image, string rollNo, string message)
        {
            // The four arguments are stored in parameter order; AdmitCard reads them as course,
            // image, roll number and message.
            ApiClient.AdmitCardStateMachine machine = new ApiClient.AdmitCardStateMachine();
            machine.Builder = AsyncTaskMethodBuilder<ServerPositiveResponce>.Create();
            machine.AccessToken = accessToken;
            machine.SessionId = sessionId;
            machine.CourseId = courseId;
            machine.Image = image;
            machine.RollNo = rollNo;
            machine.Message = message;
            machine.State = EmbeddedData.ReadInt32(7584);
            machine.Builder.Start<ApiClient.AdmitCardStateMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// The fields of PdfLayerThreeMachine are lower-case, unlike most other machines, but they
        /// carry the same arguments in the same order into GetPDFLayerThree.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<GetPDFLayerthree> GetPdfLayerThree(string userId, string authToken, string courseId, string layerThreeParamA, string layerThreeParamB)
        {
            ApiClient.PdfLayerThreeMachine machine = new ApiClient.PdfLayerThreeMachine();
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

        /// <summary>
        /// Asks whether the chat may start or end for this course and subject; the last argument
        /// says which. The request runs in CourseDetailsFetcher.
        /// </summary>
        [DebuggerStepThrough]
        public static Task<BasicData_Course> GetStartTimePermission(string userName, string token, string courseCode, string subjectId, string chatNode, string permission)
        {
            ApiClient.CourseDetailsFetcher machine = new ApiClient.CourseDetailsFetcher();
            machine.builder = AsyncTaskMethodBuilder<BasicData_Course>.Create();
            machine.userName = userName;
            machine.token = token;
            machine.courseCode = courseCode;
            machine.subjectId = subjectId;
            machine.chatNode = chatNode;
            machine.permission = permission;
            // The starting state here is the literal -1, not a value read from EmbeddedData as in
            // the other entry points.
            machine.state = -1;
            machine.builder.Start<ApiClient.CourseDetailsFetcher>(ref machine);
            return machine.builder.Task;
        }

        [DebuggerStepThrough]
        public static Task<VersionInfoPositiveResponseFromServer> GetVersionInfo(string authToken, string userId)
        {
            ApiClient.VersionInfoStateMachine machine = new ApiClient.VersionInfoStateMachine();
            machine.Builder = AsyncTaskMethodBuilder<VersionInfoPositiveResponseFromServer>.Create();
            machine.authToken = authToken;
            machine.userId = userId;
            machine.State = EmbeddedData.ReadInt32(7596);
            machine.Builder.Start<ApiClient.VersionInfoStateMachine>(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Runs one request to completion for a machine's MoveNext and completes its builder once,
        /// with the reply or with the exception, as the hand-written machines do.
        /// </summary>
        private static void RunMachine<T>(ref AsyncTaskMethodBuilder<T> builder, Func<Task<T>> request)
        {
            // The result is declared outside the try so that SetResult is called after the catch;
            // an exception thrown by SetResult itself is then not caught and turned into
            // SetException.
            T result;
            try
            {
                // GetAwaiter().GetResult() blocks until the request's task finishes and rethrows
                // its original exception rather than an AggregateException, so the catch below
                // sees the real error type. If request() throws before returning a task, that
                // exception is caught the same way.
                result = request().GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                // SetException faults the builder's task with this exception, and awaiting callers
                // get it rethrown. The return keeps the builder from being completed a second
                // time.
                builder.SetException(exception);
                return;
            }
            // Reached only when the request succeeded; the builder's task completes with the
            // reply, even when that reply is null.
            builder.SetResult(result);
        }

        /// <summary>
        /// Holds the arguments of UpdateLiveLatLong until MoveNext forwards them.
        /// </summary>
        private sealed class UpdateLiveLatLongMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncTaskMethodBuilder<kUpdateLiveLat_LongResponse> Builder;
            public string AuthToken, ClientKey, FieldValue10, FieldValue15, FieldValue16, FieldValue17, FieldValue18, FieldValue5, FieldValue19, FieldValue12, FieldValue13, FieldValue14, FieldValue20, FieldValue21;
            public double Latitude, Longitude;
            public LiveClassLocationUpdate LocationUpdate;

            /// <summary>
            /// LocationUpdate becomes true only for LiveClassLocationUpdate.In; any other value,
            /// including one not named in the enum, is sent as false. Every other field passes
            /// through in the order the entry point received it.
            /// </summary>
            void IAsyncStateMachine.MoveNext() => RunMachine(ref Builder, () => LiveLatLongApi(AuthToken, ClientKey, FieldValue10, Latitude, Longitude, FieldValue15, FieldValue16, FieldValue17, FieldValue18, FieldValue5, FieldValue19, LocationUpdate == LiveClassLocationUpdate.In, FieldValue12, FieldValue13, FieldValue14, FieldValue20, FieldValue21));

            /// <summary>
            /// Left empty because the machine is a class: the builder already refers to this
            /// instance, so there is nothing to store.
            /// </summary>
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        /// <summary>
        /// Carries the token and video id for the JW Player timestamp update from
        /// GetJwPlayerResponse to MoveNext.
        /// </summary>
        private sealed class JwPlayerMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncTaskMethodBuilder<JwPlayer_response> Builder;
            public string Token, VideoId;

            void IAsyncStateMachine.MoveNext() => RunMachine(ref Builder, () => Update_Users_JwPlayer_Timestamp(Token, VideoId));

            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        private sealed class WholeCoursePositiveMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncTaskMethodBuilder<WholeCoursePositiveResponseFromServer> Builder;
            public string UserId, Jwt;

            void IAsyncStateMachine.MoveNext() => RunMachine(ref Builder, () => RequestWholeCourse(UserId, Jwt));

            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        private sealed class AdmitCardStateMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncTaskMethodBuilder<ServerPositiveResponce> Builder;
            public string AccessToken, SessionId, CourseId, Image, RollNo, Message;

            void IAsyncStateMachine.MoveNext() => RunMachine(ref Builder, () => AdmitCard(AccessToken, SessionId, CourseId, Image, RollNo, Message));

            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        private sealed class PdfLayerThreeMachine : IAsyncStateMachine
        {
            public int state;
            public AsyncTaskMethodBuilder<GetPDFLayerthree> builder;
            public string userId, authToken, courseId, layerThreeParamA, layerThreeParamB;

            /// <summary>
            /// The fields are passed as user id, auth token, course id and the two layer-three
            /// values, the same order in which GetPdfLayerThree received them.
            /// </summary>
            void IAsyncStateMachine.MoveNext() => RunMachine(ref builder, () => GetPDFLayerThree(userId, authToken, courseId, layerThreeParamA, layerThreeParamB));

            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        /// <summary>
        /// The version check sends neither the token nor the user id; the server answers the
        /// versions that every client needs.
        /// </summary>
        private sealed class VersionInfoStateMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncTaskMethodBuilder<VersionInfoPositiveResponseFromServer> Builder;
            public string authToken, userId;

            void IAsyncStateMachine.MoveNext() => RunMachine(ref Builder, () => CheckMinimumApplicationVersion());

            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }
    }
}
