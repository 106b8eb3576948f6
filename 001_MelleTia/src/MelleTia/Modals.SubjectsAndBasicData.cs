/*
 * Plain data classes for subjects with their topics and streams, and for a course's basic data,
 * with no logic beyond default values. Every string property starts as an empty string and every
 * list or array starts empty, so a new object can be read without null checks; only
 * BasicData.basic starts as null. SubjectList holds lists of TopicList and StreamList, and
 * TopicList reaches its stream list through a property backed by the streamList field.
 */
using System;
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public partial class TopicList
        {
            /// <summary>
            /// The getter and setter use streamList directly, so setting null stores null and no
            /// copy is made; every caller shares the same list instance.
            /// </summary>
            public List<StreamList> stream_list
            {
                get => streamList;
                set => streamList = value;
            }
        }

        public class SubjectList
        {
            public string id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string image_icon { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            public string video_type { get; set; } = string.Empty;
            /// <summary>
            /// Flags such as is_live and live_status are held as strings, so callers must compare
            /// exact text rather than test a bool.
            /// </summary>
            public string is_live { get; set; } = string.Empty;
            public List<Total> total { get; set; } = new List<Total>();
            public string node_chat { get; set; } = string.Empty;
            public string live_status { get; set; } = string.Empty;
            /// <summary>
            /// Topics and streams are kept in separate lists, and this class keeps no link between
            /// them.
            /// </summary>
            public List<TopicList> topic_list { get; set; } = new List<TopicList>();
            public List<StreamList> stream_list { get; set; } = new List<StreamList>();
        }

        public class BasicData
        {
            /// <summary>
            /// Unlike the other members this one is nullable and null by default, so check it
            /// before reading any Basic field.
            /// </summary>
            public Basic? basic { get; set; } = null;
            public List<Tile> tiles { get; set; } = new List<Tile>();
            public string is_purchased { get; set; } = string.Empty;
            public string is_profile_complete { get; set; } = string.Empty;
            public string is_admit_card { get; set; } = string.Empty;
            public string is_admit_required { get; set; } = string.Empty;
            public string admit_end_date { get; set; } = string.Empty;
            public string admit_start_date { get; set; } = string.Empty;
            public string admit_card_message { get; set; } = string.Empty;
            /// <summary>
            /// Array.Empty returns a shared zero-length array, so an empty questions list allocates
            /// nothing.
            /// </summary>
            public string[] questions { get; set; } = Array.Empty<string>();
            public string subscription_code { get; set; } = string.Empty;
            public string buy_now_button_show { get; set; } = string.Empty;
        }

        public partial class Basic
        {
            public string id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string course_attribute { get; set; } = string.Empty;
            public string l_text { get; set; } = string.Empty;
            public string r_text { get; set; } = string.Empty;
            public string color_code { get; set; } = string.Empty;
            public string language { get; set; } = string.Empty;
            public string image_icon { get; set; } = string.Empty;
            public string stream_select { get; set; } = string.Empty;
            public string free_ids { get; set; } = string.Empty;
            public string intro_bullets { get; set; } = string.Empty;
            public string language_select { get; set; } = string.Empty;
            public string desc_header_image { get; set; } = string.Empty;
            public string features { get; set; } = string.Empty;
            public string duration { get; set; } = string.Empty;
            public string stream_offered { get; set; } = string.Empty;
            public string gst_include { get; set; } = string.Empty;
            public string fee_note { get; set; } = string.Empty;
            public string normal_note { get; set; } = string.Empty;
            public string detail_heading { get; set; } = string.Empty;
            /// <summary>
            /// Declared as object but set to a string by default, so readers must check the runtime
            /// type before casting.
            /// </summary>
            public object is_chat { get; set; } = string.Empty;

            /// <summary>
            /// The private defaults follow the public ones: each string field starts empty, and the
            /// two object fields also start as an empty string.
            /// </summary>
            private string basicUnmapped1 = string.Empty;
            private string basicUnmapped2 = string.Empty;
            private string basicUnmapped3 = string.Empty;
            private string basicUnmapped4 = string.Empty;
            private string basicUnmapped5 = string.Empty;
            private string basicUnmapped6 = string.Empty;
            private string basicUnmapped7 = string.Empty;
            private object basicUnmapped8 = string.Empty;
            private object basicUnmapped9 = string.Empty;
            private string basicUnmapped10 = string.Empty;
            private string basicUnmapped11 = string.Empty;
            private string basicUnmapped12 = string.Empty;
            private string basicUnmapped13 = string.Empty;
            private string basicUnmapped14 = string.Empty;
            /// <summary>
            /// Starts as an empty list, so code in the class can add StreamWiseDetail items without
            /// creating the list first.
            /// </summary>
            private List<StreamWiseDetail> basicStreamDetails = new List<StreamWiseDetail>();
        }
    }
}
