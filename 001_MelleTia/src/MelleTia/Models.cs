/*
 * Defines plain data classes with public get/set properties and no methods: a response envelope, a
 * user record with its token and preferences, a tree of subjects, topics and playable items, lists
 * of videos, PDFs, notes and notifications, and history entries. Content nests as SubjectList
 * holding TopicList entries, each holding StreamList items, which in turn hold VODFileDownloadInfo
 * entries; SubjectList also carries StreamList items directly. Nearly every scalar, including
 * counts, flags, times and sizes, is a string defaulting to string.Empty, and every list property
 * starts as an empty list, so readers can iterate without null checks. The exceptions are
 * Global_Responce, whose properties have no initialisers, and User_Data, whose two nested objects
 * start as null.
 */
using System.Collections.Generic;

namespace MelleTia
{
    namespace Models
    {
        /// <summary>
        /// No property here has an initialiser, so a new instance has status false and message,
        /// data, is_ios_price and error all null until they are assigned.
        /// </summary>
        public class Global_Responce
        {
            /// <summary>
            /// http responce status
            /// </summary>
            public bool status { get; set; }

            /// <summary>
            /// http response Messages
            /// </summary>
            public string message { get; set; }

            /// <summary>
            /// This property will have all the data returned by the API
            /// </summary>
            public object data { get; set; }

            /// <summary>
            /// Held as a string rather than a bool, so any test on it has to compare text; an unset
            /// value is null, not empty.
            /// </summary>
            public string is_ios_price { get; set; }

            /// <summary>
            /// Typed as object like data, so its shape is not fixed here and readers must inspect
            /// or convert it before use.
            /// </summary>
            public object error { get; set; }
        }

        /// <summary>
        /// Every string property defaults to string.Empty, so an unset field reads as "" rather
        /// than null; code checking whether a value was supplied should test for empty, not null.
        /// </summary>
        public class UserData
        {
            /// <summary>
            /// User's Unique id
            /// </summary>
            public string id { get; set; } = string.Empty;
            /// <summary>
            /// User's Name
            /// </summary>
            public string name { get; set; } = string.Empty;
            /// <summary>
            /// User's Profile Picture url
            /// </summary>
            public string profile_picture { get; set; } = string.Empty;
            /// <summary>
            /// User's Email Id
            /// </summary>
            public string email { get; set; } = string.Empty;
            /// <summary>
            /// User Password
            /// </summary>
            public string password { get; set; } = string.Empty;
            /// <summary>
            /// These members are kept under their names as they stand and, like the rest of the
            /// class, are strings that default to empty.
            /// </summary>
            public string m_pass { get; set; } = string.Empty;
            public string p_main { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            public string mobile { get; set; } = string.Empty;
            public string gender { get; set; } = string.Empty;
            /// <summary>
            /// User's Father Name
            /// </summary>
            public string father_name { get; set; } = string.Empty;
            /// <summary>
            /// User's College Name
            /// </summary>
            public string college_name { get; set; } = string.Empty;
            /// <summary>
            /// User's Graduation Percentage
            /// </summary>
            public string graduation_percent { get; set; } = string.Empty;
            /// <summary>
            /// Graduation Year
            /// </summary>
            public string graduation_year { get; set; } = string.Empty;
            /// <summary>
            /// Flag-like fields such as this one are strings, not bools, so callers compare their
            /// text; the empty default matches neither a true nor a false value.
            /// </summary>
            public string is_social { get; set; } = string.Empty;
            public string social_type { get; set; } = string.Empty;
            public string social_tokken { get; set; } = string.Empty;
            public string Devicetype { get; set; } = string.Empty;
            public string device_tokken { get; set; } = string.Empty;
            public string device_id { get; set; } = string.Empty;
            public string device_id_m { get; set; } = string.Empty;
            public string device_id_w { get; set; } = string.Empty;
            public string dams_tokken { get; set; } = string.Empty;
            public string is_course_register { get; set; } = string.Empty;
            /// <summary>
            /// User Registration Time
            /// </summary>
            public string creation_time { get; set; } = string.Empty;
            /// <summary>
            /// Counts are stored as text; arithmetic needs int.TryParse or similar, since int.Parse
            /// throws FormatException on the empty default.
            /// </summary>
            public string followers_count { get; set; } = string.Empty;
            /// <summary>
            /// count of your following
            /// </summary>
            public string following_count { get; set; } = string.Empty;
            public string post_count { get; set; } = string.Empty;
            public string otp { get; set; } = string.Empty;
            public string status { get; set; } = string.Empty;
            public string is_pendrive { get; set; } = string.Empty;
            public string is_live_agent { get; set; } = string.Empty;
            public string is_moderate { get; set; } = string.Empty;
            public string is_instructor { get; set; } = string.Empty;
            public string is_expert { get; set; } = string.Empty;
            public string video_permission { get; set; } = string.Empty;
            public string is_mentor { get; set; } = string.Empty;
            public string expert_tag_id { get; set; } = string.Empty;
            /// <summary>
            /// Defaults to a bare new object(), which has no members, so code must cast or convert
            /// it and cannot treat a non-null value as proof that a location was set.
            /// </summary>
            public object location { get; set; } = new object();
            public string reward_points { get; set; } = string.Empty;
            public string user_info { get; set; } = string.Empty;
            public string email_subscription { get; set; } = string.Empty;
            public string allow_tagging { get; set; } = string.Empty;
            public string designation { get; set; } = string.Empty;
            public string speciality { get; set; } = string.Empty;
            public string pd_validity { get; set; } = string.Empty;
            public string pd_deleted { get; set; } = string.Empty;
            public string is_pd_updated { get; set; } = string.Empty;
            public string is_video_updated { get; set; } = string.Empty;
            public string updated { get; set; } = string.Empty;
            public string lang { get; set; } = string.Empty;
            public string registration_no { get; set; } = string.Empty;
            public string id_proof_type { get; set; } = string.Empty;
            public string id_proof { get; set; } = string.Empty;
            public string address { get; set; } = string.Empty;
            public string city { get; set; } = string.Empty;
            public string pin_code { get; set; } = string.Empty;
            public string activation_code { get; set; } = string.Empty;
            public string activation_date { get; set; } = string.Empty;
            public string activate { get; set; } = string.Empty;
            public string login_device { get; set; } = string.Empty;
        }

        /// <summary>
        /// Its single cat_id shares a name and type with Stream.cat_id, but nothing in these
        /// classes links the two.
        /// </summary>
        public class Preferences
        {
            public string cat_id { get; set; } = string.Empty;
        }


        /// <summary>
        /// Groups the jwt string with the user record and preferences; unlike the other classes,
        /// both nested objects start as null.
        /// </summary>
        public class User_Data
        {
            /// <summary>
            /// jwt tokken
            /// </summary>
            public string jwt { get; set; } = string.Empty;
            /// <summary>
            /// Starts as null rather than an empty UserData, so callers must null-check before
            /// reading any field.
            /// </summary>
            public UserData user_data { get; set; } = null;
            /// <summary>
            /// Also null by default; check it before reading cat_id.
            /// </summary>
            public Preferences preferences { get; set; } = null;
        }

        /// <summary>
        /// Has the same two list properties as Video_PDF_Data, but the types are distinct, so an
        /// instance of one cannot be assigned to the other without copying.
        /// </summary>
        public class Subject_Stream_Data_Server_Response
        {
            public List<Stream> stream { get; set; } = new List<Stream>();
            public List<SubjectList> subject_list { get; set; } = new List<SubjectList>();
        }

        /// <summary>
        /// Pairs a display name with a cat_id string; both default to empty.
        /// </summary>
        public class Stream
        {
            public string name { get; set; } = string.Empty;
            public string cat_id { get; set; } = string.Empty;
        }

        /// <summary>
        /// Flat record with no nested lists; playtime, remaining_time and video_time are strings,
        /// so any duration math needs parsing first.
        /// </summary>
        public class VideoList
        {
            public string id { get; set; } = string.Empty;
            public string subject_id { get; set; } = string.Empty;
            public string thumbnail_url { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string file_unique_id { get; set; } = string.Empty;
            public string local_file_url { get; set; } = string.Empty;
            public string video_time { get; set; } = string.Empty;
            public string description { get; set; } = string.Empty;
            /// <summary>
            /// A string here, while the FileType enum below is a separate type; nothing in these
            /// classes converts between them.
            /// </summary>
            public string file_type { get; set; } = string.Empty;
            public string video_type { get; set; } = string.Empty;
            public string playtime { get; set; } = string.Empty;
            public string remaining_time { get; set; } = string.Empty;
        }

        /// <summary>
        /// Same flat shape as VideoList with file_size and page_count added, both as strings.
        /// </summary>
        public class PdfList
        {
            public string id { get; set; } = string.Empty;
            public string subject_id { get; set; } = string.Empty;
            public string thumbnail_url { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string file_url { get; set; } = string.Empty;
            public string local_file_url { get; set; } = string.Empty;
            public string file_size { get; set; } = string.Empty;
            public string page_count { get; set; } = string.Empty;
            public string description { get; set; } = string.Empty;
            public string file_type { get; set; } = string.Empty;
        }

        /// <summary>
        /// Backed by int values 0 to 3; Other is 0, so default(FileType) and an unassigned enum
        /// field both read as Other.
        /// </summary>
        public enum FileType
        {
            Other = 0, PDF = 1, PPT = 2, TXT = 3
        }

        /// <summary>
        /// Root of the content tree: it holds topics in topic_list, each with its own stream_list,
        /// plus a stream_list of its own, so walking all items means visiting both levels.
        /// </summary>
        public class SubjectList
        {
            public string id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string image_icon { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            public string video_type { get; set; } = string.Empty;
            public string is_live { get; set; } = string.Empty;
            public List<Total> total { get; set; } = new List<Total>();
            /// <summary>
            /// Named node_chat, while TopicList and StreamList use chat_node; code copying between
            /// them must map the names by hand.
            /// </summary>
            public string node_chat { get; set; } = string.Empty;
            public string live_status { get; set; } = string.Empty;
            public List<TopicList> topic_list { get; set; } = new List<TopicList>();
            /// <summary>
            /// Items placed directly on the subject, apart from those under topic_list; both lists
            /// start empty.
            /// </summary>
            public List<StreamList> stream_list { get; set; } = new List<StreamList>();
        }

        /// <summary>
        /// A count and text pair; count is a string, so parse it before summing.
        /// </summary>
        public class Total
        {
            public string count { get; set; } = string.Empty;
            public string text { get; set; } = string.Empty;
        }

        /// <summary>
        /// The leaf item of the content tree, reachable from SubjectList.stream_list or
        /// TopicList.stream_list; flags such as is_vod, is_locked and is_live are strings.
        /// </summary>
        public class StreamList
        {
            public string id { get; set; } = string.Empty;
            public string file_url { get; set; } = string.Empty;
            public string is_vod { get; set; } = string.Empty;
            public string token { get; set; } = string.Empty;
            public string thumbnail_url { get; set; } = string.Empty;
            /// <summary>
            /// Each entry gives a url, name and size for the item; the list starts empty, so an
            /// item with no entries still iterates cleanly.
            /// </summary>
            public List<VODFileDownloadInfo> encrypted_urls { get; set; } = new List<VODFileDownloadInfo>();
            public string title { get; set; } = string.Empty;
            public string description { get; set; } = string.Empty;
            public string file_type { get; set; } = string.Empty;
            public string video_type { get; set; } = string.Empty;
            public string is_locked { get; set; } = string.Empty;
            public string is_live { get; set; } = string.Empty;
            public string chat_node { get; set; } = string.Empty;
            public string live_status { get; set; } = string.Empty;
            public string playtime { get; set; } = string.Empty;
            public string remaining_time { get; set; } = string.Empty;
            public string live_on { get; set; } = string.Empty;
            /// <summary>
            /// Elements are plain object, so their shape is not fixed here and must be cast before
            /// use.
            /// </summary>
            public List<object> bookmark { get; set; } = new List<object>();
        }

        /// <summary>
        /// size is a string, so any comparison or total needs parsing first.
        /// </summary>
        public class VODFileDownloadInfo
        {
            public string url { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;
            public string size { get; set; } = string.Empty;
        }

        /// <summary>
        /// Middle level of the tree, between SubjectList and StreamList; it mirrors SubjectList but
        /// has no topic_list of its own.
        /// </summary>
        public class TopicList
        {
            public string id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string image_icon { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            public string video_type { get; set; } = string.Empty;
            public string is_live { get; set; } = string.Empty;
            /// <summary>
            /// Uses Total2, which has the same members as Total but is a separate type, so lists of
            /// the two cannot be swapped without copying.
            /// </summary>
            public List<Total2> total { get; set; } = new List<Total2>();
            public string chat_node { get; set; } = string.Empty;
            public string live_status { get; set; } = string.Empty;
            public List<StreamList> stream_list { get; set; } = new List<StreamList>();
        }

        public class Total2
        {
            public string count { get; set; } = string.Empty;
            public string text { get; set; } = string.Empty;
        }

        /// <summary>
        /// Same shape as Subject_Stream_Data_Server_Response: a stream list and a subject list,
        /// both empty by default.
        /// </summary>
        public class Video_PDF_Data
        {
            public List<Stream> stream { get; set; } = new List<Stream>();
            public List<SubjectList> subject_list { get; set; } = new List<SubjectList>();
        }

        /// <summary>
        /// One notification: its text and a creation_time held as a string.
        /// </summary>
        public class NotificationList
        {
            public string text { get; set; } = string.Empty;
            public string creation_time { get; set; } = string.Empty;
        }

        /// <summary>
        /// An important note with its id, title and subject_name.
        /// </summary>
        public class ImportantNote
        {
            public string id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string subject_name { get; set; } = string.Empty;
        }

        /// <summary>
        /// Bundles notifications and important notes; both lists start empty, so either can be
        /// enumerated without a null check.
        /// </summary>
        public class Notes_and_Notification_Data
        {
            public List<NotificationList> notification_list { get; set; } = new List<NotificationList>();
            public List<ImportantNote> important_notes { get; set; } = new List<ImportantNote>();
        }

        /// <summary>
        /// One history entry; view_time, start_time, end_time and remaining_time are strings, so
        /// ordering or subtracting them requires parsing.
        /// </summary>
        public class History
        {
            public string id { get; set; } = string.Empty;
            public string file_type { get; set; } = string.Empty;
            public string status { get; set; } = string.Empty;
            public string video_id { get; set; } = string.Empty;
            /// <summary>
            /// Kept as text like the other time fields; its format is not fixed by this class.
            /// </summary>
            public string view_time { get; set; } = string.Empty;
            public string start_time { get; set; } = string.Empty;
            public string end_time { get; set; } = string.Empty;
            public string remaining_time { get; set; } = string.Empty;
        }
    }
}
