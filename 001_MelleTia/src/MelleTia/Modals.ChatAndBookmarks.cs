/*
 * Defines the data classes that the chat, online-status, bookmark, doubt-session and
 * remaining-time features exchange with the server. Each class has a public parameterless
 * constructor, and its properties pass straight through to private backing fields hidden from the
 * debugger, with no validation. MessageToSend nests an OnReplyOriginal,
 * BookMarkAddOrDeletePositiveResponseForomServer holds a list of BookmarkData, and
 * UpdateRemainingTimePositiveServerResponse holds a RemainingTimeResponseData. Defaults are empty
 * strings for text, null for nested objects, and a fresh StatusParams for each status update. The
 * bookmark-response lists and the modified time take their starting values from Support.
 */
namespace MelleTia
{
    namespace Modals
    {
        /// <summary>
        /// A chat message as exchanged with the course server. Member names are lower case with
        /// underscores to match the JSON keys one for one, so renaming a property changes the wire
        /// key. Every string field starts as an empty string, so a key missing from the payload
        /// reads as empty rather than null.
        /// </summary>
        public class MessageToSend
        {
            /// <summary>
            /// DebuggerBrowsable Never hides each backing field from debugger variable windows, so
            /// only the matching property appears there, showing the same value.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string idValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string erpTokenValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string messageTypeValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string nameValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string dateValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string isActiveValue = string.Empty;
            /// <summary>
            /// original starts null, unlike the string fields. A message that is not a reply has no
            /// nested object, so check it before reading original.id or original.name.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private Modals.OnReplyOriginal originalValue = null;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string profilePictureValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string typeValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string courseIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string subjectIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string topicIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string videoIdValue = string.Empty;

            /// <summary>
            /// The body is empty: every default comes from the field initializers, which run before
            /// it.
            /// </summary>
            public MessageToSend()
            {
            }

            /// <summary>
            /// Setters store whatever they are given, including null, so the empty-string default
            /// holds only until something assigns null.
            /// </summary>
            public string id
            {
                get {return this.idValue; }
                set {this.idValue = value; }
            }

            public string erp_token
            {
                get {return this.erpTokenValue; }
                set {this.erpTokenValue = value; }
            }

            /// <summary>
            /// The text is stored exactly as given; nothing here trims it or limits its length.
            /// </summary>
            public string message
            {
                get {return this.messageValue; }
                set {this.messageValue = value; }
            }

            /// <summary>
            /// message_type and type are separate keys, each free text, and nothing here limits
            /// their values.
            /// </summary>
            public string message_type
            {
                get {return this.messageTypeValue; }
                set {this.messageTypeValue = value; }
            }

            public string name
            {
                get {return this.nameValue; }
                set {this.nameValue = value; }
            }

            /// <summary>
            /// date is text, so ordering messages by time needs parsing first. Compared as strings,
            /// "10" sorts before "9".
            /// </summary>
            public string date
            {
                get {return this.dateValue; }
                set {this.dateValue = value; }
            }

            /// <summary>
            /// is_active is text, so a test such as == "1" is false when the server sends "true".
            /// </summary>
            public string is_active
            {
                get {return this.isActiveValue; }
                set {this.isActiveValue = value; }
            }

            /// <summary>
            /// The getter returns the stored object itself, so changing original.name through it
            /// changes this message's reply data.
            /// </summary>
            public Modals.OnReplyOriginal original
            {
                get {return this.originalValue; }
                set {this.originalValue = value; }
            }

            public string profile_picture
            {
                get {return this.profilePictureValue; }
                set {this.profilePictureValue = value; }
            }

            public string type
            {
                get {return this.typeValue; }
                set {this.typeValue = value; }
            }

            /// <summary>
            /// course_id, subject_id, topic_id and video_id together place a message in one video.
            /// The same four keys appear on UpdateChattingStatusMessage.
            /// </summary>
            public string course_id
            {
                get {return this.courseIdValue; }
                set {this.courseIdValue = value; }
            }

            public string subject_id
            {
                get {return this.subjectIdValue; }
                set {this.subjectIdValue = value; }
            }

            public string topic_id
            {
                get {return this.topicIdValue; }
                set {this.topicIdValue = value; }
            }

            public string video_id
            {
                get {return this.videoIdValue; }
                set {this.videoIdValue = value; }
            }
        }

        /// <summary>
        /// The message being replied to, nested under original in a MessageToSend. It carries only
        /// id, message, name and profile picture, not the course, subject, topic and video scope of
        /// the outer message.
        /// </summary>
        public class OnReplyOriginal
        {
            /// <summary>
            /// Uses the same empty-string defaults as MessageToSend, so an original without a
            /// profile picture reads as empty text.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string idValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string nameValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string profilePictureValue = string.Empty;

            /// <summary>
            /// Parameterless, so the nested object can be built before its four properties are set,
            /// whether by a deserializer or an object initializer.
            /// </summary>
            public OnReplyOriginal()
            {
            }

            public string id
            {
                get {return this.idValue; }
                set {this.idValue = value; }
            }

            public string message
            {
                get {return this.messageValue; }
                set {this.messageValue = value; }
            }

            public string name
            {
                get {return this.nameValue; }
                set {this.nameValue = value; }
            }

            public string profile_picture
            {
                get {return this.profilePictureValue; }
                set {this.profilePictureValue = value; }
            }
        }

        /// <summary>
        /// An online status update for one user within a course, subject, topic and video scope.
        /// online is text, not a bool, so it is kept exactly as exchanged.
        /// </summary>
        public class UpdateChattingStatusMessage
        {
            /// <summary>
            /// There are no id or message fields here: a status update carries only the sender's
            /// token, name, picture, online text, type and scope.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string erpTokenValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string nameValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string onlineValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string profilePictureValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string typeValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string courseIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string subjectIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string topicIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string videoIdValue = string.Empty;

            public UpdateChattingStatusMessage()
            {
            }

            /// <summary>
            /// The server time of the first entry; null leaves the stored time as it is.
            /// </summary>
            public object timestamp { get; set; }

            /// <summary>
            /// Carries the bookmark time a status update hands on once.
            /// </summary>
            public StatusParams _params { get; set; } = new StatusParams();

            /// <summary>
            /// Each UpdateChattingStatusMessage gets its own StatusParams from the property
            /// initializer, so two messages never share one and _params is non-null until something
            /// assigns null.
            /// </summary>
            public class StatusParams
            {
                /// <summary>
                /// Starts as an empty string, not null.
                /// </summary>
                public string _timestamp { get; set; } = string.Empty;
            }

            /// <summary>
            /// erp_token also appears on MessageToSend, so a status update and a chat message from
            /// one sender can carry the same token.
            /// </summary>
            public string erp_token
            {
                get {return this.erpTokenValue; }
                set {this.erpTokenValue = value; }
            }

            public string name
            {
                get {return this.nameValue; }
                set {this.nameValue = value; }
            }

            public string online
            {
                get {return this.onlineValue; }
                set {this.onlineValue = value; }
            }

            public string profile_picture
            {
                get {return this.profilePictureValue; }
                set {this.profilePictureValue = value; }
            }

            public string type
            {
                get {return this.typeValue; }
                set {this.typeValue = value; }
            }

            public string course_id
            {
                get {return this.courseIdValue; }
                set {this.courseIdValue = value; }
            }

            public string subject_id
            {
                get {return this.subjectIdValue; }
                set {this.subjectIdValue = value; }
            }

            public string topic_id
            {
                get {return this.topicIdValue; }
                set {this.topicIdValue = value; }
            }

            public string video_id
            {
                get {return this.videoIdValue; }
                set {this.videoIdValue = value; }
            }
        }

        /// <summary>
        /// One bookmark in a video. time is kept as a string, so it must be parsed before any
        /// arithmetic or sorting by position.
        /// </summary>
        public class BookmarkData
        {
            /// <summary>
            /// id, time and info all start empty, so a bookmark built without data has an empty
            /// time that fails numeric parsing.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string idValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string timeValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string infoValue = string.Empty;

            public BookmarkData()
            {
            }

            public string id
            {
                get {return this.idValue; }
                set {this.idValue = value; }
            }

            /// <summary>
            /// Compared as text, "600" sorts before "90", so convert time to a number before
            /// ordering bookmarks.
            /// </summary>
            public string time
            {
                get {return this.timeValue; }
                set {this.timeValue = value; }
            }

            public string info
            {
                get {return this.infoValue; }
                set {this.infoValue = value; }
            }
        }

        /// <summary>
        /// The server's reply after a bookmark is added or deleted; data holds the bookmark list it
        /// returns. Both list fields start out shared, as noted on their fields.
        /// </summary>
        public class BookMarkAddOrDeletePositiveResponseForomServer
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string statusValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;
            /// <summary>
            /// data starts as the list Support.BookmarkDataListHolder.Bookmarks gives at
            /// construction, and this class makes no list of its own. Adding to data before
            /// assigning a new list changes that list rather than one owned by this response.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private System.Collections.Generic.List<Modals.BookmarkData> dataValue = Support.BookmarkDataListHolder.Bookmarks;
            /// <summary>
            /// is_ios_price is text, like every flag in these classes.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string isIosPriceValue = string.Empty;
            /// <summary>
            /// error starts the same way, from Support.ObjectListHolder.ObjectItems. Its element
            /// type is object, so entries keep whatever shape they are given.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private System.Collections.Generic.List<object> errorValue = Support.ObjectListHolder.ObjectItems;

            /// <summary>
            /// Adds nothing: both list fields already hold their starting lists when the body runs.
            /// </summary>
            public BookMarkAddOrDeletePositiveResponseForomServer()
            {
            }

            public string status
            {
                get {return this.statusValue; }
                set {this.statusValue = value; }
            }

            public string message
            {
                get {return this.messageValue; }
                set {this.messageValue = value; }
            }

            /// <summary>
            /// Assigning data replaces the reference and leaves the starting list as it was.
            /// </summary>
            public System.Collections.Generic.List<Modals.BookmarkData> data
            {
                get {return this.dataValue; }
                set {this.dataValue = value; }
            }

            public string is_ios_price
            {
                get {return this.isIosPriceValue; }
                set {this.isIosPriceValue = value; }
            }

            public System.Collections.Generic.List<object> error
            {
                get {return this.errorValue; }
                set {this.errorValue = value; }
            }
        }

        /// <summary>
        /// Settings for a live doubt session. Every flag here is a string, so checks against it
        /// depend on the exact text the server sends. doubt_password holds a credential in clear
        /// text, so instances should not be logged or displayed.
        /// </summary>
        public class DoubtManagement
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string allowParticipantToUnmuteValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string doubtNodeValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string doubtPasswordValue = string.Empty;
            /// <summary>
            /// doubt_schedule is free text, so any date or time in it has to be parsed before use.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string doubtScheduleValue = string.Empty;
            /// <summary>
            /// is_doubt_available and is_start are separate text flags, so they can hold different
            /// values at the same time.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string isDoubtAvailableValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string isStartValue = string.Empty;

            public DoubtManagement()
            {
            }

            /// <summary>
            /// allow_participant_to_unmute is text as well, so its check depends on the exact
            /// wording sent.
            /// </summary>
            public string allow_participant_to_unmute
            {
                get {return this.allowParticipantToUnmuteValue; }
                set {this.allowParticipantToUnmuteValue = value; }
            }

            public string doubt_node
            {
                get {return this.doubtNodeValue; }
                set {this.doubtNodeValue = value; }
            }

            public string doubt_password
            {
                get {return this.doubtPasswordValue; }
                set {this.doubtPasswordValue = value; }
            }

            public string doubt_schedule
            {
                get {return this.doubtScheduleValue; }
                set {this.doubtScheduleValue = value; }
            }

            public string is_doubt_available
            {
                get {return this.isDoubtAvailableValue; }
                set {this.isDoubtAvailableValue = value; }
            }

            public string is_start
            {
                get {return this.isStartValue; }
                set {this.isStartValue = value; }
            }
        }

        /// <summary>
        /// A video's remaining watch time for one user and course. total_time and time_left are
        /// strings that must be parsed before comparing them; created is text while modified is a
        /// long.
        /// </summary>
        public class RemainingTimeResponseData
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string idValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string userIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string typeValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string courseIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string videoIdValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string totalTimeValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string timeLeftValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string createdValue = string.Empty;
            /// <summary>
            /// modified starts from an int read from Support.EmbeddedData and widened to long, so
            /// its starting value lies within int range. Larger values appear only through the
            /// setter.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private long modifiedValue = Support.EmbeddedData.ReadInt32(14580);

            /// <summary>
            /// Each new instance runs the field initializers again, so every construction repeats
            /// the Support read for modified.
            /// </summary>
            public RemainingTimeResponseData()
            {
            }

            public string id
            {
                get {return this.idValue; }
                set {this.idValue = value; }
            }

            public string user_id
            {
                get {return this.userIdValue; }
                set {this.userIdValue = value; }
            }

            public string type
            {
                get {return this.typeValue; }
                set {this.typeValue = value; }
            }

            public string course_id
            {
                get {return this.courseIdValue; }
                set {this.courseIdValue = value; }
            }

            public string video_id
            {
                get {return this.videoIdValue; }
                set {this.videoIdValue = value; }
            }

            /// <summary>
            /// Compared as text, "9" ranks above "10", so parse total_time and time_left before
            /// checking how much time remains.
            /// </summary>
            public string total_time
            {
                get {return this.totalTimeValue; }
                set {this.totalTimeValue = value; }
            }

            public string time_left
            {
                get {return this.timeLeftValue; }
                set {this.timeLeftValue = value; }
            }

            public string created
            {
                get {return this.createdValue; }
                set {this.createdValue = value; }
            }

            /// <summary>
            /// The setter accepts any long, with no range check.
            /// </summary>
            public long modified
            {
                get {return this.modifiedValue; }
                set {this.modifiedValue = value; }
            }
        }

        public partial class UpdateRemainingTimePositiveServerResponse
        {
            /// <summary>
            /// status and message start as empty strings, like those of the bookmark response.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string statusValue = string.Empty;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;
            /// <summary>
            /// data stays null until something assigns it. Code that reads the remaining-time
            /// payload has to handle a null result for responses that carry no data object.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private Modals.RemainingTimeResponseData dataValue = null;

            public UpdateRemainingTimePositiveServerResponse()
            {
            }
        }
    }
}
