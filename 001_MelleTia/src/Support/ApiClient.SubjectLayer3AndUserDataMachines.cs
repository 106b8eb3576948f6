/*
 * Three async state machines each back an API call that yields a model from MelleTia.Modals. The
 * first two finish in one MoveNext with no await: they build a RestClient on ApiClient.BaseUrl
 * plus a table endpoint, add headers (and, for the subject list, an encrypted body), execute
 * synchronously, keep the first split piece of the reply, decrypt it with MelleTia.Crypto and
 * deserialize it with Json.NET. Errors while parsing the reply become a model with a normalized
 * status and message; errors while building or sending the request fault the task through
 * Builder.SetException. The third passes its builder and a call to GetRegistrationStatus to
 * RunMachine.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Net.Http;
using System.Linq.Expressions;
using RestSharp;
using Newtonsoft.Json;

namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Completes its task on the first MoveNext, since execution is synchronous and nothing is
        /// awaited.
        /// </summary>
        private sealed class SubjectListLayer3Machine : System.Runtime.CompilerServices.IAsyncStateMachine
        {
            /// <summary>
            /// Only written, with an embedded value, as MoveNext finishes on either path; MoveNext
            /// never reads it.
            /// </summary>
            public int State;
            /// <summary>
            /// A struct, so SetResult and SetException act on this field and complete the task
            /// handed to the caller.
            /// </summary>
            public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<MelleTia.Modals.SubjectlistLayer3Response> Builder;
            public string AuthToken;
            public string ApiKey;
            /// <summary>
            /// DataPart1 to DataPart6 go into the payload in that order, each between two table
            /// strings.
            /// </summary>
            public string DataPart1;
            public string DataPart2;
            public string DataPart3;
            public string DataPart4;
            public string DataPart5;
            public string DataPart6;
            /// <summary>
            /// Working values live in fields; before completing, MoveNext resets the
            /// request-related ones to the shared holder values.
            /// </summary>
            private string endpoint;
            private RestSharp.RestClient client;
            private RestSharp.RestRequest request;
            private string encryptedPayload;
            private RestSharp.IRestResponse response;
            private string responseContent;
            private MelleTia.Modals.SubjectlistLayer3Response result;
            private MelleTia.Modals.ServerNegetiveResponseType1 errorResponse;
            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext()
            {
                MelleTia.Modals.SubjectlistLayer3Response returnValue;
                try
                {
                    endpoint = StringTable.GetString2(31800);
                    client = new RestSharp.RestClient(ApiClient.BaseUrl + endpoint);
                    request = new RestSharp.RestRequest((RestSharp.Method)EmbeddedData.ReadInt32(16128));
                    // Array size and every slot index come from embedded data, so that data fixes
                    // where each table string and value lands among the 17 writes.
                    var parts = StringArrayFactory.CreateArray(EmbeddedData.ReadInt32(16132));
                    parts[EmbeddedData.ReadInt32(16136)] = StringTable.GetString2(30546);
                    parts[EmbeddedData.ReadInt32(16140)] = AuthToken;
                    parts[EmbeddedData.ReadInt32(16144)] = StringTable.GetString2(32972);
                    parts[EmbeddedData.ReadInt32(16148)] = DataPart1;
                    parts[EmbeddedData.ReadInt32(16152)] = StringTable.GetString2(31154);
                    parts[EmbeddedData.ReadInt32(16156)] = DataPart2;
                    parts[EmbeddedData.ReadInt32(16160)] = StringTable.GetString2(32202);
                    parts[EmbeddedData.ReadInt32(16164)] = DataPart3;
                    parts[EmbeddedData.ReadInt32(16168)] = StringTable.GetString2(31906);
                    parts[EmbeddedData.ReadInt32(16172)] = DataPart4;
                    parts[EmbeddedData.ReadInt32(16176)] = StringTable.GetString2(31959);
                    parts[EmbeddedData.ReadInt32(16180)] = DataPart5;
                    parts[EmbeddedData.ReadInt32(16184)] = StringTable.GetString2(31986);
                    parts[EmbeddedData.ReadInt32(16188)] = DataPart6;
                    parts[EmbeddedData.ReadInt32(16192)] = StringTable.GetString2(30195);
                    // string.Concat treats null elements as empty, so a null AuthToken or DataPart
                    // adds nothing.
                    encryptedPayload = string.Concat(parts);
                    // Format of the body: the encrypted text, then a table separator, then the
                    // Base64 of the UTF-8 bytes of Crypto.IV.
                    encryptedPayload = string.Concat(MelleTia.Crypto.Encrypt_API_Data(encryptedPayload), StringTable.GetString2(2314), System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(MelleTia.Crypto.IV)));
                    // The whole payload travels as one parameter whose kind is read from embedded
                    // data.
                    request.AddParameter(StringTable.GetString2(30200), encryptedPayload, (RestSharp.ParameterType)EmbeddedData.ReadInt32(16196));
                    // ApiKey and AuthToken go in separate headers; the user-data call reuses this
                    // first header name for its Jwt.
                    request.AddHeader(StringTable.GetString2(1361), ApiKey);
                    request.AddHeader(StringTable.GetString2(27946), AuthToken);
                    // An embedded double, formatted with a table format string.
                    request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(16200).ToString(StringTable.GetString2(15940)));
                    request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
                    request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
                    // Synchronous call, so the machine never yields back to its caller.
                    response = client.Execute(request);
                    responseContent = response.Content;
                    try
                    {
                        // Created before parsing so the catch below has an object to fill.
                        result = new MelleTia.Modals.SubjectlistLayer3Response();
                        try
                        {
                            // Only the first piece before the split character is decrypted; the
                            // character and the split options come from embedded data.
                            responseContent = responseContent.Split((char)EmbeddedData.ReadInt32(16208), (System.StringSplitOptions)EmbeddedData.ReadInt32(16212)).First();
                            responseContent = MelleTia.Crypto.Decrypt_API_Data(responseContent);
                            result = Newtonsoft.Json.JsonConvert.DeserializeObject<MelleTia.Modals.SubjectlistLayer3Response>(responseContent);
                            // A match on one table string becomes a second; any other status
                            // becomes a third, which is also the fallback status below.
                            if (result.status == StringTable.GetString2(3018))
                            {
                                result.status = StringTable.GetString2(14950);
                            }
                            else result.status = StringTable.GetString2(26940);
                            returnValue = result;
                        }
                        catch
                        {
                            // responseContent holds whatever the last successful step stored. If
                            // decryption threw, it is still the encrypted first piece; if
                            // deserialization threw, it is the decrypted text. A null reply makes
                            // Split throw here first, so this call gets null and throws, passing
                            // control to the outer catch.
                            errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<MelleTia.Modals.ServerNegetiveResponseType1>(responseContent);
                            result.status = errorResponse.status;
                            result.message = errorResponse.message;
                            errorResponse = null;
                            // Unlike the success path, a non-matching status here gets a different
                            // table string.
                            if (result.status == StringTable.GetString2(3018)) result.status = StringTable.GetString2(14950);
                            else result.status = StringTable.GetString2(30221);
                            returnValue = result;
                        }
                    }
                    catch (System.Exception)
                    {
                        // Returned when the error reply cannot be parsed either, with the same
                        // status string as a non-matching success.
                        returnValue = new MelleTia.Modals.SubjectlistLayer3Response { status = StringTable.GetString2(26940), message = StringTable.GetString2(31458) };
                    }
                }
                catch (System.Exception exception)
                {
                    // Reached only for failures while building or sending the request, since the
                    // inner try catches everything after it.
                    State = EmbeddedData.ReadInt32(16216);
                    endpoint = TextHolder.Label;
                    client = RestClientHolder.ApiClient;
                    request = RestRequestHolder.ApiRequest;
                    encryptedPayload = TextHolder.Label;
                    response = RestResponseHolder.RestResponse;
                    responseContent = TextHolder.Label;
                    Builder.SetException(exception);
                    return;
                }
                // Same field reset as the failure path, then the parsed or fallback model
                // completes the task.
                State = EmbeddedData.ReadInt32(16220);
                endpoint = TextHolder.Label;
                client = RestClientHolder.ApiClient;
                request = RestRequestHolder.ApiRequest;
                encryptedPayload = TextHolder.Label;
                response = RestResponseHolder.RestResponse;
                responseContent = TextHolder.Label;
                Builder.SetResult(returnValue);
            }

            /// <summary>
            /// Empty: the machine is a class, so no boxed copy needs to be handed back.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
            }

        }

        /// <summary>
        /// Same flow as the subject-list machine, but sends no body and normalizes status after
        /// parsing on both paths.
        /// </summary>
        private sealed class UserDataWithTokenMachine : System.Runtime.CompilerServices.IAsyncStateMachine
        {
            public int State;
            public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<MelleTia.Modals.UserDataWithToken> Builder;
            /// <summary>
            /// Sent under the same header name that the subject-list call uses for ApiKey.
            /// </summary>
            public string Jwt;
            private string endpoint;
            private RestSharp.RestClient client;
            private RestSharp.RestRequest request;
            private RestSharp.IRestResponse response;
            private string responseContent;
            private MelleTia.Modals.UserDataWithToken result;
            private MelleTia.Modals.ServerNegetiveResponseType1 errorResponse;
            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext()
            {
                MelleTia.Modals.UserDataWithToken returnValue;
                try
                {
                    // A single header name carries the token; no separate auth-token header is
                    // added.
                    endpoint = StringTable.GetString2(33013);
                    client = new RestSharp.RestClient(ApiClient.BaseUrl + endpoint);
                    request = new RestSharp.RestRequest((RestSharp.Method)EmbeddedData.ReadInt32(16224));
                    request.AddHeader(StringTable.GetString2(1361), Jwt);
                    request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(16228).ToString(StringTable.GetString2(15940)));
                    request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
                    request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
                    response = client.Execute(request);
                    responseContent = response.Content;
                    try
                    {
                        // Split and decryption sit outside the inner try, so their failure skips
                        // the error-model parse and yields the fallback.
                        responseContent = responseContent.Split((char)EmbeddedData.ReadInt32(16236), (System.StringSplitOptions)EmbeddedData.ReadInt32(16240)).First();
                        responseContent = MelleTia.Crypto.Decrypt_API_Data(responseContent);
                        // If DeserializeObject throws, result keeps this fresh object for the
                        // catch to fill.
                        result = new MelleTia.Modals.UserDataWithToken();
                        try
                        {
                            result = Newtonsoft.Json.JsonConvert.DeserializeObject<MelleTia.Modals.UserDataWithToken>(responseContent);
                        }
                        catch
                        {
                            // Here responseContent is always the decrypted text, since split and
                            // decryption already succeeded.
                            errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<MelleTia.Modals.ServerNegetiveResponseType1>(responseContent);
                            result.status = errorResponse.status;
                            result.message = errorResponse.message;
                            errorResponse = null;
                        }
                        if (result.status == StringTable.GetString2(3018))
                        {
                            result.status = StringTable.GetString2(14950);
                        }
                        else result.status = StringTable.GetString2(30221);
                        returnValue = result;
                    }
                    catch (System.Exception)
                    {
                        // Status matches the subject-list fallback; the message entry differs.
                        returnValue = new MelleTia.Modals.UserDataWithToken { status = StringTable.GetString2(26940), message = StringTable.GetString2(33096) };
                    }
                }
                catch (System.Exception exception)
                {
                    // As in the other machine, only request construction or execution failures
                    // land here.
                    State = EmbeddedData.ReadInt32(16244);
                    endpoint = TextHolder.Label;
                    client = RestClientHolder.ApiClient;
                    request = RestRequestHolder.ApiRequest;
                    response = RestResponseHolder.RestResponse;
                    responseContent = TextHolder.Label;
                    Builder.SetException(exception);
                    return;
                }
                // Resets the request fields to the holder values before completing with the model.
                State = EmbeddedData.ReadInt32(16248);
                endpoint = TextHolder.Label;
                client = RestClientHolder.ApiClient;
                request = RestRequestHolder.ApiRequest;
                response = RestResponseHolder.RestResponse;
                responseContent = TextHolder.Label;
                Builder.SetResult(returnValue);
            }

            [System.Diagnostics.DebuggerHidden]
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
            }

        }

        private sealed partial class RegistrationStatusMachine : System.Runtime.CompilerServices.IAsyncStateMachine
        {
            public int State;
            public System.Runtime.CompilerServices.AsyncTaskMethodBuilder<MelleTia.Modals.Registration_Status_Getting_Positive_Responce> Builder;
            public string AccessToken;
            public string ApiKey;
            private string Endpoint;
            private RestSharp.RestClient Client;
            private RestSharp.RestRequest Request;
            private RestSharp.IRestResponse Response;
            private string ResponseContent;
            private MelleTia.Modals.Registration_Status_Getting_Positive_Responce Result;
            private MelleTia.Modals.ServerNegetiveResponseType1 ErrorResponse;
            /// <summary>
            /// The builder is passed by reference because it is a struct; a copy would leave this
            /// field's task untouched. The lambda reads AccessToken and ApiKey when invoked, not
            /// when MoveNext starts.
            /// </summary>
            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext() => RunMachine(ref Builder, () => GetRegistrationStatus(AccessToken, ApiKey));

            [System.Diagnostics.DebuggerHidden]
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
            }
        }
    }
}
