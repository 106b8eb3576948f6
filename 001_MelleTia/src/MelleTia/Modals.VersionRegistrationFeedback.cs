/*
 * Holds the shapes of server replies as plain classes with settable properties. Most envelopes
 * share status, message, a nullable data object, is_ios_price and an error list, and differ mainly
 * in the type of data they carry. Every string property starts as an empty string and every list
 * starts empty, so readers meet null only in the data objects and in anything a caller assigns.
 */
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public partial class UpdateRemainingTimePositiveServerResponse
        {
            public string status { get => statusValue; set => statusValue = value; }
            public string message { get => messageValue; set => messageValue = value; }
            /// <summary>
            /// data and result read the same stored value, so setting data also changes what result
            /// returns; result has no setter and cannot be assigned on its own.
            /// </summary>
            public RemainingTimeResponseData data { get => dataValue; set => dataValue = value; }
            /// <summary>
            /// The players read the reply's data under this name.
            /// </summary>
            public RemainingTimeResponseData result { get => dataValue; }
        }

        public class PDFInfo
        {
            public string name { get; set; } = string.Empty;
            public string URL { get; set; } = string.Empty;
        }

        public class VersionData
        {
            public string android { get; set; } = string.Empty;
            public string ios { get; set; } = string.Empty;
            public string windows { get; set; } = string.Empty;
            public string windows_url { get; set; } = string.Empty;
        }

        public class VersionInfoPositiveResponseFromServer
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            /// <summary>
            /// data stays null until a value is assigned, so callers must check it before reading
            /// the platform fields of VersionData.
            /// </summary>
            public VersionData? data { get; set; } = null;
            public string is_ios_price { get; set; } = string.Empty;
            public List<object> error { get; set; } = new List<object>();
        }

        public class BasicDataAPIResponce
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public BasicData? data { get; set; } = null;
            /// <summary>
            /// Here is_ios_price is an int that starts at 69420, while the version and feedback
            /// envelopes keep it as a string that starts empty. If no value is assigned, 69420
            /// remains.
            /// </summary>
            public int is_ios_price { get; set; } = 69420;
            public List<object> error { get; set; } = new List<object>();
        }

        public class Registration_Status_Data
        {
            public string is_profile_complete { get; set; } = string.Empty;
        }

        public class Registration_Status_Getting_Positive_Responce
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public Registration_Status_Data? data { get; set; } = null;
            public int is_ios_price { get; set; } = 69420;
            /// <summary>
            /// error is declared as IList here and as List in the other envelopes, though it starts
            /// as a List in each case.
            /// </summary>
            public IList<object> error { get; set; } = new List<object>();
        }

        public class Answer
        {
            public string option { get; set; } = string.Empty;
            /// <summary>
            /// weight is kept as a string, so any arithmetic on it needs parsing by the caller
            /// first.
            /// </summary>
            public string weight { get; set; } = string.Empty;
        }

        public class Question_list
        {
            public string id { get; set; } = string.Empty;
            public string question { get; set; } = string.Empty;
            public string category { get; set; } = string.Empty;
            public IList<Answer> answer { get; set; } = new List<Answer>();
            public string creation_time { get; set; } = string.Empty;
            public string modify_time { get; set; } = string.Empty;
        }

        public class Feedback_Data
        {
            public string feedback_trigger { get; set; } = string.Empty;
            public string feedback_time { get; set; } = string.Empty;
            public string category { get; set; } = string.Empty;
            public string overall_rating { get; set; } = string.Empty;
            public string is_mandatory { get; set; } = string.Empty;
            public string playstore { get; set; } = string.Empty;
            public string verbose_feedback { get; set; } = string.Empty;
            public string feedback_character { get; set; } = string.Empty;
            /// <summary>
            /// overall_rating, is_mandatory and this percentage are strings too, and callers must
            /// convert them before use.
            /// </summary>
            public string course_feedback_persentage { get; set; } = string.Empty;

            /// <summary>
            /// question_list starts as an empty list, so it can be iterated without a null check
            /// unless null is assigned.
            /// </summary>
            public List<Question_list> question_list { get; set; } = new List<Question_list>();
        }

        public class FeedbackPositiveRespnse
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            /// <summary>
            /// data defaults to null, as in the other envelopes.
            /// </summary>
            public Feedback_Data? data { get; set; } = null;
            public string is_ios_price { get; set; } = string.Empty;
            public List<object> error { get; set; } = new List<object>();
        }
    }
}
