/*
 * Plain data classes hold response envelopes, registration details, layered subject, stream and
 * topic lists, URL details and chat message entries. Each property reads or writes one backing
 * field, with no validation, conversion or change notice, so whatever a caller assigns, null
 * included, is stored as is. Envelope classes pair status and message strings with a typed data
 * object that starts null. List containers start with an empty list, and the string fields
 * declared here start as empty strings. The DebuggerBrowsable(Never) attribute hides the backing
 * fields, so only the public properties appear when an instance is inspected.
 */
using Support;
using System.Collections.Generic;
using System.Diagnostics;

namespace MelleTia
{
    namespace Modals
    {
        public partial class kGetLiveLat_LongResponseWithAUth
        {

            /// <summary>
            /// Each accessor here passes straight through to a backing field, so status, message,
            /// data and auth_code return exactly what was last assigned, with no trimming,
            /// defaulting or checks.
            /// </summary>
            public string status
            {
                get
                {
                    return statusValue;
                }
                set
                {
                    statusValue = value;
                }
            }
            public string message
            {
                get
                {
                    return messageValue;
                }
                set
                {
                    messageValue = value;
                }
            }

            /// <summary>
            /// Unlike the other envelopes, data is typed as object, so readers must test or cast
            /// the value before using its members; a wrong cast fails in the reader, not in this
            /// setter.
            /// </summary>
            public object data
            {
                get
                {
                    return dataValue;
                }
                set
                {
                    dataValue = value;
                }
            }

            /// <summary>
            /// auth_code is carried alongside status and message; nothing in this class reads,
            /// checks or clears it.
            /// </summary>
            public string auth_code
            {
                get
                {
                    return authCodeValue;
                }
                set
                {
                    authCodeValue = value;
                }
            }
        }

        /// <summary>
        /// Status and message start as empty strings, so a new instance returns "" rather than null
        /// for them until null is assigned explicitly.
        /// </summary>
        public class kGetLiveLat_LongResponse
        {


            /// <summary>
            /// Hiding the backing field keeps each value listed once in the debugger, under its
            /// property, instead of twice.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string statusValue = string.Empty;

            public string status
            {
                get
                {
                    return statusValue;
                }
                set
                {
                    statusValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;
            public string message
            {
                get
                {
                    return messageValue;
                }
                set
                {
                    messageValue = value;
                }
            }

            /// <summary>
            /// data starts null and stays null until assigned, so a response that never received a
            /// payload leaves it null; callers must check it before reading kGetLiveLat_LongData
            /// members.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private kGetLiveLat_LongData dataValue = null;

            public kGetLiveLat_LongData data
            {
                get
                {
                    return dataValue;
                }
                set
                {
                    dataValue = value;
                }
            }
        }
        /// <summary>
        /// Every field starts as an empty string, so a registration value that was never set reads
        /// as "" rather than null.
        /// </summary>
        public class RegistrationData
        {


            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string joinUrlValue = string.Empty;
            public string join_url
            {
                get
                {
                    return joinUrlValue;
                }
                set
                {
                    joinUrlValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string registrantIdValue = string.Empty;
            public string registrant_id
            {
                get
                {
                    return registrantIdValue;
                }
                set
                {
                    registrantIdValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string tkValue = string.Empty;
            public string tk
            {
                get
                {
                    return tkValue;
                }
                set
                {
                    tkValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string emailValue = string.Empty;
            public string email
            {
                get
                {
                    return emailValue;
                }
                set
                {
                    emailValue = value;
                }
            }
            /// <summary>
            /// registered is kept as text, not a bool, so callers have to compare its string value
            /// rather than test it as a flag.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string registeredValue = string.Empty;
            public string registered
            {
                get
                {
                    return registeredValue;
                }
                set
                {
                    registeredValue = value;
                }
            }
            /// <summary>
            /// zak_token and zoom_token are separate fields; setting one leaves the other
            /// unchanged.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string zakTokenValue = string.Empty;
            public string zak_token
            {
                get
                {
                    return zakTokenValue;
                }
                set
                {
                    zakTokenValue = value;
                }
            }
            /// <summary>
            /// Declared without an access modifier, which in C# makes a class field private, the
            /// same as the fields marked private above.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string zoomTokenValue = string.Empty;
            public string zoom_token { get { return zoomTokenValue; } set { zoomTokenValue = value; } }

        }

        /// <summary>
        /// Pairs a layer string and a percentage string with a list of SubjectList entries.
        /// </summary>
        public class Datalist
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string layerValue = string.Empty;

            public string layer
            {
                get
                {
                    return layerValue;
                }
                set
                {
                    layerValue = value;
                }
            }
            /// <summary>
            /// Each instance gets its own empty list, so callers can enumerate or add to list at
            /// once. The setter replaces the reference, and assigning null gives up that guarantee.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private List<Modals.SubjectList> listValue = new List<SubjectList>();

            public List<Modals.SubjectList> list
            {
                get
                {
                    return listValue;
                }
                set
                {
                    listValue = value;
                }
            }


            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string percentageValue=string.Empty;
            /// <summary>
            /// percentage is text, so any numeric use needs parsing by the caller; its default ""
            /// does not parse as a number.
            /// </summary>
            public string percentage { get { return percentageValue; } set {percentageValue=value;} }
        }

        /// <summary>
        /// Has the same layer-plus-list shape as Datalist, without percentage, and holds StreamList
        /// entries.
        /// </summary>
        public class streamdata
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string layerValue=string.Empty;

            public string layer
            {
                get
                {
                    return layerValue;
                }
                set
                {
                    layerValue = value;
                }
            }
            /// <summary>
            /// The setter swaps the list reference. Code still holding the previous list keeps that
            /// object and no longer sees changes made through list.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private List<Modals.StreamList> listValue= new List<StreamList>();

            public List<Modals.StreamList> list
            {
                get
                {
                    return listValue;
                }
                set
                {
                    listValue = value;
                }
            }

        }

        /// <summary>
        /// Has the same layer-plus-list shape, holding TopicList entries.
        /// </summary>
        public class topicdata
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string layerValue = string.Empty;

            public string layer
            {
                get
                {
                    return layerValue;
                }
                set
                {
                    layerValue = value;
                }
            }
            /// <summary>
            /// Starts as a fresh empty list per instance, so instances never share one list unless
            /// a caller assigns the same list to several.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private List<Modals.TopicList> listValue= new List<TopicList>();

            public List<Modals.TopicList> list
            {
                get
                {
                    return listValue;
                }
                set
                {
                    listValue = value;
                }
            }

        }
        /// <summary>
        /// Envelope of status, message and a PdfLayerthree payload, built like the other response
        /// classes in this namespace.
        /// </summary>
        public class GetPDFLayerthree
        {


            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string statusValue = string.Empty;

            public string status
            {
                get
                {
                    return statusValue;
                }
                set
                {
                    statusValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;
            public string message
            {
                get
                {
                    return messageValue;
                }
                set
                {
                    messageValue = value;
                }
            }

            /// <summary>
            /// Starts null; a caller reading data before it is assigned gets null, not an empty
            /// PdfLayerthree.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private PdfLayerthree dataValue = null;

            public PdfLayerthree data
            {
                get
                {
                    return dataValue;
                }
                set
                {
                    dataValue = value;
                }
            }
        }
        /// <summary>
        /// Holds an id and a validity value as strings; neither is parsed or checked here.
        /// </summary>
        public class validitylist
        {


            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string idValue = string.Empty;

            public string id
            {
                get
                {
                    return idValue;
                }
                set
                {
                    idValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string validityValue = string.Empty;
            public string validity { get { return validityValue; } set { validityValue = value; } }
        }
        /// <summary>
        /// Groups link, url, cid, token, type and is_video_log_enabled as independent strings, each
        /// starting empty.
        /// </summary>
        public class URLObject
        {


            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string linkValue = string.Empty;

            public string link
            {
                get
                {
                    return linkValue;
                }
                set
                {
                    linkValue = value;
                }
            }
            /// <summary>
            /// link and url are separate fields; nothing here derives one from the other or keeps
            /// them in step.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string urlValue = string.Empty;
            public string url
            {
                get
                {
                    return urlValue;
                }
                set
                {
                    urlValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string cidValue = string.Empty;
            public string cid
            {
                get
                {
                    return cidValue;
                }
                set
                {
                    cidValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string tokenValue = string.Empty;
            public string token
            {
                get
                {
                    return tokenValue;
                }
                set
                {
                    tokenValue = value;
                }
            }
            /// <summary>
            /// type is free text; this class does not restrict it to a fixed set of values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string typeValue = string.Empty;
            public string type
            {
                get
                {
                    return typeValue;
                }
                set
                {
                    typeValue = value;
                }
            }
            /// <summary>
            /// is_video_log_enabled is a string, not a bool, so callers must compare it as text;
            /// its default "" matches neither an enabled nor a disabled value they might test for.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string isVideoLogEnabledValue = string.Empty;
            public string is_video_log_enabled { get { return isVideoLogEnabledValue; } set { isVideoLogEnabledValue = value; } }
        }
        /// <summary>
        /// Envelope whose data is a URLObject; status and message start empty, data starts null.
        /// </summary>
        public class GetEncryptedURLPositiveResponse
        {


            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string statusValue = string.Empty;

            public string status
            {
                get
                {
                    return statusValue;
                }
                set
                {
                    statusValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;
            public string message
            {
                get
                {
                    return messageValue;
                }
                set
                {
                    messageValue = value;
                }
            }

            /// <summary>
            /// Until data is assigned, reading data.url or any other member throws a
            /// NullReferenceException, so check for null first.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private URLObject dataValue = null;

            public URLObject data
            {
                get
                {
                    return dataValue;
                }
                set
                {
                    dataValue = value;
                }
            }
        }
        /// <summary>
        /// One chat entry for display: sender id, name and image, text, date, a colour value and
        /// the course, subject, topic and video ids it relates to. Message_Time is an auto-property
        /// defaulting to 0, so an entry never given a time has the value 0.
        /// </summary>
        public class MessageDisplayerInfo
        {
            /// <summary>
            /// The message's date as a number, used to order what is shown.
            /// </summary>
            public double Message_Time { get; set; }


            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string userIdValue = string.Empty;

            public string UserID
            {
                get
                {
                    return userIdValue;
                }
                set
                {
                    userIdValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string userNameValue = string.Empty;

            public string UserName
            {
                get
                {
                    return userNameValue;
                }
                set
                {
                    userNameValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string messageValue = string.Empty;

            public string Message
            {
                get
                {
                    return messageValue;
                }
                set
                {
                    messageValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string userImageValue = string.Empty;

            public string UserImage
            {
                get
                {
                    return userImageValue;
                }
                set
                {
                    userImageValue = value;
                }
            }
            /// <summary>
            /// date is text held separately from Message_Time; nothing here keeps the two in step,
            /// so setting one leaves the other as it was.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string dateValue = string.Empty;

            public string date
            {
                get
                {
                    return dateValue;
                }
                set
                {
                    dateValue = value;
                }
            }
            /// <summary>
            /// The initial colour value comes from EmbeddedData.ReadInt32 with a fixed argument. As
            /// a field initializer, it runs once for every new instance, before any constructor
            /// body, and a caller can overwrite it through ColorAlter.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int colorAlterValue = EmbeddedData.ReadInt32(14576);

            public int ColorAlter
            {
                get
                {
                    return colorAlterValue;
                }
                set
                {
                    colorAlterValue = value;
                }
            }
            /// <summary>
            /// Name and UserName are independent fields; neither is filled from the other.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string nameValue = string.Empty;

            public string Name
            {
                get
                {
                    return nameValue;
                }
                set
                {
                    nameValue = value;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string typeValue = string.Empty;
            public string type
            {
                get
                {
                    return typeValue;
                }
                set
                {
                    typeValue = value;
                }
            }
            /// <summary>
            /// course_id, subject_id, topic_id and video_id are plain strings starting empty, and
            /// nothing here checks that they refer to each other.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string courseIdValue = string.Empty;
            public string course_id
            {
                get
                {
                    return courseIdValue;
                }
                set
                {
                    courseIdValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string subjectIdValue = string.Empty;
            public string subject_id
            {
                get
                {
                    return subjectIdValue;
                }
                set
                {
                    subjectIdValue = value;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string topicIdValue = string.Empty;
            public string topic_id
            {
                get
                {
                    return topicIdValue;
                }
                set
                {
                    topicIdValue = value;
                }
            }

            /// <summary>
            /// Like the other ids, video_id is stored exactly as assigned, with no format check.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string videoIdValue = string.Empty;
            public string video_id
            {
                get
                {
                    return videoIdValue;
                }
                set
                {
                    videoIdValue = value;
                }
            }

        }
    }
}
