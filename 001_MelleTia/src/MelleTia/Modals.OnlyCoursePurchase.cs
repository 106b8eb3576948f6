using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        /// <summary>
        /// Top-level wrapper for the list of purchased courses.
        /// </summary>
        public class WholeCourseData
        {
            /// <summary>
            /// Starts as an empty list so a response without course_list leaves zero courses rather
            /// than null; an explicit JSON null would still overwrite it.
            /// </summary>
            public List<CourseList> course_list { get; set; } = new List<CourseList>();
        }

        /// <summary>
        /// One purchased course with its pricing, validity, dates, invoice, payment and subject
        /// details.
        /// </summary>
        public class CourseList
        {
            /// <summary>
            /// Every field is a string that defaults to empty, so an absent field reads as an empty
            /// string and numeric or flag values must be parsed by the caller.
            /// </summary>
            public string id { get; set; } = string.Empty;
            public string stream_id { get; set; } = string.Empty;
            public string title { get; set; } = string.Empty;
            public string course_attribute { get; set; } = string.Empty;
            public string stream_offered { get; set; } = string.Empty;
            public string duration { get; set; } = string.Empty;
            public string validity_type { get; set; } = string.Empty;
            public string validity { get; set; } = string.Empty;
            public string invoice_no { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;
            public string my_course_note { get; set; } = string.Empty;
            public string redirection_course_id { get; set; } = string.Empty;
            public string upcoming_date { get; set; } = string.Empty;
            /// <summary>
            /// Genral cover Image
            /// </summary>
            public string cover_image { get; set; } = string.Empty;
            /// <summary>
            /// detail screen medium size image
            /// </summary>
            public string desc_header_image { get; set; } = string.Empty;
            public string crnm_validity { get; set; } = string.Empty;
            /// <summary>
            /// Prices arrive as text, so comparing mrp with course_sp needs a numeric parse first;
            /// an empty value will not parse.
            /// </summary>
            public string mrp { get; set; } = string.Empty;
            public string course_sp { get; set; } = string.Empty;
            public string gst_include { get; set; } = string.Empty;
            public string color_code { get; set; } = string.Empty;
            public string commencement_date { get; set; } = string.Empty;
            /// <summary>
            /// tags using multiple course
            /// </summary>
            public string tags { get; set; } = string.Empty;
            public string start_days { get; set; } = string.Empty;
            public string end_days { get; set; } = string.Empty;
            public string offer_note { get; set; } = string.Empty;
            /// <summary>
            /// Flags like is_live and is_expire are held as text, so checks compare strings such as
            /// "1" rather than booleans.
            /// </summary>
            public string is_live { get; set; } = string.Empty;
            public string is_expire { get; set; } = string.Empty;
            public string show_popup { get; set; } = string.Empty;
            public string hide_content { get; set; } = string.Empty;
            public string percentage { get; set; } = string.Empty;
            public string commencement { get; set; } = string.Empty;
            public string extend_validity { get; set; } = string.Empty;
            public string transaction_id { get; set; } = string.Empty;
            public string valid_from { get; set; } = string.Empty;
            public string valid_to { get; set; } = string.Empty;
            public string stream_name { get; set; } = string.Empty;
            public string skip_topic { get; set; } = string.Empty;
            /// <summary>
            /// course language
            /// </summary>
            public string language { get; set; } = string.Empty;
            /// <summary>
            /// course preference are 1 for English preference  and  2 for हिन्दी  or  3 Multi Language
            /// </summary>
            public string preference { get; set; } = string.Empty;
            /// <summary>
            /// 0 not expired  , 1 expired
            /// </summary>
            public string is_expired { get; set; } = string.Empty;
            /// <summary>
            /// for fulfill ranking remaining amount
            /// </summary>
            public string genrate_topup { get; set; } = string.Empty;
            /// <summary>
            /// for pass invoice URL
            /// </summary>
            public string invoice_show { get; set; } = string.Empty;
            /// <summary>
            /// visible if we can transfer that course with some another course 
            /// </summary>
            public string course_transfer { get; set; } = string.Empty;
            /// <summary>
            /// pay via paytm for campan offer pay option send value is  2
            /// </summary>
            public string pay_via { get; set; } = string.Empty;
            /// <summary>
            /// Unlike the other members this defaults to null, so callers must null-check it before
            /// reading any due payment detail.
            /// </summary>
            public DuePaymentInfo due_payment_info { get; set; } = null;
            public string is_profile_complete { get; set; } = string.Empty;
            /// <summary>
            /// Starts empty so a course with no subjects can be iterated without a null check.
            /// </summary>
            public List<SubjectList> subject_list { get; set; } = new List<SubjectList>();
            /// <summary>
            /// only using for replace normal subject list model to generate pdf
            /// </summary>
            public List<SubjectList> Pdf_subject_list { get; set; } = new List<SubjectList>();
        }

        public partial class Alldatadetails
        {
            private string detailsText = string.Empty;

            /// <summary>
            /// Null until filled, so code reading the basic information must check it first.
            /// </summary>
            public basicdetails basic { get; set; } = null;
            /// <summary>
            /// Starts empty so a detail view without tiles shows none instead of failing on null.
            /// </summary>
            public List<tilesdetails> tiles { get; set; } = new List<tilesdetails>();
        }
    }
}
