/*
 * Provides async state machines that each send one encrypted request to a route under
 * ApiClient.BaseUrl and turn the reply into a result object. The caller fills the public fields
 * before the builder starts the machine. MoveNext then does all the work in one pass with no
 * awaits, because client.Execute blocks. The reply is cut at a separator, decrypted, deserialized
 * and given one of a few fixed status values. Exceptions raised before the reply is parsed fault
 * the task, while any later failure becomes a result object carrying a fixed failure status and
 * message.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using MelleTia.Modals;
using RestSharp;

namespace Support
{
	internal partial class ApiClient
	{
		/// <summary>
		/// Fetches one course record for a user, keyed by course code, subject id, chat node and
		/// permission, which are sent inside the encrypted payload.
		/// </summary>
		private sealed class CourseDetailsFetcher : IAsyncStateMachine
		{
			/// <summary>
			/// Set to -2 on both exits so the finished machine is never resumed.
			/// </summary>
			public int state;

			public AsyncTaskMethodBuilder<BasicData_Course> builder;

			public string userName;

			public string token;

			public string courseCode;

			public string subjectId;

			public string chatNode;

			public string permission;

			/// <summary>
			/// These private fields hold per-call working values and are cleared once a result or
			/// exception is delivered, so the machine keeps no references to the client, request or
			/// reply.
			/// </summary>
			private string baseRoute;

			private RestClient client;

			private RestRequest request;

			private string encryptedPayload;

			private IRestResponse response;

			private string responseText;

			private BasicData_Course course;

			private ServerNegetiveResponseType1 errorResponse;

			void IAsyncStateMachine.MoveNext()
			{
				BasicData_Course result;
				try
				{
					baseRoute = StringTable.GetString2(31265);
					client = new RestClient(ApiClient.BaseUrl + baseRoute);
					request = new RestRequest((Method)EmbeddedData.ReadInt32(15256));
					// Builds the plain payload by placing each caller value between fixed
					// fragments from the string table. The fragment order must match what the
					// server expects.
					encryptedPayload = string.Concat(new string[]
					{
						StringTable.GetString2(30546),
						userName,
						StringTable.GetString2(31332),
						courseCode,
						StringTable.GetString2(31363),
						subjectId,
						StringTable.GetString2(31392),
						chatNode,
						StringTable.GetString2(31423),
						permission,
						StringTable.GetString2(30195)
					});
					// The encrypted payload is joined by a separator to the Base64 of the IV's
					// UTF-8 bytes; for example, an IV of "abc" is sent as "YWJj". This lets the
					// server decrypt with the same IV.
					encryptedPayload = MelleTia.Crypto.Encrypt_API_Data(encryptedPayload) + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV));
					request.AddParameter(StringTable.GetString2(30200), encryptedPayload, (ParameterType)EmbeddedData.ReadInt32(15308));
					// The token and user name are sent as headers as well as inside the payload.
					// The header after them is a number from embedded data, formatted with a
					// format string from the table.
					request.AddHeader(StringTable.GetString2(1361), token);
					request.AddHeader(StringTable.GetString2(27946), userName);
					request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15312).ToString(StringTable.GetString2(15940)));
					request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
					request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
					// Runs synchronously on the calling thread; a transport exception here skips
					// the parsing blocks and reaches SetException.
					response = client.Execute(request);
					responseText = response.Content;
					try
					{
						// Created before parsing so the error path below still has an object to
						// write status and message into.
						course = new BasicData_Course();
						try
						{
							// Keeps only the text before the first separator character. If the
							// split yields no pieces, First throws and control moves to the
							// error-shape parse.
							responseText = responseText.Split((char)EmbeddedData.ReadInt32(15320), (StringSplitOptions)EmbeddedData.ReadInt32(15324)).First();
							responseText = MelleTia.Crypto.Decrypt_API_Data(responseText);
							course = JsonConvert.DeserializeObject<BasicData_Course>(responseText);
							// Success is mapped to one fixed status, and any other status from a
							// well-formed reply is mapped to a general failure value.
							if (course.status == StringTable.GetString2(3018))
							{
								course.status = StringTable.GetString2(14950);
							}
							else
							{
								course.status = StringTable.GetString2(26940);
							}
							result = course;
						}
						catch
						{
							// A reply that failed to decrypt or deserialize is reread as a plain
							// error object. If that also throws, the outer catch returns the fixed
							// failure object.
							errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseText);
							course.status = errorResponse.status;
							course.message = errorResponse.message;
							errorResponse = null;
							if (course.status == StringTable.GetString2(3018))
							{
								course.status = StringTable.GetString2(14950);
							}
							else
							{
								course.status = StringTable.GetString2(30221);
							}
							result = course;
						}
					}
					catch (Exception)
					{
						// Last-resort result for replies that neither parse path can read. This
						// includes a null course from deserialization, which makes the status
						// assignments throw.
						result = new BasicData_Course
						{
							status = StringTable.GetString2(26940),
							message = StringTable.GetString2(31458)
						};
					}
				}
				catch (Exception exception)
				{
					state = -2;
					baseRoute = null;
					client = null;
					request = null;
					encryptedPayload = null;
					response = null;
					responseText = null;
					builder.SetException(exception);
					return;
				}
				state = -2;
				baseRoute = null;
				client = null;
				request = null;
				encryptedPayload = null;
				response = null;
				responseText = null;
				builder.SetResult(result);
			}

			/// <summary>
			/// Left empty because this machine is a class, so the builder already holds a reference
			/// to it.
			/// </summary>
			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}

		/// <summary>
		/// Same request, parse and status-mapping sequence as CourseDetailsFetcher, but its payload
		/// carries only the user name and a session key.
		/// </summary>
		private sealed class CourseStatusFetcher : IAsyncStateMachine
		{
			public int state;

			public AsyncTaskMethodBuilder<BasicData_Course> builder;

			public string userName;

			public string sessionKey;

			public string token;

			private string baseRoute;

			private RestClient client;

			private RestRequest request;

			private string encryptedPayload;

			private IRestResponse response;

			private string responseText;

			private BasicData_Course course;

			private ServerNegetiveResponseType1 errorResponse;

			void IAsyncStateMachine.MoveNext()
			{
				BasicData_Course result;
				try
				{
					baseRoute = StringTable.GetString2(31499);
					client = new RestClient(ApiClient.BaseUrl + baseRoute);
					request = new RestRequest((Method)EmbeddedData.ReadInt32(15336));
					// Payload has just two caller values between the shared opening and closing
					// fragments, so the route and payload layout differ from the course-details
					// request.
					encryptedPayload = string.Concat(new string[]
					{
						StringTable.GetString2(30546),
						userName,
						StringTable.GetString2(31554),
						sessionKey,
						StringTable.GetString2(30195)
					});
					encryptedPayload = MelleTia.Crypto.Encrypt_API_Data(encryptedPayload) + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(MelleTia.Crypto.IV));
					request.AddParameter(StringTable.GetString2(30200), encryptedPayload, (ParameterType)EmbeddedData.ReadInt32(15364));
					request.AddHeader(StringTable.GetString2(1361), token);
					request.AddHeader(StringTable.GetString2(27946), userName);
					request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(15368).ToString(StringTable.GetString2(15940)));
					request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
					request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
					response = client.Execute(request);
					responseText = response.Content;
					try
					{
						course = new BasicData_Course();
						try
						{
							responseText = responseText.Split((char)EmbeddedData.ReadInt32(15376), (StringSplitOptions)EmbeddedData.ReadInt32(15380)).First();
							responseText = MelleTia.Crypto.Decrypt_API_Data(responseText);
							course = JsonConvert.DeserializeObject<BasicData_Course>(responseText);
							if (course.status == StringTable.GetString2(3018))
							{
								course.status = StringTable.GetString2(14950);
							}
							else
							{
								course.status = StringTable.GetString2(26940);
							}
							result = course;
						}
						catch
						{
							// Same fallback as in CourseDetailsFetcher, with the same split
							// between the two failure status values.
							errorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(responseText);
							course.status = errorResponse.status;
							course.message = errorResponse.message;
							errorResponse = null;
							if (course.status == StringTable.GetString2(3018))
							{
								course.status = StringTable.GetString2(14950);
							}
							else
							{
								course.status = StringTable.GetString2(30221);
							}
							result = course;
						}
					}
					catch (Exception)
					{
						result = new BasicData_Course
						{
							status = StringTable.GetString2(26940),
							message = StringTable.GetString2(31458)
						};
					}
				}
				catch (Exception exception)
				{
					state = -2;
					baseRoute = null;
					client = null;
					request = null;
					encryptedPayload = null;
					response = null;
					responseText = null;
					builder.SetException(exception);
					return;
				}
				state = -2;
				baseRoute = null;
				client = null;
				request = null;
				encryptedPayload = null;
				response = null;
				responseText = null;
				builder.SetResult(result);
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}

		private sealed partial class BasicDataResponseFetcher : IAsyncStateMachine
		{
			/// <summary>
			/// Capitalized fields are read only by the lambda passed to RunMachine below.
			/// </summary>
			public int State;

			public AsyncTaskMethodBuilder<BasicDataAPIResponce> Builder;

			public string ClientKey;

			public string SessionToken;

			public string DeviceId;

			private string baseRoute;

			private RestClient client;

			private RestRequest request;

			private string encryptedPayload;

			private IRestResponse response;

			private string content;

			private BasicDataAPIResponce course;

			private ServerNegetiveResponseType1 errorResponse;

			/// <summary>
			/// Hands the builder by reference to RunMachine together with a lambda that calls
			/// GetBasicDataFromServer with the three public fields, so completion and fault
			/// reporting happen there instead of in inline code.
			/// </summary>
			void IAsyncStateMachine.MoveNext() => RunMachine(ref Builder, () => GetBasicDataFromServer(ClientKey, SessionToken, DeviceId));

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}
	}
}
