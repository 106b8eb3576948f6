/*
 * Data model classes hold course and tile details as plain mutable properties, mostly strings.
 * Basic exposes named properties that read and write numbered backing fields, so each name is an
 * alias over one field. Tile, basicdetails and StreamWiseDetail initialize every property to an
 * empty string, zero or an empty list, so a fresh instance has no null there.
 * Basic.stream_wise_detail and basicdetails.stream_wise_detail both hold lists of
 * StreamWiseDetail, linking the summary types to per-stream entries.
 */
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public partial class Basic
        {
            /// <summary>
            /// Each property has no logic of its own: getting or setting it reads or writes the
            /// matching field, so tags and basicUnmapped1 always hold the same value.
            /// </summary>
            public string tags { get => basicUnmapped1; set => basicUnmapped1 = value; }
            public string offer_note { get => basicUnmapped2; set => basicUnmapped2 = value; }
            public string validity_type { get => basicUnmapped3; set => basicUnmapped3 = value; }
            public string mrp { get => basicUnmapped4; set => basicUnmapped4 = value; }
            public string course_sp { get => basicUnmapped5; set => basicUnmapped5 = value; }
            public string registration_fee { get => basicUnmapped6; set => basicUnmapped6 = value; }
            public string payment_mode { get => basicUnmapped7; set => basicUnmapped7 = value; }
            /// <summary>
            /// installment_id and installment_meta are typed object, unlike the string properties
            /// around them, so they accept values of any type and callers must check or cast before
            /// use.
            /// </summary>
            public object installment_id { get => basicUnmapped8; set => basicUnmapped8 = value; }
            public object installment_meta { get => basicUnmapped9; set => basicUnmapped9 = value; }
            public string commencement_date { get => basicUnmapped10; set => basicUnmapped10 = value; }
            public string progress_bar { get => basicUnmapped11; set => basicUnmapped11 = value; }

            public string validity { get => basicUnmapped12; set => basicUnmapped12 = value; }

            public string title_description { get => basicUnmapped13; set => basicUnmapped13 = value; }
            public string publish { get => basicUnmapped14; set => basicUnmapped14 = value; }
            /// <summary>
            /// The getter returns the same list reference stored in basicStreamDetails, so adding
            /// entries through this property changes that field's list too.
            /// </summary>
            public List<StreamWiseDetail> stream_wise_detail { get => basicStreamDetails; set => basicStreamDetails = value; }

        }

        public class Tile
        {
            /// <summary>
            /// With these defaults a new Tile has an empty name, type and code, a count of 0 and an
            /// empty list instead of nulls.
            /// </summary>
            public string tile_name { get; set; } = string.Empty;
            public string type { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            /// <summary>
            /// count is set independently of list, so nothing here keeps it equal to list.Count; a
            /// tile with three items in list can still report 0.
            /// </summary>
            public int count { get; set; } = 0;
            /// <summary>
            /// Items are held as object, so elements of different types can be mixed and must be
            /// cast when read.
            /// </summary>
            public List<object> list { get; set; } = new List<object>();
        }

        public class basicdetails
        {
            public string id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string course_attribute { get; set; } = string.Empty;
            public string l_text { get; set; } = string.Empty;
            public string r_text { get; set; } = string.Empty;
            public string color_code { get; set; } = string.Empty;
            public string revert_api { get; set; } = string.Empty;

            public string image_icon { get; set; } = string.Empty;
            public string desc_header_image { get; set; } = string.Empty;
            /// <summary>
            /// mrp and validity here are separate from Basic's properties of the same names;
            /// changing one does not change the other.
            /// </summary>
            public string mrp { get; set; } = string.Empty;
            public string course { get; set; } = string.Empty;
            public string validity { get; set; } = string.Empty;
            public string description { get; set; } = string.Empty;
            /// <summary>
            /// Starts as an empty list, so callers can enumerate it without a null check unless
            /// null is assigned later.
            /// </summary>
            public List<Modals.StreamWiseDetail> stream_wise_detail { get; set; } = new List<Modals.StreamWiseDetail>();

        }

        public partial class StreamWiseDetail
        {

            /// <summary>
            /// valid_to and valid_from are declared object yet start as empty strings, so they hold
            /// a string until assigned and may hold any other type afterwards.
            /// </summary>
            public object valid_to { get; set; } = string.Empty;
            public object valid_from { get; set; } = string.Empty;
            public string id { get; set; } = string.Empty;
            public string introduction { get; set; } = string.Empty;
            public string intro_bullets { get; set; } = string.Empty;
            public string notes { get; set; } = string.Empty;
            public string gst_include { get; set; } = string.Empty;
            public string commencement { get; set; } = string.Empty;
            public string validity_type { get; set; } = string.Empty;
            public string validity { get; set; } = string.Empty;
            public string course_sp { get; set; } = string.Empty;
            public string txn_id { get; set; } = string.Empty;
            public string mrp { get; set; } = string.Empty;
            public string course_id { get; set; } = string.Empty;
            public string stream_id { get; set; } = string.Empty;
            public string duration { get; set; } = string.Empty;
            public string is_purchased { get; set; } = string.Empty;
            public string purchased_time { get; set; } = string.Empty;
            public string teacher { get; set; } = string.Empty;

            /// <summary>
            /// These private fields start as empty strings, and demoShow as 0, so none of them is
            /// null before its first assignment.
            /// </summary>
            private object reservedValue = string.Empty;
            private string reservedTextOne = string.Empty;
            private string isDemoAvailable = string.Empty;
            private string demoTotalTime = string.Empty;
            private string demoVideoId = string.Empty;
            private string demoTimeLeft = string.Empty;
            private string demoSubjectId = string.Empty;
            private string demoSubjectTitle = string.Empty;
            private string demoSlotStart = string.Empty;
            private string demoSlotEnd = string.Empty;
            private int demoShow = 0;
            private string isLive = string.Empty;
            private string isExpired = string.Empty;

        }
    }
}
