/*
 * Plain data models for an API client: an enum, profile-update and response shapes, location and
 * system reports, video resume info and admit-card request parameters. None of the types holds
 * logic beyond property accessors. Their lower snake_case property names are what Newtonsoft.Json
 * matches to JSON keys by default, so renaming a property changes what is sent or read. Most
 * string properties start as string.Empty, so an object sent with fields left unset carries empty
 * strings rather than nulls.
 */
using Newtonsoft.Json;
using RestSharp;
using System.Linq.Expressions;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Windows;
using Newtonsoft.Json.Linq;


namespace MelleTia
{
    namespace Modals
    {
        #region

        /// <summary>
        /// Members get the default underlying values 0, 1 and 2 in declaration order, so inserting
        /// or reordering members changes any stored or numerically serialized value.
        /// </summary>
        public enum LiveClassLocationUpdate
        {
            In,
            Middle,
            Out
        }

        #endregion

        #region Class Update_Profile_Data
        public partial class Update_Profile_Data
        {
            /// <summary>
            /// Each property only forwards to a backing field, with no validation or conversion in
            /// either direction.
            /// </summary>
            public string exam { get => exam3; set => exam3 = value; }
            public string batch_type { get => batchType; set => batchType = value; }
            public string stream { get => stream3; set => stream3 = value; }
            public string batch_details { get => batchDetails; set => batchDetails = value; }
            public string qualification { get => qualification3; set => qualification3 = value; }
            public string stream_id { get => streamId; set => streamId = value; }
            public string name_of_college { get => nameOfCollege; set => nameOfCollege = value; }
            public string city_of_college { get => cityOfCollege; set => cityOfCollege = value; }
            public string passing_year { get => passingYear; set => passingYear = value; }
            public string marks_percentage { get => marksPercentage; set => marksPercentage = value; }
            public string city_name { get => cityNameValue; set => cityNameValue = value; }
            /// <summary>
            /// state_name reads and writes legacyComments, so any code that sets that field also
            /// changes the state name that gets serialized.
            /// </summary>
            public string state_name { get => legacyComments; set => legacyComments = value; }
            public string college_name { get => collegeNameValue; set => collegeNameValue = value; }
            /// <summary>
            /// Typed as object, so a JSON string, number or nested object deserializes here without
            /// failing, and callers must check its runtime type before use.
            /// </summary>
            public object stream_name { get => streamNameValue; set => streamNameValue = value; }
            public string category_name { get => categoryNameValue; set => categoryNameValue = value; }

        }
        #endregion

        #region Class Update_Profile_Response
        /// <summary>
        /// data and error start null, so callers must null-check data before reading profile fields
        /// from a reply that carries none.
        /// </summary>
        public class Update_Profile_Response
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public Update_Profile_Data data { get; set; } = null;
            public string is_ios_price { get; set; } = string.Empty;
            public object error { get; set; } = null;
        }
        #endregion

        #region Location_Information
        /// <summary>
        /// Coordinates are kept as text, so lat and lng are sent exactly as given, with no numeric
        /// range checks.
        /// </summary>
        public class Location_Information
        {
            public string lat { get; set; } = string.Empty;
            public string lng { get; set; } = string.Empty;
            public string ip { get; set; } = string.Empty;
            public string manufacturer { get; set; } = string.Empty;
            public string device_model { get; set; } = string.Empty;
            public string os_version { get; set; } = string.Empty;
            /// <summary>
            /// drm_info stays null unless assigned, so callers must set it before it can carry DRM
            /// details.
            /// </summary>
            public DRM drm_info { get; set; } = null;
        }

        #region DRM
        public class DRM
        {
            public string drm { get; set; } = string.Empty;
            public string meta { get; set; } = string.Empty;
            public string system { get; set; } = string.Empty;
        }

        #endregion

        #endregion

        #region System_Information
        /// <summary>
        /// Carries the same location and device fields as Location_Information but drops drm_info
        /// and adds os, ram, processor and gpu, all as text.
        /// </summary>
        public class System_Information
        {
            public string lat { get; set; } = string.Empty;
            public string lng { get; set; } = string.Empty;
            public string ip { get; set; } = string.Empty;
            public string manufacturer { get; set; } = string.Empty;
            public string device_model { get; set; } = string.Empty;
            public string os_version { get; set; } = string.Empty;
            public string os { get; set; } = string.Empty;
            public string ram { get; set; } = string.Empty;
            public string processor { get; set; } = string.Empty;
            public string gpu { get; set; } = string.Empty;
        }
        #endregion

        #region Resume_Video_Info
        public class Resume_Video_Info
        {
            public string video_id { get; set; } = string.Empty;
            public string course_id { get; set; } = string.Empty;
            /// <summary>
            /// The playback position is a string, so callers must parse it before doing arithmetic
            /// on it.
            /// </summary>
            public string last_played_seconds { get; set; } = string.Empty;
        }
        #endregion

        #region Admit_Card_File_Detail
        public class Admit_Card_File_Detail
        {
            public string image { get; set; } = string.Empty;
        }
        #endregion

        #region Admit_Card_Request_Parms
        /// <summary>
        /// Admit-card request parameters, every one a string defaulting to empty; detail is free
        /// text with no shape imposed here.
        /// </summary>
        public class Admit_Card_Request_Parms
        {
            public string user_id { get; set; } = string.Empty;
            public string course_id { get; set; } = string.Empty;
            public string type { get; set; } = string.Empty;
            public string roll_no { get; set; } = string.Empty;
            public string detail { get; set; } = string.Empty;
        }
        #endregion

        #region Admit_Card_Cancel_Request_Parms
        /// <summary>
        /// Shares user_id, course_id and type with Admit_Card_Request_Parms but replaces roll_no
        /// and detail with a single message.
        /// </summary>
        public class Admit_Card_Cancel_Request_Parms
        {
            public string user_id { get; set; } = string.Empty;
            public string course_id { get; set; } = string.Empty;
            public string type { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
        }
        #endregion
    }
}
