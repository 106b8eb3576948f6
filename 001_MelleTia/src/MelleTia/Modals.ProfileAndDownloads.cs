/*
 * Plain data holders for a user profile, a profile-check response, a downloadable file entry and a
 * topic entry, each built from public properties over private backing fields. The classes contain
 * no logic and never call one another. The only links between them are that the response carries a
 * UserData in its data property and TopicList keeps a list of Total2. Every string backing field
 * starts as an empty string, so a fresh object reads back empty text rather than null until a
 * value is assigned. Values that look numeric, boolean or date-like are still held as text, so
 * code that compares or computes with them must parse them first.
 */
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        /// <summary>
        /// Holds a user's identity, personal, address, exam and college details, all as text except
        /// stream_name. Each setter stores the given value as is, with no validation or trimming.
        /// </summary>
        public class UserProfile
        {
            string idValue = string.Empty;
            public string id { get => idValue; set => idValue = value; }
            string userIdValue = string.Empty;
            public string user_id { get => userIdValue; set => userIdValue = value; }
            /// <summary>
            /// This flag is a string, not a bool, so any check on it compares text. The empty
            /// default matches neither a true nor a false spelling.
            /// </summary>
            string isDoubtExpertValue = string.Empty;
            public string is_doubt_expert { get => isDoubtExpertValue; set => isDoubtExpertValue = value; }
            string doubtExpertTagIdValue = string.Empty;
            public string doubt_expert_tag_id { get => doubtExpertTagIdValue; set => doubtExpertTagIdValue = value; }
            string earnUserTypeValue = string.Empty;
            public string earn_user_type { get => earnUserTypeValue; set => earnUserTypeValue = value; }
            /// <summary>
            /// Both earning values are strings that start empty. int.Parse would throw a
            /// FormatException on that default, so guard against empty input or use TryParse before
            /// any coin arithmetic.
            /// </summary>
            string earnCoinPerAnswerValue = string.Empty;
            public string earn_coin_per_answer { get => earnCoinPerAnswerValue; set => earnCoinPerAnswerValue = value; }
            string earnRequirePerAnswerValue = string.Empty;
            public string earn_require_per_answer { get => earnRequirePerAnswerValue; set => earnRequirePerAnswerValue = value; }
            string namePrivacyValue = string.Empty;
            public string name_privacy { get => namePrivacyValue; set => namePrivacyValue = value; }
            string genderValue = string.Empty;
            public string gender { get => genderValue; set => genderValue = value; }
            string categoryValue = string.Empty;
            public string category { get => categoryValue; set => categoryValue = value; }
            /// <summary>
            /// No date format is enforced here. Whatever text is assigned is kept unchanged, and
            /// the empty string is the starting value.
            /// </summary>
            string dobValue = string.Empty;
            public string dob { get => dobValue; set => dobValue = value; }
            string fatherNameValue = string.Empty;
            public string father_name { get => fatherNameValue; set => fatherNameValue = value; }
            string stateValue = string.Empty;
            public string state { get => stateValue; set => stateValue = value; }
            string cityValue = string.Empty;
            public string city { get => cityValue; set => cityValue = value; }
            string addressValue = string.Empty;
            public string address { get => addressValue; set => addressValue = value; }
            string pincodeValue = string.Empty;
            public string pincode { get => pincodeValue; set => pincodeValue = value; }
            string pictureValue = string.Empty;
            public string picture { get => pictureValue; set => pictureValue = value; }
            string signatureValue = string.Empty;
            public string signature { get => signatureValue; set => signatureValue = value; }
            string idProofValue = string.Empty;
            public string id_proof { get => idProofValue; set => idProofValue = value; }
            string courseValue = string.Empty;
            public string course { get => courseValue; set => courseValue = value; }
            string examValue = string.Empty;
            public string exam { get => examValue; set => examValue = value; }
            string batchTypeValue = string.Empty;
            public string batch_type { get => batchTypeValue; set => batchTypeValue = value; }
            string streamValue = string.Empty;
            public string stream { get => streamValue; set => streamValue = value; }
            string batchDetailsValue = string.Empty;
            public string batch_details { get => batchDetailsValue; set => batchDetailsValue = value; }
            string qualificationValue = string.Empty;
            public string qualification { get => qualificationValue; set => qualificationValue = value; }
            string streamIdValue = string.Empty;
            public string stream_id { get => streamIdValue; set => streamIdValue = value; }
            string nameOfCollegeValue = string.Empty;
            public string name_of_college { get => nameOfCollegeValue; set => nameOfCollegeValue = value; }
            string cityOfCollegeValue = string.Empty;
            public string city_of_college { get => cityOfCollegeValue; set => cityOfCollegeValue = value; }
            /// <summary>
            /// The passing year and marks percentage are stored as text too. Comparisons made on
            /// them as strings order by character, so "9" sorts after "85"; parse them first for
            /// numeric order.
            /// </summary>
            string passingYearValue = string.Empty;
            public string passing_year { get => passingYearValue; set => passingYearValue = value; }
            string marksPercentageValue = string.Empty;
            public string marks_percentage { get => marksPercentageValue; set => marksPercentageValue = value; }
            string cityNameValue = string.Empty;
            public string city_name { get => cityNameValue; set => cityNameValue = value; }
            string stateNameValue = string.Empty;
            public string state_name { get => stateNameValue; set => stateNameValue = value; }
            string collegeNameValue = string.Empty;
            public string college_name { get => collegeNameValue; set => collegeNameValue = value; }
            /// <summary>
            /// Unlike its neighbours, this property is typed object. It holds a string only until
            /// something else is assigned, so callers should check the runtime type before casting
            /// it.
            /// </summary>
            object streamNameValue = string.Empty;
            public object stream_name { get => streamNameValue; set => streamNameValue = value; }
            string categoryNameValue = string.Empty;
            public string category_name { get => categoryNameValue; set => categoryNameValue = value; }
        }

        /// <summary>
        /// Wraps one reply with a status, a message, a UserData payload, a text flag and an error
        /// value. Status and the flag are strings, so callers compare their text.
        /// </summary>
        public class UserData_Profile_Complete_Check_Response
        {
            string statusValue = string.Empty;
            public string status { get => statusValue; set => statusValue = value; }
            string messageValue = string.Empty;
            public string message { get => messageValue; set => messageValue = value; }
            /// <summary>
            /// data starts as null, unlike the other members. Code that reads data.anything on an
            /// instance where data was never set throws a NullReferenceException, so check it
            /// first.
            /// </summary>
            UserData dataValue = null;
            public UserData data { get => dataValue; set => dataValue = value; }
            string isIosPriceValue = string.Empty;
            public string is_ios_price { get => isIosPriceValue; set => isIosPriceValue = value; }
            /// <summary>
            /// error starts as a new plain object rather than null, so it is non-null on a fresh
            /// instance. Because the property is typed object, any value can be stored in it.
            /// </summary>
            object errorValue = new object();
            public object error { get => errorValue; set => errorValue = value; }
        }

        /// <summary>
        /// Describes one downloadable file by its url, name and size, each held as text that starts
        /// empty.
        /// </summary>
        public class VODFileDownloadInfo
        {
            string urlValue = string.Empty;
            public string url { get => urlValue; set => urlValue = value; }
            string nameValue = string.Empty;
            public string name { get => nameValue; set => nameValue = value; }
            /// <summary>
            /// The size is a string, so any byte count or display unit has to be parsed from it. An
            /// empty value parses to nothing.
            /// </summary>
            string sizeValue = string.Empty;
            public string size { get => sizeValue; set => sizeValue = value; }
        }

        public partial class TopicList
        {
            string idValue = string.Empty;
            public string id { get => idValue; set => idValue = value; }
            string titleValue = string.Empty;
            public string title { get => titleValue; set => titleValue = value; }
            string imageIconValue = string.Empty;
            public string image_icon { get => imageIconValue; set => imageIconValue = value; }
            string cCodeValue = string.Empty;
            public string c_code { get => cCodeValue; set => cCodeValue = value; }
            string videoTypeValue = string.Empty;
            public string video_type { get => videoTypeValue; set => videoTypeValue = value; }
            /// <summary>
            /// is_live and live_status are separate text fields. The class keeps no rule tying one
            /// to the other, so each must be read on its own.
            /// </summary>
            string isLiveValue = string.Empty;
            public string is_live { get => isLiveValue; set => isLiveValue = value; }
            /// <summary>
            /// total starts as an empty list, so a foreach over it on a fresh object runs zero
            /// times instead of throwing. Assigning null through the setter removes that guarantee.
            /// </summary>
            List<Total2> totalValue = new List<Total2>();
            public List<Total2> total { get => totalValue; set => totalValue = value; }
            string chatNodeValue = string.Empty;
            public string chat_node { get => chatNodeValue; set => chatNodeValue = value; }
            string liveStatusValue = string.Empty;
            public string live_status { get => liveStatusValue; set => liveStatusValue = value; }
            List<StreamList> streamList = new List<StreamList>();
          
        }
    }
}
