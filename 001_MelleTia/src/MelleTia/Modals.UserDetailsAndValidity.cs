/*
 * Defines plain data holders for user details, validity updates, per-session video validation and
 * a business login reply, with no logic in any member. Replies that carry a status and message
 * also carry an error string array. The video validation reply nests a course's subjects, each
 * subject's topics and each topic's sessions. Apart from UserDetails and
 * BusinessLoginServerResponse.data, every member starts as an empty string, empty array or empty
 * list, so a freshly built object yields no nulls.
 */
using System;
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public partial class UserDetails
        {
            /// <summary>
            /// Each property reads and writes a backing field of this partial class, so setting the
            /// property or assigning the field changes the same value. Every value, including
            /// counts, flags and times, is a string that callers must parse themselves.
            /// </summary>
            public string id { get => idValue; set => idValue = value; }
            public string name { get => nameValue; set => nameValue = value; }
            public string profile_picture { get => profilePictureValue; set => profilePictureValue = value; }
            public string email { get => emailValue; set => emailValue = value; }
            public string c_code { get => cCodeValue; set => cCodeValue = value; }
            public string mobile { get => mobileValue; set => mobileValue = value; }
            public string is_social { get => isSocialValue; set => isSocialValue = value; }
            public string social_type { get => socialTypeValue; set => socialTypeValue = value; }
            public string social_tokken { get => socialTokkenValue; set => socialTokkenValue = value; }
            public string Devicetype { get => deviceTypeValue; set => deviceTypeValue = value; }
            public string device_tokken { get => deviceTokkenValue; set => deviceTokkenValue = value; }
            public string dams_tokken { get => damsTokkenValue; set => damsTokkenValue = value; }
            public string is_course_register { get => isCourseRegisterValue; set => isCourseRegisterValue = value; }
            public string creation_time { get => creationTimeValue; set => creationTimeValue = value; }
            public string followers_count { get => followersCountValue; set => followersCountValue = value; }
            public string following_count { get => followingCountValue; set => followingCountValue = value; }
            public string post_count { get => postCountValue; set => postCountValue = value; }
            public string is_pendrive { get => isPendriveValue; set => isPendriveValue = value; }
            public string is_live_agent { get => isLiveAgentValue; set => isLiveAgentValue = value; }
            public string is_moderate { get => isModerateValue; set => isModerateValue = value; }
            public string is_instructor { get => isInstructorValue; set => isInstructorValue = value; }
            public string is_expert { get => isExpertValue; set => isExpertValue = value; }
            public string is_mentor { get => isMentorValue; set => isMentorValue = value; }
            public string expert_tag_id { get => expertTagIdValue; set => expertTagIdValue = value; }
            public string reward_points { get => rewardPointsValue; set => rewardPointsValue = value; }
            /// <summary>
            /// user_info and user_likes break the naming pattern of the other backing fields and
            /// store into userDetailText26 and userDetailText36, so code that uses those fields
            /// directly sees the same values.
            /// </summary>
            public string user_info { get => userDetailText26; set => userDetailText26 = value; }
            public string email_subscription { get => emailSubscriptionValue; set => emailSubscriptionValue = value; }
            public string allow_tagging { get => allowTaggingValue; set => allowTaggingValue = value; }
            public string designation { get => designationValue; set => designationValue = value; }
            public string speciality { get => specialityValue; set => specialityValue = value; }
            public string pd_validity { get => pdValidityValue; set => pdValidityValue = value; }
            public string is_pd_updated { get => isPdUpdatedValue; set => isPdUpdatedValue = value; }
            public string is_video_updated { get => isVideoUpdatedValue; set => isVideoUpdatedValue = value; }
            public string lang { get => langValue; set => langValue = value; }
            public string expert_following { get => expertFollowingValue; set => expertFollowingValue = value; }
            public string user_likes { get => userDetailText36; set => userDetailText36 = value; }
        }

        public class PDValidityUpdatePositiveResponseFormServer
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            /// <summary>
            /// Array.Empty returns a shared zero-length array, so a reply with no data or errors
            /// reports Length 0 rather than null.
            /// </summary>
            public string[] data { get; set; } = Array.Empty<string>();
            public string[] error { get; set; } = Array.Empty<string>();
        }

        public class VideoValidationRequestResponseFromServer
        {
            /// <summary>
            /// course_name names the course whose subjects are listed below it.
            /// </summary>
            public string course_name { get; set; } = string.Empty;

            /// <summary>
            /// Walking subject_list, then each entry's Topics, then each topic's Sessions reaches
            /// every session in the reply.
            /// </summary>
            public IList<Subjects> subject_list { get; set; } = new List<Subjects>();
        }

        public class Subjects
        {
            public string Title { get; set; } = string.Empty;
            /// <summary>
            /// index is a string, so sorting by it orders text, not numbers: "10" sorts before "2".
            /// </summary>
            public string index { get; set; } = string.Empty;
            public IList<Topic> Topics { get; set; } = new List<Topic>();
        }

        public class Topic
        {
            public string Title { get; set; } = string.Empty;
            public string index { get; set; } = string.Empty;
            public IList<Session> Sessions { get; set; } = new List<Session>();
        }

        public class Session
        {
            public string Title { get; set; } = string.Empty;
            public string index { get; set; } = string.Empty;
            /// <summary>
            /// ContentPlayedCount and update_required are strings, so a played count of 3 arrives
            /// as "3" and must be parsed before it is compared or added.
            /// </summary>
            public string ContentPlayedCount { get; set; } = string.Empty;
            public string update_required { get; set; } = string.Empty;
        }

        /// <summary>
        /// Same status, message and error layout as PDValidityUpdatePositiveResponseFormServer, but
        /// with no data array.
        /// </summary>
        public class VideoValidityResponseFromServer
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public string[] error { get; set; } = Array.Empty<string>();
        }

        public class BusinessLoginServerResponse
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            /// <summary>
            /// Unlike the other members, data starts as null, so it must be null-checked before its
            /// fields are read.
            /// </summary>
            public BusinessLoginData data { get; set; } = null;
            public string[] error { get; set; } = Array.Empty<string>();
        }

        public partial class BusinessLoginData
        {
            private string modifiedText = string.Empty;

            public string id { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;
            public string email { get; set; } = string.Empty;
            public string password { get; set; } = string.Empty;
            public string m_pass { get; set; } = string.Empty;
            /// <summary>
            /// This status is separate from the response-level status in
            /// BusinessLoginServerResponse, so the two can hold different values.
            /// </summary>
            public string status { get; set; } = string.Empty;
            public string created { get; set; } = string.Empty;
        }
    }
}
