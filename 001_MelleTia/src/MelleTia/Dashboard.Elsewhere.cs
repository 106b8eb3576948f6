/*
 * Gives the Dashboard partial class and the MelleTia.Modals namespace the fields, nested helper
 * types, enums and extension methods that the other Dashboard partial files refer to. Most fields
 * have no initializer, so references stay null and numbers stay zero unless other code assigns
 * them. Every method body and constructor throws NotSupportedException as soon as it is called.
 * Client is the exception: its static initializer builds a FirebaseClient from
 * Application_Strings.Table_RealTime_URL the first time Client is touched. The extension methods
 * on AllInOneUserData, SolmeNexUserDetails and Feedback_Data let calls to them read like instance
 * members of those types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Firebase.Database;
using MelleTia.Classess;
using MelleTia.Modals;
using Microsoft.Web.WebView2.Wpf;

namespace MelleTia
{
    // Names that Dashboard.CoursesAndPlayers.cs, Dashboard.ChatAndViewerEvents.cs and
    // Dashboard.TopicsAndTabs.cs carry from another program: its spotlight lectures, realtime
    // chat queries, PDF viewer, AWS loader, notification helpers and their window elements.
    // Nothing in this program makes, fills or shows them; they get only what those lines need to
    // compile, and what would do that other program's work throws NotSupportedException.
    internal static class clsFirebase_realtime
    {
        /// <summary>
        /// cEnum is nested, so callers reach it as clsFirebase_realtime.cEnum.
        /// </summary>
        internal static class cEnum
        {
            /// <summary>
            /// UserType starts empty and nothing here adds to it, so indexing it with any key
            /// throws KeyNotFoundException and TryGetValue returns false. readonly fixes only the
            /// reference, so entries can still be added.
            /// </summary>
            internal static readonly Dictionary<int, string> UserType = new Dictionary<int, string>();

            /// <summary>
            /// The members have no explicit values, so users is 0 and student is 1, and ToString
            /// returns exactly those names.
            /// </summary>
            internal enum table_name { users, student }
        }
    }

    namespace Modals
    {
        /// <summary>
        /// Its constructor throws, so new PDFviewer(...) never yields an object, and
        /// activePDFviewer cannot be given one that way.
        /// </summary>
        internal class PDFviewer
        {
            internal string ipwatermark;

            internal string remaningtime;

            internal PDFviewer(bool protect, int delay, int count) => throw new NotSupportedException();

            internal void testupdateLicenseKeyForTestingPurpality() => throw new NotSupportedException();

            internal void Allow_Play() => throw new NotSupportedException();

            internal void markhide() => throw new NotSupportedException();

            internal void dispose() => throw new NotSupportedException();

            /// <summary>
            /// The result pairs a bool with a Task for the PDF viewer API reply, so a caller checks
            /// the bool and awaits the second item separately. Here the call throws instead.
            /// </summary>
            internal (bool, Task<APIServices.PdfViewerApi_responsedata>) playnow(List<StreamList> items, List<StreamList> group, StreamList item, AllInOneUserData user, UIElementCollection cards, string lecture, ChattingWindow chat) => throw new NotSupportedException();

            /// <summary>
            /// Wraps the same pair in an outer Task, but the method is not async, so it throws at
            /// the call rather than returning a faulted task.
            /// </summary>
            internal Task<(bool, Task<APIServices.PdfViewerApi_responsedata>)> playvideo(List<StreamList> items, StreamList item, AllInOneUserData user, UIElementCollection cards) => throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Extension methods: inside namespace MelleTia, a call written as data.firebase_connection()
    /// or feedback.id() binds here.
    /// </summary>
    internal static class ElsewhereMembers
    {
        internal class FirebaseConnection
        {
            /// <summary>
            /// Returns a named tuple of a command object and a count. Both methods key an entry by
            /// subject, course, lecture, user type, table and state.
            /// </summary>
            internal (object command, int count) get_query(string subject, string course, string lecture, string userType, string table, string state) => throw new NotSupportedException();

            internal void push_value_in_query(string subject, string course, string lecture, string userType, string table, string user, string state, string time) => throw new NotSupportedException();
        }

        /// <summary>
        /// If AllInOneUserData had an instance method with the same name and signature, calls would
        /// bind to that method instead of this extension.
        /// </summary>
        internal static FirebaseConnection firebase_connection(this AllInOneUserData data) => throw new NotSupportedException();

        internal static bool new_spotlight_added(this SolmeNexUserDetails details) => throw new NotSupportedException();

        internal static string feedback_name(this Feedback_Data feedback) => throw new NotSupportedException();

        internal static string id(this Feedback_Data feedback) => throw new NotSupportedException();
    }

    public partial class Dashboard
    {
        /// <summary>
        /// Holds the current PDF viewer, if any, and is null by default.
        /// </summary>
        private Modals.PDFviewer activePDFviewer;

        /// <summary>
        /// None of these UI element fields is created here, so they stay null, and using a member
        /// on one throws NullReferenceException unless something assigns it first.
        /// </summary>
        private Image cc_profile_img, cc_profile_img_big;

        private TextBlock s_bunny, s_email, s_contact, s_STYtime, s_bunny1, s_email1, s_contact1;

        private Label l_bunnytime, l_STYtime, l_bunnytime1, l_STYtime1;

        private Grid gr_Comment1, gr_Comment2, imageViewer1, imageViewer2, sp_Next, sp_Priv, light_dashboard, Loader, Video_Player1, DefaultImageGrid, ProtectedContentSa, ProtectedContentS;

        private WebView2 UC_WebView1;

        private ToggleButton tgl_btn, tglUserStatus;

        private ProgressBar studentprogressBar;

        /// <summary>
        /// Null until a timer is created and assigned, so calling Start or reading Interval before
        /// then throws.
        /// </summary>
        private DispatcherTimer studentProgressTimer;

        private AWS aws_obj;

        private object embedded_frame;

        private string[] auth;

        /// <summary>
        /// Static, so one reference is shared by every Dashboard window in the process.
        /// </summary>
        private static Dashboard dashboardRef;

        /// <summary>
        /// These static fields live for the whole process, so lecture_id and the others keep their
        /// last values across Dashboard instances until reassigned.
        /// </summary>
        private static class Spotlight_Class
        {
            internal static string lecture_id, Subject_id, Course_id;

            internal static int userType;

            internal static void valueadd(string lecture) => throw new NotSupportedException();
        }

        private static class LectureRegistry
        {
            internal static bool IsEntered(string lecture) => throw new NotSupportedException();
        }

        private static class Spotlight_bunny
        {
            internal static void CreateandAttachNotification(string message) => throw new NotSupportedException();

            internal static void userlogout(bool everywhere) => throw new NotSupportedException();
        }

        private static class Document_Protection
        {
            /// <summary>
            /// Both delays default to 0 and IpWatermark defaults to null until something assigns
            /// them.
            /// </summary>
            internal static int DelayTimeInMiliSecForShowingPDFViewerAgainAfterSaverFinish, DelayTimeInMiliSec;

            internal static object IpWatermark;
        }

        private static class Information
        {
            /// <summary>
            /// Defaults to 0 until assigned.
            /// </summary>
            internal static int HEART_RATE;
        }

        private static class bi3
        {
            internal static ImageSource FromUri(Uri uri) => throw new NotSupportedException();
        }

        private static class Constant
        {
            internal const string notificationsubject = "Notification";
        }

        private static class Global_values
        {
            /// <summary>
            /// Null until assigned, so reading Count or looping over it throws
            /// NullReferenceException.
            /// </summary>
            internal static List<KAR_MessageItem> neww_pdf_filelist;
        }

        private class KAR_MessageItem
        {
        }

        private static class Client
        {
            /// <summary>
            /// Built by Client's static initializer on first access. If the FirebaseClient
            /// constructor throws, Client's type initialization fails and every later access to
            /// Client throws TypeInitializationException.
            /// </summary>
            internal static readonly FirebaseClient FirebaseDatabase = new FirebaseClient(Application_Strings.Table_RealTime_URL);
        }

        private class KnowledgeHistory
        {
            /// <summary>
            /// Every field is a string, including TotalSeconds, Grade and Version, so any numeric
            /// use needs parsing first.
            /// </summary>
            public string contentId, expired, createdAt, Path, Content_TypeId, Grade, ApplicationId, Version, TotalSeconds, BrightCoveId;
        }

        private class AWS
        {
            internal BackgroundWorker loader;

            internal AWS(string type, object frame, string key, Dashboard owner) => throw new NotSupportedException();
        }

        /// <summary>
        /// Derives from Exception so it can be thrown and caught. brief holds a short text kept
        /// apart from Message.
        /// </summary>
        private class ApiError : Exception
        {
            internal string brief;

            /// <summary>
            /// Static helper meant to reduce any exception to a brief string; here it throws for
            /// every input.
            /// </summary>
            internal static string ConvertExceptionToApiErrorBrief(Exception exception) => throw new NotSupportedException();
        }

        /// <summary>
        /// The members have no explicit values, so success is 0 and the login outcomes follow in
        /// order as 1 to 5.
        /// </summary>
        private enum ResponseReponsePositiveType { success, LoginFreshLogin, LoginInvalidSessionAccount, LoginInvalidSession, LoginMultipleDevice, LoginError }

        /// <summary>
        /// type says which outcome the check produced, and message carries the accompanying text.
        /// </summary>
        private class ReponsePositive
        {
            internal ResponseReponsePositiveType type;

            internal string message;
        }

        /// <summary>
        /// The method is not async, so the exception is raised at the call itself rather than
        /// stored in the returned task.
        /// </summary>
        private Task<ReponsePositive> SessionCheck_Login() => throw new NotSupportedException();

        /// <summary>
        /// stars is typed object, so a rating of any type compiles against this signature.
        /// </summary>
        private Task<ReponsePositive> save_feedback_star(string name, object stars, string id) => throw new NotSupportedException();

        private void InitailizeAvalability_status_for_videoplayer() => throw new NotSupportedException();

        private void get_current_save_apps_metadata(string lecture) => throw new NotSupportedException();

        private void OpenDoubtPanel() => throw new NotSupportedException();

        /// <summary>
        /// on chooses whether doubt mode is switched on or off.
        /// </summary>
        private void ToggleDoubtMode(bool on) => throw new NotSupportedException();
    }
}
