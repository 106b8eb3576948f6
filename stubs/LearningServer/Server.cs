// Stands in for the client's learning server, which cannot be had: a small HTTP server on 127.0.0.1 that
// serves every endpoint whose path the client names in plain text (Api_Manager's form posts, ApiClient's
// plain paths), on its own Store. Requests and replies are encrypted exactly where the client encrypts and
// decrypts, with the client's own MelleTia.Crypto. Endpoints whose path is a hidden string are not served.
// Activation (activate, Activate_Unit) always refuses; an OTP is written to this server's console only.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MelleTia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LearningServer
{
    /// <summary>
    /// Start accepts requests on a background loop and hands each one to Serve. Serve trims the
    /// path, drops the mobile segment from the profile check, and looks up "METHOD path" in Routes.
    /// An unknown route answers 404, and an exception inside a handler answers 400, both as plain
    /// JSON. Form-post handlers reply through Global. The other routes decrypt the part of the body
    /// before their separator and seal their reply with that same separator. Several handlers use
    /// Signed to accept a jwt only when it was issued for the user id that the request names.
    /// </summary>
    public class Server : IDisposable
    {
        public readonly Store Store;
        public readonly int Port;
        private readonly TextWriter Console_;
        private readonly HttpListener Listener = new HttpListener();
        private readonly Dictionary<string, Func<NameValueCollection, string, string>> Routes;

        private const string LiveSeparator = "DorleZa_AES_Key";
        private const string ListSeparator = "!~~!";

        public Server(int port, TextWriter console, string dataFile = null)
        {
            Port = port;
            Console_ = console;
            Store = new Store(dataFile ?? Path.Combine(AppContext.BaseDirectory, "LearningData.json"));
            Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            Routes = new Dictionary<string, Func<NameValueCollection, string, string>>
            {
                ["POST login"] = (h, b) => Login(Form(b)),
                ["POST activate"] = (h, b) => Global(false, "Activation is not available; please contact the course office."),
                ["POST Get_Downloadable_Videos"] = (h, b) => Catalogue(h, Form(b), "videos"),
                ["POST Get_Downloadable_PDF"] = (h, b) => Catalogue(h, Form(b), "pdfs"),
                ["POST Get_Notification_And_Notes"] = (h, b) => Catalogue(h, Form(b), "notes"),
                ["POST Activate_Unit"] = (h, b) => Signed(h["Authorization"], Form(b)["user_id"]) == null
                    ? Global(false, "Your session has expired, please log in again.")
                    : Global(false, "This subject cannot be activated; please contact the course office."),
                ["POST server/public/api/v1/mobile/Live/latLong/update"] = LiveLocation,
                ["POST server/public/api/v1/mobile/Live/JwPlayer/timestamp"] = WatchStamp,
                ["POST StudentUpdateRemainingTime"] = RemainingTime,
                ["POST book-mark/AddBookmark"] = Bookmark,
                ["POST feedback/AddFeedback"] = Feedback,
                ["GET VerifyApplicationVersionRequirement"] = (h, b) => Sealed(new { status = "success", message = "", data = Store.Data["version"] }, ","),
                ["GET State_Api/YOUR_API_KEY/YOUR_APP_ID"] = (h, b) => Sealed(new { status = "1000", message = "", data = new { states = Store.Data["states"], category = Store.Data["categories"] } }, "^"),
                ["POST City_Api/YOUR_API_KEY/YOUR_APP_ID"] = Cities,
                ["GET Student/UserData_Profile_Complete/YOUR_API_KEY/YOUR_APP_ID"] = ProfileComplete,
                ["POST P0A7D92EL7EOVGTNSPQZIJ740ZOCV17N"] = (h, b) => List(h, "colleges"),
                ["POST 5M7NM709OBT3HOJG7M48RY3UMRHTU3Q"] = (h, b) => List(h, "qualifications"),
            };
        }

        public void Start()
        {
            Listener.Start();
            Task.Run(async () =>
            {
                while (Listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await Listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(context));
                }
            });
        }

        public void Dispose()
        {
            Listener.Close();
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var headers = context.Request.Headers;
            // The profile check carries the mobile as the last path segment too (it is read from AuthToken).
            if (path.StartsWith("Student/UserData_Profile_Complete/"))
                path = path.Substring(0, path.LastIndexOf('/'));
            int code = 200;
            string reply;
            try
            {
                if (Routes.TryGetValue(context.Request.HttpMethod + " " + path, out var route))
                    reply = route(headers, body);
                else
                {
                    code = 404;
                    reply = JsonConvert.SerializeObject(new { status = "404", message = "Not found" });
                }
            }
            catch (Exception)
            {
                code = 400;
                reply = JsonConvert.SerializeObject(new { status = "400", message = "Bad request" });
            }
            lock (Console_) Console_.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + context.Request.HttpMethod + " /" + path + " " + code);
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = code;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        #region Api_Manager (form posts, plain JSON replies)

        private string Login(Dictionary<string, string> form)
        {
            string mobile = form.GetValueOrDefault("mobile"), otp = form.GetValueOrDefault("OTP_key"), pcId = form.GetValueOrDefault("pc_id");
            JObject user = Store.User("mobile", mobile);
            if (user == null || (string)user["password"] != form.GetValueOrDefault("password"))
                return Global(false, "Wrong mobile number or password.");
            if (!Store.PcAllowed(user, pcId, false))
                return Global(false, "This account is registered on another computer.");
            if (string.IsNullOrEmpty(otp))
            {
                // The console stands in for the SMS: the OTP is never part of a reply.
                lock (Console_) Console_.WriteLine("OTP for " + mobile + ": " + Store.IssueOtp(mobile));
                return Global(true, "An OTP has been sent to your mobile number.");
            }
            if (!Store.CheckOtp(mobile, otp))
                return Global(false, "Wrong or expired OTP.");
            Store.PcAllowed(user, pcId, true);
            var userData = (JObject)user.DeepClone();
            userData.Remove("password");
            userData.Remove("pc_id");
            userData.Remove("cat_id");
            return Global(true, "Login successful.", new { jwt = Store.IssueJwt((string)user["id"]), user_data = userData, preferences = new { cat_id = user["cat_id"] } });
        }

        /// <summary>
        /// Videos, PDFs and notes of the subjects the user may open: only those activated and not expired.
        /// </summary>
        private string Catalogue(NameValueCollection headers, Dictionary<string, string> form, string kind)
        {
            string userId = Signed(headers["Authorization"], form.GetValueOrDefault("user_id"));
            if (userId == null)
                return Global(false, "Your session has expired, please log in again.");
            var subjects = Store.Data["subjects"].Where(s => Store.IsActivated(userId, (string)s["id"])).ToList();
            if (kind == "notes")
                return Global(true, "", new
                {
                    notification_list = Store.Data["notices"],
                    important_notes = subjects.SelectMany(s => s["notes"].Select(n => new { id = n["id"], title = n["title"], subject_name = s["title"] }))
                });
            return Global(true, "", new
            {
                stream = Store.Data["streams"],
                subject_list = subjects.Select(s => new
                {
                    id = s["id"], title = s["title"], c_code = s["c_code"], video_type = "vod", is_live = "0",
                    total = new[] { new { count = s[kind].Count().ToString(), text = kind } },
                    stream_list = s[kind].Select(item => Item((JObject)item, userId, kind))
                })
            });
        }

        private JObject Item(JObject item, string userId, string kind)
        {
            var entry = (JObject)item.DeepClone();
            entry["file_type"] = kind == "videos" ? "video" : "pdf";
            entry["is_vod"] = kind == "videos" ? "1" : "0";
            entry["is_locked"] = "0";
            entry["is_live"] = "0";
            entry["playtime"] = Store.WatchStamp(userId, (string)item["id"], false);
            entry["remaining_time"] = Store.RemainingTime(userId, (string)item["id"]);
            return entry;
        }

        private static string Global(bool status, string message, object data = null)
        {
            return JsonConvert.SerializeObject(new { status, message, data, is_ios_price = "0", error = new object[0] });
        }

        #endregion

        #region ApiClient (encrypted bodies and replies)

        private string LiveLocation(NameValueCollection headers, string body)
        {
            // userId=..&sessionId=..&liveLatitude=..&liveLongitude=.. then the client's unnamed fields.
            var fields = Decrypt(body, LiveSeparator).Split('&', 4).Select(f => f.Split('=', 2)).ToDictionary(f => f[0], f => f.Length > 1 ? f[1] : "");
            string userId = Signed(headers["Authorization"], fields.GetValueOrDefault("userId"));
            if (userId == null)
                return Sealed(new { status = "401", message = "Your session has expired, please log in again." }, LiveSeparator);
            string longitude = Regex.Match(fields.GetValueOrDefault("liveLongitude", ""), @"^-?\d+([.,]\d+)?").Value;
            string[] data = Store.SetPosition(userId, fields.GetValueOrDefault("sessionId"), fields.GetValueOrDefault("liveLatitude"), longitude);
            return Sealed(new { status = "200", message = "Location updated.", data }, LiveSeparator);
        }

        private string WatchStamp(NameValueCollection headers, string body)
        {
            string videoId = Decrypt(body, LiveSeparator).Split('=', 2)[1];
            string userId = Store.JwtUser(headers["Authorization"]);
            if (userId == null)
                return Sealed(new { status = "401", message = "Your session has expired, please log in again." }, LiveSeparator);
            string stamp = Store.WatchStamp(userId, videoId, true);
            return Sealed(new { status = "200", message = "Timestamp saved.", Data = new { status = "1", Response = new { video_id = videoId, timestamp = stamp } } }, LiveSeparator);
        }

        private string RemainingTime(NameValueCollection headers, string body)
        {
            // SD{user}RD{course}KD{video}Guide_ID{total time}TimeTD{remaining time}TD
            Match m = Regex.Match(Decrypt(body, ","), "^SD(.*?)RD(.*?)KD(.*?)Guide_ID(.*?)TimeTD(.*?)TD$");
            string userId = Signed(headers["Authorization"], m.Groups[1].Value);
            if (!m.Success || userId == null)
                return Sealed(new { status = "failed", message = "Your session has expired, please log in again." }, ",");
            JObject record = Store.SetRemainingTime(userId, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value, m.Groups[5].Value);
            return Sealed(new { status = "success", message = "Remaining time saved.", data = record }, ",");
        }

        /// <summary>
        /// ReqBody names the action: Add, Delete, or list/update (both answer the list); every reply carries the
        /// user's bookmarks of that video.
        /// </summary>
        private string Bookmark(NameValueCollection headers, string body)
        {
            JObject request = JObject.Parse(Decrypt(body, "|"));
            string userId = Signed(headers["Token"], (string)request["token"]), videoId = (string)request["serviceType"];
            if (userId == null)
                return Sealed(new { status = "401", message = "Your session has expired, please log in again." }, "|");
            string status = "200", message = "";
            switch (((string)request["ReqBody"]).ToLowerInvariant())
            {
                case "add":
                    Store.AddBookmark(userId, videoId, (string)request["PageType"], (string)request["ResourceTypeCode"]);
                    message = "Bookmark added.";
                    break;
                case "delete":
                    (status, message) = Store.DeleteBookmark(userId, videoId, (string)request["ResourceTitle"]) ? ("200", "Bookmark deleted.") : ("404", "No such bookmark.");
                    break;
                case "list":
                case "update":
                    break;
                default:
                    (status, message) = ("400", "Unknown bookmark action.");
                    break;
            }
            return Sealed(new { status, message, data = Store.BookmarkList(userId, videoId) }, "|");
        }

        private string Feedback(NameValueCollection headers, string body)
        {
            JObject request = JObject.Parse(Decrypt(body, "|"));
            string userId = Signed(headers["Token"], (string)request["token"]);
            if (userId == null)
                return Sealed(new { status = "401", message = "Your session has expired, please log in again." }, "|");
            return Sealed(new { status = "200", message = "Thank you for your feedback.", data = Store.AddFeedback(userId, (string)request["ReqBody"]) }, "|");
        }

        private string Cities(NameValueCollection headers, string body)
        {
            string stateId = (string)JObject.Parse(Decrypt(body, "~"))["Data"];
            return Sealed(new { status = "1000", message = "", data = Store.Data["cities"].Where(c => (string)c["state_id"] == stateId) }, "^");
        }

        /// <summary>
        /// 1000: the profile is complete; 1001: something is missing; 1002: no such mobile.
        /// </summary>
        private string ProfileComplete(NameValueCollection headers, string body)
        {
            JObject user = Store.User("mobile", headers["AuthToken"]);
            if (user == null)
                return Sealed(new { status = "1002", message = "No account with this mobile number." }, "^");
            var data = (JObject)user.DeepClone();
            data.Remove("password");
            data.Remove("pc_id");
            bool complete = new[] { "name", "email", "college_name", "city" }.All(k => !string.IsNullOrEmpty((string)user[k]));
            return Sealed(new { status = complete ? "1000" : "1001", message = complete ? "Profile complete." : "Please complete your profile.", data }, "^");
        }

        /// <summary>
        /// Colleges and qualifications: device_id carries the user id and flutter_id the jwt.
        /// </summary>
        private string List(NameValueCollection headers, string name)
        {
            if (Signed(headers["flutter_id"], headers["device_id"]) == null)
                return Sealed(new { status = "401", message = "Your session has expired, please log in again." }, ListSeparator);
            return Sealed(new { status = "1000", message = "", data = Store.Data[name] }, ListSeparator);
        }

        #endregion

        /// <summary>
        /// The user id when the jwt is one this server signed for that very user, else null.
        /// </summary>
        private string Signed(string jwt, string userId)
        {
            string owner = Store.JwtUser(jwt);
            return owner != null && owner == userId ? owner : null;
        }

        private static Dictionary<string, string> Form(string body)
        {
            return body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
        }

        /// <summary>
        /// The client sends Encrypt_API_Data(text) + separator + Base64(IV); only the first part is the text.
        /// </summary>
        private static string Decrypt(string body, string separator)
        {
            return Crypto.Decrypt_API_Data(body.Split(new[] { separator }, StringSplitOptions.None)[0]);
        }

        private static string Sealed(object reply, string separator)
        {
            return Crypto.Encrypt_API_Data(JsonConvert.SerializeObject(reply)) + separator + Convert.ToBase64String(Encoding.UTF8.GetBytes(Crypto.IV));
        }
    }
}
