using System.Collections.Generic;
using Firebase.Auth;
using Firebase.Database;

namespace MelleTia
{
    namespace Modals
    {
        /// <summary>The state word of an active message, as the support chat's PDF send names it.</summary>
        public static class APIURL
        {
            public static string concharsa => Server_Tags.active_message;
        }
    }

    public partial class ChattingWindow
    {
        /// <summary>A message as MessageSender_DoWork assembles it before it fills MessageToSend.</summary>
        private sealed class Message_Class_Event
        {
            public string AdminGoodmit = "";
            public string Cat = "";
            public int ColorAlter;
            public string Image = "";
            public string UserName = "";
            public string erp_token = "";
            public string LatLong = "";
            public string Message = "";
            public string time = "";
        }

        // Shared sign-in objects a window starts from; the constructor and the first sign-in replace them.
        private static class FirebaseAuthProviderHolder
        {
            internal static FirebaseAuthProvider AuthProvider = null;
        }

        private static class FirebaseAuthLinkHolder
        {
            internal static FirebaseAuthLink AuthLink = null;
        }

        private static class FirebaseOptionsHolder
        {
            internal static FirebaseOptions FirebaseSettings = null;
        }

        private sealed class Test_Info
        {
            public int openedOn;
        }

        /// <summary>Values kept for the chat by key; MessageSender_DoWork reads the live location here.</summary>
        private static class cache
        {
            static readonly Dictionary<string, object> values = new Dictionary<string, object>();

            internal static object Read(string key)
            {
                lock (values) return values.TryGetValue(key, out object value) ? value : null;
            }
        }
    }
}
