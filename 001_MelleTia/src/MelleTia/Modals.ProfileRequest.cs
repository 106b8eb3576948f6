/*
 * Plain data holders for user profile information: one class carries the fields of a profile
 * request, one holds course payment figures, and a partial class holds profile data for updating.
 * Every string member starts as an empty string rather than null, so a reader can compare or
 * concatenate any of them without a null check. Only two members, both in the payment class, take
 * their defaults from the Support helpers. Every other default is the empty string.
 */
namespace MelleTia
{
    namespace Modals
    {
        /// <summary>
        /// Every member is a string, including the date of birth, passing year, pincode and marks
        /// percentage. Values are stored exactly as given, and any parsing or range checks are left
        /// to the code that reads them.
        /// </summary>
        public class Profile_Request_Parameters
        {
            public string user_id { get; set; } = string.Empty;
            public string gender { get; set; } = string.Empty;
            public string category { get; set; } = string.Empty;
            public string dob { get; set; } = string.Empty;
            public string father_name { get; set; } = string.Empty;
            public string state { get; set; } = string.Empty;
            public string city { get; set; } = string.Empty;
            public string address { get; set; } = string.Empty;
            public string pincode { get; set; } = string.Empty;
            public string signature { get; set; } = string.Empty;
            public string id_proof { get; set; } = string.Empty;
            public string city_of_college { get; set; } = string.Empty;
            public string name_of_college { get; set; } = string.Empty;
            public string qualification { get; set; } = string.Empty;
            public string stream_id { get; set; } = string.Empty;
            public string passing_year { get; set; } = string.Empty;
            public string marks_percentage { get; set; } = string.Empty;
            public string stream { get; set; } = string.Empty;
            public string course { get; set; } = string.Empty;
            public string exam { get; set; } = string.Empty;
            public string batch_type { get; set; } = string.Empty;
            public string batch_details { get; set; } = string.Empty;
        }

        /// <summary>
        /// The amounts mix types: course_price and paid_amount are strings, due_amount is an int,
        /// and transfer_amount is an untyped object. A caller comparing or summing them must
        /// convert them first.
        /// </summary>
        public class DuePaymentInfo
        {
            public string course_price { get; set; } = string.Empty;
            public string paid_amount { get; set; } = string.Empty;
            /// <summary>
            /// This initializer runs once for each constructed instance, reading the default
            /// through Support.EmbeddedData instead of using a literal.
            /// </summary>
            public int due_amount { get; set; } = Support.EmbeddedData.ReadInt32(14592);
            /// <summary>
            /// Each new instance is given the same SharedStateHolder.SharedState value. If that
            /// value is a reference object, all instances point to it until the property is
            /// reassigned.
            /// </summary>
            public object transfer_amount { get; set; } = Support.SharedStateHolder.SharedState;
        }

        public partial class Update_Profile_Data
        {
            /// <summary>
            /// These private fields are separate from the public properties with similar names,
            /// such as city and course. Setting one never changes the other.
            /// </summary>
            private string exam3 = string.Empty;
            private string batchType = string.Empty;
            private string stream3 = string.Empty;
            private string batchDetails = string.Empty;
            private string qualification3 = string.Empty;
            private string streamId = string.Empty;
            private string nameOfCollege = string.Empty;
            private string cityOfCollege = string.Empty;
            private string passingYear = string.Empty;
            private string marksPercentage = string.Empty;
            private string cityNameValue = string.Empty;
            private string legacyComments = string.Empty;
            private string collegeNameValue = string.Empty;
            /// <summary>
            /// Unlike the fields around it, this one is typed object and starts from the shared
            /// state value instead of an empty string.
            /// </summary>
            private object streamNameValue = Support.SharedStateHolder.SharedState;
            private string categoryNameValue = string.Empty;

            /// <summary>
            /// id and user_id are independent strings. Nothing here links them or requires either
            /// one to be non-empty.
            /// </summary>
            public string id { get; set; } = string.Empty;
            public string user_id { get; set; } = string.Empty;
            public string is_doubt_expert { get; set; } = string.Empty;
            public string doubt_expert_tag_id { get; set; } = string.Empty;
            public string earn_user_type { get; set; } = string.Empty;
            public string earn_coin_per_answer { get; set; } = string.Empty;
            public string earn_require_per_answer { get; set; } = string.Empty;
            public string name_privacy { get; set; } = string.Empty;
            public string gender { get; set; } = string.Empty;
            public string category { get; set; } = string.Empty;
            public string dob { get; set; } = string.Empty;
            public string father_name { get; set; } = string.Empty;
            public string state { get; set; } = string.Empty;
            public string city { get; set; } = string.Empty;
            public string address { get; set; } = string.Empty;
            public string pincode { get; set; } = string.Empty;
            public string picture { get; set; } = string.Empty;
            public string signature { get; set; } = string.Empty;
            public string id_proof { get; set; } = string.Empty;
            public string course { get; set; } = string.Empty;
        }
    }
}
