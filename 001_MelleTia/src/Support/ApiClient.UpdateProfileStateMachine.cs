/*
 * Sends a profile update to the remote API and turns the reply into an Update_Profile_Response,
 * completing a task through an AsyncTaskMethodBuilder. The caller fills State, Builder,
 * ProfileParameters, AuthToken and ApiKey, then one MoveNext pass builds a plain-text body from
 * the profile fields and token, encrypts it, sends it with headers, and decrypts and deserializes
 * the reply. Reply-parsing failures become a status and message on the result, while exceptions
 * thrown before parsing fault the task.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using RestSharp;
using MelleTia;
using MelleTia.Modals;

namespace Support
{
	internal partial class ApiClient
	{
		private sealed partial class UpdateProfileStateMachine : IAsyncStateMachine
		{
			/// <summary>
			/// Set to a value read from embedded data on both exits of MoveNext.
			/// </summary>
			public int State;
			public AsyncTaskMethodBuilder<Update_Profile_Response> Builder;
			public Profile_Request_Parameters ProfileParameters;
			public string AuthToken;
			public string ApiKey;
			/// <summary>
			/// Working values are kept in fields so MoveNext can swap them out once the task
			/// completes.
			/// </summary>
			private string Endpoint;
			private RestClient Client;
			private RestRequest ApiRequest;
			private string EncryptedBody;
			private IRestResponse Response;
			private string Content;
			private Update_Profile_Response Result;
			private ServerNegetiveResponseType1 ErrorResponse;

			void IAsyncStateMachine.MoveNext()
			{
				Update_Profile_Response result;
				try
				{
					this.Endpoint = StringTable.GetString2(35602);
					this.Client = new RestClient(ApiClient.BaseUrl + this.Endpoint);
					this.ApiRequest = new RestRequest((Method)EmbeddedData.ReadInt32(17232));
					// Alternates fixed text pieces with each profile field and then the auth
					// token; a null field adds nothing, since string.Concat treats null as empty.
					this.EncryptedBody = string.Concat(new string[]
					{
						StringTable.GetString2(35687),
						this.ProfileParameters.address,
						StringTable.GetString2(35712),
						this.ProfileParameters.batch_details,
						StringTable.GetString2(35751),
						this.ProfileParameters.batch_type,
						StringTable.GetString2(35784),
						this.ProfileParameters.category,
						StringTable.GetString2(32765),
						this.ProfileParameters.city,
						StringTable.GetString2(35813),
						this.ProfileParameters.city_of_college,
						StringTable.GetString2(35856),
						this.ProfileParameters.course,
						StringTable.GetString2(35881),
						this.ProfileParameters.dob,
						StringTable.GetString2(35900),
						this.ProfileParameters.exam,
						StringTable.GetString2(35921),
						this.ProfileParameters.father_name,
						StringTable.GetString2(35956),
						this.ProfileParameters.gender,
						StringTable.GetString2(35981),
						this.ProfileParameters.id_proof,
						StringTable.GetString2(36010),
						this.ProfileParameters.marks_percentage,
						StringTable.GetString2(36055),
						this.ProfileParameters.name_of_college,
						StringTable.GetString2(36098),
						this.ProfileParameters.passing_year,
						StringTable.GetString2(36135),
						this.ProfileParameters.pincode,
						StringTable.GetString2(36162),
						this.ProfileParameters.qualification,
						StringTable.GetString2(36201),
						this.ProfileParameters.signature,
						StringTable.GetString2(36232),
						this.ProfileParameters.state,
						StringTable.GetString2(36255),
						this.ProfileParameters.stream,
						StringTable.GetString2(31123),
						this.ProfileParameters.stream_id,
						StringTable.GetString2(33989),
						this.AuthToken,
						StringTable.GetString2(30195)
					});
					// The encrypted text, a fixed separator and the Base64 of Crypto.IV's UTF-8
					// bytes form one body value, so the IV travels with the data.
					this.EncryptedBody = Crypto.Encrypt_API_Data(this.EncryptedBody) + StringTable.GetString2(2314) + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
					this.ApiRequest.AddParameter(StringTable.GetString2(30200), this.EncryptedBody, (ParameterType)EmbeddedData.ReadInt32(17420));
					// The token is sent both inside the encrypted body and as a header.
					this.ApiRequest.AddHeader(StringTable.GetString2(27946), this.AuthToken);
					this.ApiRequest.AddHeader(StringTable.GetString2(1361), this.ApiKey);
					double version = EmbeddedData.ReadDouble(17424);
					this.ApiRequest.AddHeader(StringTable.GetString2(27910), version.ToString(StringTable.GetString2(15940)));
					this.ApiRequest.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
					this.ApiRequest.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));
					// Execute is synchronous and MoveNext never yields, so the task completes
					// within this single call.
					this.Response = this.Client.Execute(this.ApiRequest);
					this.Content = this.Response.Content;
					try
					{
						// Created before parsing so the inner catch has an object to copy an error
						// status and message into.
						this.Result = new Update_Profile_Response();
						try
						{
							// Keeps only the text before the first separator character, dropping
							// anything after it before decryption.
							this.Content = this.Content.Split(new char[]
							{
								(char)EmbeddedData.ReadInt32(17432)
							}, (StringSplitOptions)EmbeddedData.ReadInt32(17436)).First<string>();
							this.Content = Crypto.Decrypt_API_Data(this.Content);
							this.Result = JsonConvert.DeserializeObject<Update_Profile_Response>(this.Content);
						}
						catch
						{
							// Any failure in splitting, decrypting or success parsing lands here
							// and reads Content as an error reply; Content may already be split or
							// decrypted, depending on which step threw.
							this.ErrorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(this.Content);
							this.Result.status = this.ErrorResponse.status;
							this.Result.message = this.ErrorResponse.message;
							this.ErrorResponse = null;
						}
						result = this.Result;
					}
					catch (Exception)
					{
						// Reached when the error parse also fails, for example on a null or
						// non-JSON reply, so the caller gets a fixed status and message instead of
						// an exception.
						result = new Update_Profile_Response
						{
							status = StringTable.GetString2(26940),
							message = StringTable.GetString2(36280)
						};
					}
				}
				catch (Exception exception)
				{
					// Both exits set the state, replace this call's endpoint, client, request,
					// body, response and content with holder values, then complete the builder.
					this.State = EmbeddedData.ReadInt32(17440);
					this.Endpoint = TextHolder.Label;
					this.Client = RestClientHolder.ApiClient;
					this.ApiRequest = RestRequestHolder.ApiRequest;
					this.EncryptedBody = TextHolder.Label;
					this.Response = RestResponseHolder.RestResponse;
					this.Content = TextHolder.Label;
					this.Builder.SetException(exception);
					return;
				}
				this.State = EmbeddedData.ReadInt32(17444);
				this.Endpoint = TextHolder.Label;
				this.Client = RestClientHolder.ApiClient;
				this.ApiRequest = RestRequestHolder.ApiRequest;
				this.EncryptedBody = TextHolder.Label;
				this.Response = RestResponseHolder.RestResponse;
				this.Content = TextHolder.Label;
				this.Builder.SetResult(result);
			}

			/// <summary>
			/// Does nothing; the machine is a class, so its fields persist without being
			/// re-attached.
			/// </summary>
			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}
	}
}
