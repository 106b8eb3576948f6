using System;
using System.IO;

namespace MelleTia.Classess
{
    /// <summary>
    /// Paths are built once from the app base directory, which ends in a separator, so the result
    /// is BaseDirectory plus "Logs". The Logs folder is created then, before the first log write.
    /// </summary>
    public static class clsGlobal
    {
        public static string _DtFormat = "yyyyMMdd h:mm:ss";
        public static string _installedFile = String.Empty;

        public static string _folderPath = Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Logs").FullName;
        /// <summary>
        /// Log paths use a backslash separator.
        /// </summary>
        public static string _kgetAPIRelatedLogger = _folderPath + @"\kgetAPIRelatedLogger.txt";
        public static string _kupdateAPIRelatedLogger = _folderPath + @"\kUpdateAPIRelatedLogger.txt";
        public static string _LiveConfigLogger = _folderPath + @"\LiveConfigLogger.txt";
        public static string _VodLogger = _folderPath + @"\VodLogger.txt";
        public static string _otherLogger = _folderPath + @"\other.txt";

        /// <summary>
        /// The profile photo is read from _cloudUrl + "/" + _user_detail.student_photo, as a URI of
        /// kind _UriKind. _SignleLogin keeps the dashboard topmost.
        /// </summary>
        public static string _cloudUrl = String.Empty;
        public static UserDetail _user_detail = new UserDetail();
        public static UriKind _UriKind = UriKind.Absolute;
        public static bool _SignleLogin = false;

        public class UserDetail
        {
            public string student_photo { get; set; } = String.Empty;
        }

    }
}
