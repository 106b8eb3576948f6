/*
 * Wraps the learning web-service. Each public method builds form fields and names an end-point,
 * and the academic calls also add an Authorization header holding the caller's token. Each then
 * hands these to Call_Api, which posts them and turns the JSON reply into a Global_Responce.
 * Call_Api writes the raw reply into the shared static Data, so that value belongs to whichever
 * call reached the server last. User_Login also joins location from App, the host IP, an active
 * adapter's MAC and Windows details into one underscore-separated hash_key string. Failures come
 * back as a status-false response rather than as an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RestSharp;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using System.Windows.Markup;

namespace MelleTia
{
    public static partial class Api_Manager
    {
        public static string[] Error = new string[0];
        /// <summary>
        /// Overwritten by every Call_Api that gets as far as Execute; it keeps its earlier value
        /// when a call throws before that point.
        /// </summary>
        public static string Data = "";

        // Base end-point fo rthe web-service. The environment variable MELLETIA_API_URL (ending
        // with "/") points it, and ApiClient.BaseUrl with it, at another server.

        internal static string Base_Endpoint = Environment.GetEnvironmentVariable("MELLETIA_API_URL") ?? "https://api.learning.example/";

        /// <summary>
        /// Posts the fields as a form to Base_Endpoint + endpoint with the given headers (none when
        /// null) and reads the JSON reply. Data keeps the raw reply. A server that cannot be
        /// reached, or a reply that is not JSON, gives status false with the reason as message.
        /// </summary>
        public static Models.Global_Responce Call_Api(string endpoint, Dictionary<string, string> headers, Dictionary<string, string> post)
        {
            try
            {
                // The end-point is simply appended, so Base_Endpoint must end with "/" for "login"
                // to become the base followed by "login".
                RestClient client = new RestClient(Base_Endpoint + endpoint);
                RestRequest request = new RestRequest(Method.POST);
                if (headers != null)
                    foreach (KeyValuePair<string, string> header in headers)
                        request.AddHeader(header.Key, header.Value);
                // post must not be null, because a null dictionary throws here and returns through
                // the catch as status false. Each field is sent as a form parameter in the POST
                // body.
                foreach (KeyValuePair<string, string> field in post)
                    request.AddParameter(field.Key, field.Value);
                IRestResponse response = client.Execute(request);
                Data = response.Content;
                // An empty reply deserializes to null, so the fallback message uses the transport
                // error or, failing that, the HTTP status text.
                return JsonConvert.DeserializeObject<Models.Global_Responce>(response.Content) ?? new Models.Global_Responce { status = false, message = response.ErrorMessage ?? response.StatusDescription };
            }
            catch (Exception ex)
            {
                return new Models.Global_Responce { status = false, message = ex.Message };
            }
        }

        #region Authentication

        /// <summary>
        /// Sends mobile, password and key to "activate" with no headers, since the user has no
        /// token yet.
        /// </summary>
        public static Models.Global_Responce User_Activation(string mobile, string password, string activation_Key)
        {
            Dictionary<string, string> postdata = new Dictionary<string, string>();

            postdata.Add("mobile", mobile);
            postdata.Add("password", password);
            postdata.Add("activation_key", activation_Key);


            string endpoint = "activate";

            return Call_Api(endpoint, null, postdata);

        }

        public static Models.Global_Responce User_Login(string mobile, string Password, string OTP, string PC_ID, double ApplicationVersion)
        {
            // Both stay 0 until the Geolocator set up in App raises a position change.
            double lat = App.lat;
            double lng = App.lng;
            string MyIP;

            try
            {
                String strHostName = string.Empty;
                strHostName = Dns.GetHostName();
                if (String.IsNullOrWhiteSpace(strHostName))
                {
                    MyIP = "10.0.0.1";
                }
                else
                {
                    // Takes the second address in the host's list; a host with only one address
                    // throws here and falls through to the fixed fallback below.
                    MyIP = Dns.GetHostByName(strHostName).AddressList[1].ToString();
                }
            }
            catch
            {
                MyIP = "10.0.0.1";
            }

            string MAC = "";
            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                for (int i = 0; i < networkInterfaces.Length; i++)
                {
                    NetworkInterface networkInterface = networkInterfaces[i];

                    // Only adapters that are up and whose description contains neither "Vir" nor
                    // "VM" count, so adapters described as virtual are skipped.
                    if (networkInterface.OperationalStatus == OperationalStatus.Up && (!networkInterface.Description.Contains("Vir") && !networkInterface.Description.Contains("VM")))
                    {
                        if (networkInterface.GetPhysicalAddress().ToString() != "")
                        {
                            // There is no break, so with two qualifying adapters the later one in
                            // the list wins. MAC stays empty when none qualify.
                            MAC = networkInterface.GetPhysicalAddress().ToString();
                        }
                    }
                }
            }
            catch
            {
                // Any failure while scanning replaces even an address already found with "NA".
                MAC = "NA";
            }

            string OS = Win_APIs.getOSInfo();
            string manu = Win_APIs.GetManufecturer();

            // Nine values joined with "_". For example, lat 12.5 and lng 77.1 give a string
            // starting "12.5_77.1_" and ending in the current tick count, so each login sends a
            // different key.
            string data = new[]{
                                lat.ToString(),"_",
                                lng.ToString(),"_",
                                MyIP,"_",
                                Globals.randomNumbers(5).ToString(),"_",
                                ApplicationVersion.ToString(),"_",
                                manu,"_",
                                MAC,"_",
                                OS,"_",
                                DateTime.Now.Ticks.ToString()
                            }.Aggregate((a, b) => a + b);


            // The key names are the ones the server reads. hash_key carries the joined string
            // built above, alongside the MAC and IP it already contains.
            Dictionary<string, string> postdata = new Dictionary<string, string>();

            postdata.Add("mobile", mobile);
            postdata.Add("password", Password);
            postdata.Add("pc_id", PC_ID);
            postdata.Add("mac_address", MAC);
            postdata.Add("ip_address", MyIP);
            postdata.Add("OTP_key", OTP);
            postdata.Add("hash_key", data);

            string endpoint = "login";

            Models.Global_Responce responce = Call_Api(endpoint, null, postdata);

            try
            {
                return responce;
            }
            catch
            {
                return null;
            }
        }

        #endregion Authentication

        // APIs Calls For All Available Data



        #region Academics        

        // Get List of Videos Which user can Download

        public static Models.Global_Responce Get_Video_List(string jwt, string user_id)
        {
            // The token goes in the Authorization header exactly as given, with no prefix added.
            // The PDF and notes calls below follow the same pattern with other end-points.
            Dictionary<string, string> postdata = new Dictionary<string, string>();

            postdata.Add("user_id", user_id);



            Dictionary<string, string> headerdata = new Dictionary<string, string>();

            headerdata.Add("Authorization", jwt);


            string endpoint = "Get_Downloadable_Videos";

            return Call_Api(endpoint, headerdata, postdata);

        }

        public static Models.Global_Responce Get_PDF_List(string jwt, string user_id)
        {
            Dictionary<string, string> postdata = new Dictionary<string, string>();

            postdata.Add("user_id", user_id);



            Dictionary<string, string> headerdata = new Dictionary<string, string>();

            headerdata.Add("Authorization", jwt);


            string endpoint = "Get_Downloadable_PDF";

            return Call_Api(endpoint, headerdata, postdata);

        }


        public static Models.Global_Responce Get_Notes_And_Notification_List(string jwt, string user_id)
        {
            Dictionary<string, string> postdata = new Dictionary<string, string>();

            postdata.Add("user_id", user_id);



            Dictionary<string, string> headerdata = new Dictionary<string, string>();

            headerdata.Add("Authorization", jwt);


            string endpoint = "Get_Notification_And_Notes";

            return Call_Api(endpoint, headerdata, postdata);

        }

        /// <summary>
        /// Sends the OTP together with subject and mobile to the "Activate_Unit" end-point, under
        /// the same Authorization header as the list calls above.
        /// </summary>
        public static Models.Global_Responce Activate_Subject(string jwt, string user_id,string subject_id,string mobile,string OTP)
        {
            Dictionary<string, string> postdata = new Dictionary<string, string>();

            postdata.Add("user_id", user_id);
            postdata.Add("subject_id", subject_id);
            postdata.Add("mobile",mobile);
            postdata.Add("OTP", OTP);



            Dictionary<string, string> headerdata = new Dictionary<string, string>();
            headerdata.Add("Authorization", jwt);


            string endpoint = "Activate_Unit";

            return Call_Api(endpoint, headerdata, postdata);

        }

        #endregion Academics

    }


}
