/*
 * Sends the client's live position and a video playback report to the server, each as a
 * form-encoded POST whose body is encrypted by Crypto. Both calls follow one path: build a plain
 * key-value string, encrypt it, append a separator literal and the Base64 of Crypto.IV, send it
 * synchronously with RestSharp, then take the text before the separator, decrypt it and
 * deserialize it. A server status of "200" becomes "1" and anything else becomes "0", so callers
 * test for "1". GetDeviceInfo and GetSystemInfo read App.lat and App.lng to describe the machine
 * inside the live update.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using MelleTia;
using MelleTia.Modals;

namespace Support
{
    internal partial class ApiClient
    {
        /// <summary>
        /// Posts the live coordinates with session, conveyance and extra field values. Response
        /// handling never throws: it returns a kUpdateLiveLat_LongResponse whose status is "1" on
        /// success and "0" otherwise.
        /// </summary>
        public async static Task<kUpdateLiveLat_LongResponse> LiveLatLongApi(string AuthToken, string userID, string SessionID, double Latitude, double Longitude, string conveyanceId, string FieldValue1, string FieldValue2, string FieldValue3, string FieldValue4, string FieldValue5, bool LocationUpdate, string FieldValue6, string FieldValue7, string FieldValue8, string FieldValue9, string FieldValue10)
        {
            string URL = "server/public/api/v1/mobile/Live/latLong/update";

            var client = new RestClient(BaseUrl + URL);
            var request = new RestRequest(Method.POST);

            string DeviceInfo = GetDeviceInfo();
            string SystemInfo = GetSystemInfo();

            string KeyText = "userId=" + userID;
            KeyText += "&sessionId=" + SessionID;
            // Invariant culture keeps the decimal point as a dot, so 12.5 is sent as "12.5" even
            // where the local culture writes "12,5".
            KeyText += "&liveLatitude=" + Latitude.ToString(CultureInfo.InvariantCulture);
            KeyText += "&liveLongitude=" + Longitude.ToString(CultureInfo.InvariantCulture);
            // The values from here on are appended directly in this fixed order, so reordering
            // these lines changes the string the server receives.
            KeyText += "" + conveyanceId;
            KeyText += "" + FieldValue1;
            KeyText += "" + FieldValue2;
            KeyText += "" + DeviceInfo;
            KeyText += "" + FieldValue3;
            KeyText += "" + SystemInfo;
            KeyText += "" + FieldValue4;
            KeyText += "" + FieldValue5;
            KeyText += "" + LocationUpdate.ToString();
            KeyText += "" + FieldValue6;
            KeyText += "" + FieldValue7;
            KeyText += "" + FieldValue8;
            KeyText += "" + FieldValue9;
            KeyText += "" + FieldValue10;
            KeyText += "";


            // The body is the ciphertext, then the separator literal, then the UTF-8 bytes of
            // Crypto.IV in Base64. The same separator is used to cut the server's reply.
            KeyText = Crypto.Encrypt_API_Data(KeyText) + "DorleZa_AES_Key" + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));



            // Adding the encrypted string as a body parameter with the form content type sends it
            // as one raw body rather than as named form fields.
            request.AddParameter("application/x-www-form-urlencoded; charset=utf-8", KeyText, ParameterType.RequestBody);

            request.AddHeader("Authorization", AuthToken);
            // The user id doubles as the User-Agent header. Desktop builds send the fixed text
            // "Desktop" for both the platform and the push token.
            request.AddHeader("User-Agent", userID);
            request.AddHeader("App-Version", App.Version.ToString(""));
            request.AddHeader("App-Platform", "Desktop");
            request.AddHeader("App-FCM-Token", "Desktop");


            // Execute runs synchronously, so all of the method's work happens on the caller's
            // thread before the returned task completes.
            IRestResponse response = client.Execute(request);

            var Content = response.Content;

            try
            {
                var result = new kUpdateLiveLat_LongResponse();
                try
                {
                    // Only the part before the first separator is decrypted, and anything after it
                    // is ignored.
                    Content = Content.Split(new[] { "DorleZa_AES_Key" }, StringSplitOptions.None).First();
                    Content = Crypto.Decrypt_API_Data(Content);
                    result = JsonConvert.DeserializeObject<kUpdateLiveLat_LongResponse>(Content);

                    // For example, a decrypted {"status":"200"} yields status "1", while "401" or
                    // a missing status yields "0".
                    if (result.status == "200")
                    {
                        result.status = "1";
                    }
                    else
                    {
                        result.status = "0";
                    }

                    return result;
                }
                catch (Exception)
                {
                    // This is reached when decryption or deserialization fails. Content then holds
                    // whichever stage was reached, so a JSON error body that is not encrypted can
                    // still be read for its status and message.
                    ServerNegetiveResponseType1 NegetiveResponse1 = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(Content);

                    result.status = NegetiveResponse1.status;
                    result.message = NegetiveResponse1.message;

                    NegetiveResponse1 = null;
                }

                // The fallback status is normalised the same way, so an error reply carrying "200"
                // still becomes "1".
                if (result.status == "200")
                    result.status = "1";

                else
                    result.status = "0";


                return result;
            }
            catch (Exception)
            {
                // Any failure of the fallback parse ends here with a fixed failure result,
                // including a null deserialized object or a null response body.
                return new kUpdateLiveLat_LongResponse() { status = "0", message = "Something went wrong !" };
            }
        }


        /// <summary>
        /// Sends VideoId as the only body value, under the conveyanceId key, and returns the
        /// decrypted JwPlayer_response.
        /// </summary>
        public async static Task<JwPlayer_response> Update_Users_JwPlayer_Timestamp(string Token, string VideoId)
        {
            string URL = "server/public/api/v1/mobile/Live/JwPlayer/timestamp";

            var client = new RestClient(BaseUrl + URL);
            var request = new RestRequest(Method.POST);

            string KeyText = "conveyanceId=" + VideoId + "";

            KeyText = Crypto.Encrypt_API_Data(KeyText) + "DorleZa_AES_Key" + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));

            request.AddParameter("application/x-www-form-urlencoded; charset=utf-8", KeyText, ParameterType.RequestBody);

            request.AddHeader("Authorization", Token);
            request.AddHeader("App-Version", App.Version.ToString(""));
            request.AddHeader("App-Platform", "Desktop");
            request.AddHeader("App-FCM-Token", "Desktop");


            IRestResponse response = client.Execute(request);

            var Content = response.Content;

            try
            {
                var result = new JwPlayer_response();

                try
                {
                    Content = Content.Split(new[] { "DorleZa_AES_Key" }, StringSplitOptions.None).First();
                    Content = Crypto.Decrypt_API_Data(Content);
                    result = JsonConvert.DeserializeObject<JwPlayer_response>(Content);


                    if (result.status == "200")
                    {
                        result.status = "1";
                    }
                    else
                    {
                        result.status = "0";
                    }

                    return result;

                }
                catch
                {
                    ServerNegetiveResponseType1 NegetiveResponse1 = JsonConvert.DeserializeObject<ServerNegetiveResponseType1>(Content);

                    result.status = NegetiveResponse1.status;
                    result.message = NegetiveResponse1.message;
                    NegetiveResponse1 = null;
                }



                // Unlike the live update, this fallback returns the server's status unchanged, so
                // callers may see a raw code such as "200" instead of "1" or "0".
                return result;
            }
            catch (Exception)
            {
                return new JwPlayer_response() { status = "0", message = "Something went wrong !" };
            }
        }

        /// <summary>
        /// The position, maker and system that the live update reports, as JSON of
        /// Location_Information and System_Information.
        /// </summary>
        private static string GetDeviceInfo()
        {
            return JsonConvert.SerializeObject(new Location_Information { lat = App.lat.ToString(CultureInfo.InvariantCulture), lng = App.lng.ToString(CultureInfo.InvariantCulture), manufacturer = Win_APIs.GetManufecturer(), os_version = Environment.OSVersion.VersionString });
        }

        /// <summary>
        /// Holds the same fields as GetDeviceInfo, plus the platform name, the logical processor
        /// count and the GC's total available memory in bytes, all as strings in one JSON object.
        /// </summary>
        private static string GetSystemInfo()
        {
            return JsonConvert.SerializeObject(new System_Information { lat = App.lat.ToString(CultureInfo.InvariantCulture), lng = App.lng.ToString(CultureInfo.InvariantCulture), manufacturer = Win_APIs.GetManufecturer(), os_version = Environment.OSVersion.VersionString, os = Environment.OSVersion.Platform.ToString(), processor = Environment.ProcessorCount.ToString(), ram = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes.ToString() });
        }
    }
}
