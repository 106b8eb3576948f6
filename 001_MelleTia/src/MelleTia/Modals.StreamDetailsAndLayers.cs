/*
 * Data holders for batch and stream listings, with no logic beyond getting and setting values.
 * StreamWiseDetail exposes snake_case properties that each read and write one of its fields, so
 * both names reach the same stored value. tilesdetails, LayerOne and LayerThree are standalone
 * classes whose properties start with default values instead of null.
 */
using System.Collections.Generic;
using System.Windows;

namespace MelleTia
{
    namespace Modals
    {
        #region Batch
        public partial class StreamWiseDetail
        {
            /// <summary>
            /// Typed as object, unlike the string name properties, so any value is stored as given
            /// and readers must cast or convert it themselves.
            /// </summary>
            public object teacher_name
            {
                get => reservedValue;
                set => reservedValue = value;
            }
            /// <summary>
            /// Each accessor only forwards to its field with no validation or conversion, so a
            /// value set here is exactly what the field holds.
            /// </summary>
            public string stream_name
            {
                get => reservedTextOne;
                set => reservedTextOne = value;
            }
            /// <summary>
            /// Flags such as is_demo_available, is_live and is_expired are strings rather than
            /// bools, so callers test them by comparing text.
            /// </summary>
            public string is_demo_available
            {
                get => isDemoAvailable;
                set => isDemoAvailable = value;
            }
            public string demo_total_time
            {
                get => demoTotalTime;
                set => demoTotalTime = value;
            }
            public string demo_video_id
            {
                get => demoVideoId;
                set => demoVideoId = value;
            }
            public string demo_time_left
            {
                get => demoTimeLeft;
                set => demoTimeLeft = value;
            }
            public string demo_subject_id
            {
                get => demoSubjectId;
                set => demoSubjectId = value;
            }
            public string demo_subject_title
            {
                get => demoSubjectTitle;
                set => demoSubjectTitle = value;
            }
            public string demo_slot_start
            {
                get => demoSlotStart;
                set => demoSlotStart = value;
            }
            public string demo_slot_end
            {
                get => demoSlotEnd;
                set => demoSlotEnd = value;
            }
            /// <summary>
            /// demo_show is the only int-typed property in this class, so it holds a number while
            /// the other demo values are text.
            /// </summary>
            public int demo_show
            {
                get => demoShow;
                set => demoShow = value;
            }
            public string is_live
            {
                get => isLive;
                set => isLive = value;
            }
            public string is_expired
            {
                get => isExpired;
                set => isExpired = value;
            }
        }

        /// <summary>
        /// Every property is initialized to an empty string, so a new instance has no null members
        /// until one is explicitly set to null.
        /// </summary>
        public class tilesdetails
        {
            public string id { get; set; } = string.Empty;
            public string type_name { get; set; } = string.Empty;
            public string type { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            public string count { get; set; } = string.Empty;
            public string revert_api { get; set; } = string.Empty;
        }

        public class LayerOne
        {
            public string id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string image_icon { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            public string video_type { get; set; } = string.Empty;
            public string is_live { get; set; } = string.Empty;
            /// <summary>
            /// Starts as an empty list rather than null, so a fresh instance can be iterated or
            /// given Total items without a null check.
            /// </summary>
            public List<Total> total { get; set; } = new List<Total>();
            public string node_chat { get; set; } = string.Empty;
            public string live_status { get; set; } = string.Empty;
        }

        /// <summary>
        /// Uses the same empty-string defaults as LayerOne but has no list property, so every
        /// member is a plain string.
        /// </summary>
        public class LayerThree
        {
            public string id { get; set; } = string.Empty;
            public string file_url { get; set; } = string.Empty;
            public string token { get; set; } = string.Empty;
            public string thumbnail_url { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string description { get; set; } = string.Empty;
            public string file_type { get; set; } = string.Empty;
            public string video_type { get; set; } = string.Empty;
            public string is_locked { get; set; } = string.Empty;
            public string is_live { get; set; } = string.Empty;
            public string chat_node { get; set; } = string.Empty;
            public string live_status { get; set; } = string.Empty;
        }
        #endregion


    }
}
