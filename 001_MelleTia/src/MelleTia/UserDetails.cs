/*
 * Holds the backing values for a user's profile as private fields, so only members of this partial
 * class can reach them. Every value here, including counts, flags and times, is kept as a string
 * and starts empty rather than null, so an unset field reads as an empty string.
 */
namespace MelleTia
{
    namespace Modals
    {
        public partial class UserDetails
        {
            private string idValue = string.Empty;
            private string nameValue = string.Empty;
            private string profilePictureValue = string.Empty;
            private string emailValue = string.Empty;
            private string cCodeValue = string.Empty;
            private string mobileValue = string.Empty;
            /// <summary>
            /// Flags such as this one are stored as text, not bool, and no true or false spelling
            /// is fixed here, so compare the text itself.
            /// </summary>
            private string isSocialValue = string.Empty;
            private string socialTypeValue = string.Empty;
            private string socialTokkenValue = string.Empty;
            private string deviceTypeValue = string.Empty;
            private string deviceTokkenValue = string.Empty;
            private string damsTokkenValue = string.Empty;
            private string isCourseRegisterValue = string.Empty;
            /// <summary>
            /// Kept as raw text; no date format is applied or checked.
            /// </summary>
            private string creationTimeValue = string.Empty;
            /// <summary>
            /// Counts are strings, not numbers, so a caller must parse them, and the empty default
            /// makes int.Parse throw a FormatException.
            /// </summary>
            private string followersCountValue = string.Empty;
            private string followingCountValue = string.Empty;
            private string postCountValue = string.Empty;
            private string isPendriveValue = string.Empty;
            private string isLiveAgentValue = string.Empty;
            private string isModerateValue = string.Empty;
            private string isInstructorValue = string.Empty;
            private string isExpertValue = string.Empty;
            private string isMentorValue = string.Empty;
            private string expertTagIdValue = string.Empty;
            private string rewardPointsValue = string.Empty;
            private string userDetailText26 = string.Empty;
            private string emailSubscriptionValue = string.Empty;
            private string allowTaggingValue = string.Empty;
            private string designationValue = string.Empty;
            private string specialityValue = string.Empty;
            private string pdValidityValue = string.Empty;
            private string isPdUpdatedValue = string.Empty;
            private string isVideoUpdatedValue = string.Empty;
            private string langValue = string.Empty;
            private string expertFollowingValue = string.Empty;
            private string userDetailText36 = string.Empty;
        }
    }
}
