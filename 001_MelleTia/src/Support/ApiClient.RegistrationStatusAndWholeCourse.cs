/*
 * Two static calls on the partial ApiClient send authenticated requests to paths joined to
 * BaseUrl, parse the JSON reply, and fold the server's status into fixed status strings from
 * StringTable. GetRegistrationStatus sends a GET that carries the access token as a parameter and
 * in headers. RequestWholeCourse sends a POST whose user id is encrypted with Crypto, and decrypts
 * the reply before parsing it. Both first try the success type, then fall back to
 * ServerNegetiveResponseType1 for status and message. If that also throws, they return a new
 * object with a fixed error status and message.
 */
using System.Threading.Tasks;
using MelleTia;
using MelleTia.Modals;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;

namespace Support
{
	partial class ApiClient
	{
		public static async Task<Registration_Status_Getting_Positive_Responce> GetRegistrationStatus(string AccessToken, string ApiKey)
		{
			var Endpoint = StringTable.GetString2(33318);

			var endPoint = BaseUrl + Endpoint;

			var Client = new RestClient(endPoint);
			var Request = new RestRequest(Method.GET);

			Request.AddParameter(StringTable.GetString2(1346), AccessToken);

			Request.AddHeader(StringTable.GetString2(1361), ApiKey);
			Request.AddHeader(StringTable.GetString2(27946), AccessToken);
			Request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));

			// The request is awaited, so the calling thread is free while it runs; the rest of the
			// method does not need the caller's context.
			var Response = await Client.ExecuteAsync(Request).ConfigureAwait(false);
			var ResponseContent = Response.Content;

			try
			{
				// Result is created before parsing so the fallback path has an object to fill if
				// deserialization throws.
				var Result = new Registration_Status_Getting_Positive_Responce();
				try
				{
					Result = JsonConvert.DeserializeObject<Registration_Status_Getting_Positive_Responce>(ResponseContent);
				}
				catch
				{
					var ErrorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(ResponseContent);
					// If the fallback parse returns null, this access throws, and the outer catch
					// returns the fixed error object.
					Result.status = ErrorResponse.status;
					Result.message = ErrorResponse.message;
				}

				// Any status except the one matched maps to the same replacement, so callers see
				// only two values here, or the error status from the outer catch.
				if (Result.status == StringTable.GetString2(3018))
				{
					Result.status = StringTable.GetString2(14950);
				}
				else
				{
					Result.status = StringTable.GetString2(30221);
				}

				return Result;
			}
			catch (Exception)
			{
				return new Registration_Status_Getting_Positive_Responce
				{
					status = StringTable.GetString2(26940),
					message = StringTable.GetString2(28618)
				};
			}
		}

		public static async Task<WholeCoursePositiveResponseFromServer> RequestWholeCourse(string UserId, string Jwt)
		{
			var Endpoint = StringTable.GetString2(33373);

			var endPoint = BaseUrl + Endpoint;

			var Client = new RestClient(endPoint);
			var Request = new RestRequest(Method.POST);

			// The user id is wrapped in fixed text, encrypted, then joined with the Base64 of
			// the IV so the server can decrypt it.
			var Payload = StringTable.GetString2(30546) + UserId + StringTable.GetString2(30195);
			Payload = Crypto.Encrypt_API_Data(Payload) + StringTable.GetString2(2314) + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Crypto.IV));

			Request.AddParameter(StringTable.GetString2(30200), Payload, ParameterType.GetOrPost);

			Request.AddHeader(StringTable.GetString2(1361), Jwt);
			Request.AddHeader(StringTable.GetString2(27946), UserId);
			// The header value is a double read from EmbeddedData, formatted with a format string
			// taken from StringTable.
			Request.AddHeader(StringTable.GetString2(27910), EmbeddedData.ReadDouble(16272).ToString(StringTable.GetString2(15940)));
			Request.AddHeader(StringTable.GetString2(1171), StringTable.GetString2(1192));
			Request.AddHeader(StringTable.GetString2(27959), StringTable.GetString2(27986));

			var Response = Client.Execute(Request);
			var ResponseContent = Response.Content;

			try
			{
				var Result = new WholeCoursePositiveResponseFromServer();
				try
				{
					// Only the text before the first colon, the encrypted part, is kept; a reply
					// with no colon is kept whole.
					ResponseContent = ResponseContent.Split(':').First();
					ResponseContent = Crypto.Decrypt_API_Data(ResponseContent);
					Result = JsonConvert.DeserializeObject<WholeCoursePositiveResponseFromServer>(ResponseContent);
					// On this path a non-matching status becomes the outer catch's error status,
					// not the replacement used in the fallback below.
					if (Result.status == StringTable.GetString2(3018))
						Result.status = StringTable.GetString2(14950);
					else
						Result.status = StringTable.GetString2(26940);

					return Result;
				}
				catch
				{
					// ResponseContent may already hold the cut or decrypted text here, depending
					// on which step threw.
					var ErrorResponse = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(ResponseContent);
					Result.status = ErrorResponse.status;
					Result.message = ErrorResponse.message;

					if (Result.status == StringTable.GetString2(3018))
					{
						Result.status = StringTable.GetString2(14950);
					}
					else
					{
						Result.status = StringTable.GetString2(30221);
					}

					return Result;
				}
			}
			catch (Exception)
			{
				// Reached when the fallback parse also throws or yields null.
				return new WholeCoursePositiveResponseFromServer
				{
					status = StringTable.GetString2(26940),
					message = StringTable.GetString2(33456)
				};
			}
		}
	}
}
