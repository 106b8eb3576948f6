/*
 * Posts an encrypted user registration to the API and turns the reply into a
 * UserRegistrationResponse, and also holds a state machine for the live class data request.
 * RegisterUserMachine joins constant strings and the profile fields into one payload, encrypts it,
 * appends the Base64 of Crypto.IV, and sends it through RestSharp with auth and client key
 * headers. The reply is cut at a separator, decrypted and parsed. If that fails, it is parsed
 * again as a negative server response, and if both fail a fixed failure result is returned.
 * GetLiveLatStateMachine does no work itself and hands its builder to RunMachine with a
 * GetLiveClassData call.
 */
using Newtonsoft.Json;
using MelleTia;
using MelleTia.Modals;
using RestSharp;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Async state machine for registration: it encrypts the profile fields, posts them and
        /// turns the reply into a success or failure result. It awaits the request, so MoveNext
        /// returns while the request runs and runs again from the reply.
        /// </summary>
        private sealed class RegisterUserMachine : 
        System.Runtime.CompilerServices.IAsyncStateMachine
        {
            /// <summary>
            /// Set to a value read from EmbeddedData on either exit; MoveNext never reads it and
            /// resumes on Sending instead.
            /// </summary>
            public int State;

            public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<UserRegistrationResponse> Builder;

            public string AuthToken;

            public string ClientKey;

            public string FieldValue1;

            public string FieldValue2;

            public string FieldValue3;

            public string FieldValue4;

            public string FieldValue5;

            public string FieldValue6;

            public string FieldValue7;

            public string FieldValue8;

            public string FieldValue9;

            private string EndpointPath;

            private RestClient Client;

            private RestRequest Request;

            /// <summary>
            /// First holds the plain concatenated text, then is overwritten with the encrypted text
            /// plus the IV suffix.
            /// </summary>
            private string EncryptedPayload;

            private IRestResponse Response;

            /// <summary>
            /// Non-null from the moment the request starts until MoveNext finishes, so it doubles
            /// as the resume marker; both exits clear it.
            /// </summary>
            private System.Threading.Tasks.Task<IRestResponse> Sending;

            /// <summary>
            /// Rewritten in steps: raw content, then its first segment, then the decrypted text, so
            /// the fallback parse sees whichever value was stored last.
            /// </summary>
            private string ResponseContent;

            private UserRegistrationResponse Result;

            private ServerNegetiveResponseType1 ErrorResponse;

            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext()
            {
                UserRegistrationResponse registrationResult;
                try
                {
                    // A set Sending means an earlier call already started the request and returned
                    // while waiting, so this call skips building and goes straight to reading the
                    // reply.
                    if (this.Sending != null) goto Sent;
                    this.EndpointPath = StringTable.GetString2(32060);
                    this.Client = new RestClient(ApiClient.BaseUrl + this.EndpointPath);
                    this.Request = new RestRequest((Method)EmbeddedData.ReadInt32(15696));
                    // The array's size and every slot index are read from EmbeddedData. The
                    // payload order therefore follows those indexes, not the order of these
                    // statements, and string.Concat turns any null field into empty text.
                    string[] array = StringArrayFactory.CreateArray(EmbeddedData.ReadInt32(15700));
                    array[EmbeddedData.ReadInt32(15704)] = StringTable.GetString2(30546);
                    array[EmbeddedData.ReadInt32(15708)] = this.ClientKey;
                    array[EmbeddedData.ReadInt32(15712)] = StringTable.GetString2(32115);
                    array[EmbeddedData.ReadInt32(15716)] = this.FieldValue3;
                    array[EmbeddedData.ReadInt32(15720)] = StringTable.GetString2(32148);
                    array[EmbeddedData.ReadInt32(15724)] = this.FieldValue4;
                    array[EmbeddedData.ReadInt32(15728)] = StringTable.GetString2(32179);
                    array[EmbeddedData.ReadInt32(15732)] = this.FieldValue8;
                    array[EmbeddedData.ReadInt32(15736)] = StringTable.GetString2(31332);
                    array[EmbeddedData.ReadInt32(15740)] = this.FieldValue2;
                    array[EmbeddedData.ReadInt32(15744)] = StringTable.GetString2(31123);
                    array[EmbeddedData.ReadInt32(15748)] = this.FieldValue5;
                    array[EmbeddedData.ReadInt32(15752)] = StringTable.GetString2(32202);
                    array[EmbeddedData.ReadInt32(15756)] = this.FieldValue9;
                    array[EmbeddedData.ReadInt32(15760)] = StringTable.GetString2(31154);
                    array[EmbeddedData.ReadInt32(15764)] = this.FieldValue1;
                    array[EmbeddedData.ReadInt32(15768)] = StringTable.GetString2(31363);
                    array[EmbeddedData.ReadInt32(15772)] = this.FieldValue7;
                    array[EmbeddedData.ReadInt32(15776)] = StringTable.GetString2(32231);
                    array[EmbeddedData.ReadInt32(15780)] = this.FieldValue6;
                    array[EmbeddedData.ReadInt32(15784)] = StringTable.GetString2(30195);
                    this.EncryptedPayload = string.Concat(array);
                    // The sent value is the encrypted payload, a separator string, then the Base64
                    // of the UTF-8 bytes of Crypto.IV, so the receiver gets the IV next to the
                    // ciphertext.
                    this.EncryptedPayload = Crypto.Encrypt_API_Data(this.EncryptedPayload) + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
                    this.Request.AddParameter(StringTable.GetString2(30200), this.EncryptedPayload, (ParameterType)EmbeddedData.ReadInt32(15788));
                    this.Request.AddHeader(StringTable.GetString2(1361), this.AuthToken);
                    this.Request.AddHeader(StringTable.GetString2(27946), this.ClientKey);
                    // This header value is a number read from EmbeddedData, formatted with a
                    // format string from the table.
                    this.Request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15792).ToString(StringTable.GetString2(15940)));
                    this.Request.AddHeader(StringTable.GetString2(27925), StringTable.GetString2(1192));
                    this.Request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
                    // The request is awaited: MoveNext returns until the server answers or the
                    // request fails, and then goes on from Sent.
                    this.Sending = this.Client.ExecuteAsync(this.Request);
                    // If the task has already finished, control falls through to Sent in this same
                    // call without returning.
                    if (!this.Sending.IsCompleted)
                    {
                        System.Runtime.CompilerServices.TaskAwaiter<IRestResponse> awaiter = this.Sending.GetAwaiter();
                        RegisterUserMachine machine = this;
                        // The builder calls MoveNext again when the task ends; because Sending
                        // stays set, that call jumps to Sent.
                        this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
                        return;
                    }
                Sent:
                    this.Response = this.Sending.GetAwaiter().GetResult();
                    this.ResponseContent = this.Response.Content;
                    try
                    {
                        this.Result = new UserRegistrationResponse();
                        try
                        {
                            // Only the text before the first separator character is kept; First
                            // throws if the split yields no parts, and that lands in the inner
                            // catch.
                            this.ResponseContent = this.ResponseContent.Split((char)EmbeddedData.ReadInt32(15800), (StringSplitOptions)EmbeddedData.ReadInt32(15804)).First<string>();
                            this.ResponseContent = Crypto.Decrypt_API_Data(this.ResponseContent);
                            this.Result = JsonConvert.DeserializeObject<UserRegistrationResponse>(this.ResponseContent);
                            // The server status is mapped onto one of two fixed status strings, so
                            // callers never see the raw server value.
                            if (this.Result.status == StringTable.GetString2(3018))
                            {
                                this.Result.status = StringTable.GetString2(14950);
                            }
                            else
                            {
                                this.Result.status = StringTable.GetString2(26940);
                            }
                            registrationResult = this.Result;
                        }
                        catch (Exception)
                        {
                            // Reached when splitting, decrypting, parsing or the status check
                            // throws. It parses ResponseContent as stored at that point, which is
                            // still encrypted if decryption was the step that failed.
                            this.ErrorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(this.ResponseContent);
                            this.Result.status = this.ErrorResponse.status;
                            this.Result.message = this.ErrorResponse.message;
                            this.ErrorResponse = null;
                            if (this.Result.status == StringTable.GetString2(3018))
                            {
                                this.Result.status = StringTable.GetString2(14950);
                            }
                            else
                            {
                                // The fallback uses a different failure string from the main
                                // path's.
                                this.Result.status = StringTable.GetString2(30221);
                            }
                            registrationResult = this.Result;
                        }
                    }
                    catch (Exception)
                    {
                        // Reached only when the fallback parse or copy also throws, so a bad reply
                        // gives a failure result rather than an exception.
                        registrationResult = new UserRegistrationResponse
                        {
                            status = StringTable.GetString2(26940),
                            message = StringTable.GetString2(31458)
                        };
                    }
                }
                catch (Exception exception)
                {
                    // Building the request or reading the reply failed: references are dropped and
                    // the awaiting task is faulted with the exception.
                    this.State = EmbeddedData.ReadInt32(15808);
                    this.EndpointPath = default(string);
                    this.Client = null;
                    this.Request = null;
                    this.EncryptedPayload = default(string);
                    this.Response = null;
                    this.Sending = null;
                    this.ResponseContent = default(string);
                    this.Builder.SetException(exception);
                    return;
                }
                // References are cleared before completing so the finished machine does not keep
                // the client, request or response alive.
                this.State = EmbeddedData.ReadInt32(15812);
                this.EndpointPath = default(string);
                this.Client = null;
                this.Request = null;
                this.EncryptedPayload = default(string);
                this.Response = null;
                this.Sending = null;
                this.ResponseContent = default(string);
                this.Builder.SetResult(registrationResult);
            }

            /// <summary>
            /// Nothing to store: the machine is a class, and the builder is already given this same
            /// instance on each await.
            /// </summary>
            [DebuggerHidden]
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
            }
        }

        private sealed partial class GetLiveLatStateMachine : 
        System.Runtime.CompilerServices.IAsyncStateMachine
        {
            public int State;

            /// <summary>
            /// MoveNext passes this builder by reference to RunMachine together with the
            /// GetLiveClassData call, whose result type it matches.
            /// </summary>
            public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<kGetLiveLat_LongResponseWithAUth> Builder;

            public string AuthToken;

            public string ClientKey;

            public string CourseId;

            public string StreamId;

            public string SubjectId;

            public string TopicId;

            public string VideoId;

            private string Endpoint;

            private RestClient Client;

            private RestRequest Request;

            private string EncryptedPayload;

            private IRestResponse Response;

            private kGetLiveLat_LongResponseWithAUth Result;

            private string ResponseContent;

            /// <summary>
            /// The request is GetLiveClassData; the category, group and term slots it has are not
            /// sent, so they stay empty here.
            /// </summary>
            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext() => RunMachine(ref this.Builder, () => GetLiveClassData(this.AuthToken, this.ClientKey, this.CourseId, this.StreamId, "", "", "", this.SubjectId, this.TopicId, this.VideoId));

            /// <summary>
            /// Left empty, as in the registration machine, since the machine is a class instance.
            /// </summary>
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
            }
        }
    }
}
