/*
 * Defines plain data holders for login, user and video-playback values. UserDataWithToken wraps
 * status and message strings around a UserData. LoginPositiveResponseFromUser wraps the same
 * strings around a SolmeNexUserDetails, which pairs a jwt string with a UserData and a
 * Preferences. UserData is a partial class whose values are all strings that start empty, except
 * user_profile. ModalForVideo carries a stop time that is filled in when each instance is built.
 */
using System;

namespace MelleTia
{
    namespace Modals
    {
        // User data ModalClass
        public partial class UserData
        {
            /// <summary>
            /// This is the only UserData property that starts as null rather than empty, so callers
            /// must check it before reading its members.
            /// </summary>
            public UserProfile user_profile { get; set; } = null;
            /// <summary>
            /// Every string property starts as string.Empty, so a new instance reads empty text
            /// rather than null.
            /// </summary>
            public string id { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;
            public string profile_picture { get; set; } = string.Empty;
            #region JWT Data = iD,email,password,m_pass,p_main,c_code,mobile,gender,father_name,college_name,graduation_percent,graduation_year
            public string email { get; set; } = string.Empty;
            public string password { get; set; } = string.Empty;
            public string m_pass { get; set; } = string.Empty;
            public string p_main { get; set; } = string.Empty;
            public string c_code { get; set; } = string.Empty;
            public string mobile { get; set; } = string.Empty;
            /// <summary>
            /// The contact text that the watermark falls back to.
            /// </summary>
            public string contact { get; set; } = string.Empty;
            public string gender { get; set; } = string.Empty;
            public string father_name { get; set; } = string.Empty;
            public string college_name { get; set; } = string.Empty;
            public string graduation_percent { get; set; } = string.Empty;
            public string graduation_year { get; set; } = string.Empty;
            #endregion
            /// <summary>
            /// The is_ flags here and below are typed as string rather than bool, so any test on
            /// them has to compare text.
            /// </summary>
            public string is_social { get; set; } = string.Empty;
            public string social_type { get; set; } = string.Empty;
            public string social_tokken { get; set; } = string.Empty;

            #region Device_dATA = Type,token,ID
            /// <summary>
            /// This device group, like the rest of the class, has only getters and setters with no
            /// checks.
            /// </summary>
            public string Devicetype { get; set; } = string.Empty;
            public string device_tokken { get; set; } = string.Empty;
            public string device_id { get; set; } = string.Empty;
            #endregion

            public string dams_tokken { get; set; } = string.Empty;
            public string is_course_register { get; set; } = string.Empty;
            public string creation_time { get; set; } = string.Empty;
            public string followers_count { get; set; } = string.Empty;
            public string following_count { get; set; } = string.Empty;
            public string post_count { get; set; } = string.Empty;
            public string otp { get; set; } = string.Empty;
            public string status { get; set; } = string.Empty;
            public string is_pendrive { get; set; } = string.Empty;
            public string is_live_agent { get; set; } = string.Empty;
            public string is_moderate { get; set; } = string.Empty;
            public string is_instructor { get; set; } = string.Empty;
            public string is_expert { get; set; } = string.Empty;

            /// <summary>
            /// These are private fields with initializers rather than auto-properties, so they get
            /// no public accessors from these declarations.
            /// </summary>
            private string isMentor = string.Empty;
            private string expertTagId = string.Empty;
            private string location2 = string.Empty;
            private string rewardPoints = string.Empty;
            private string spareText05 = string.Empty;
            private string emailSubscription = string.Empty;
            private string allowTagging = string.Empty;
            private string designation2 = string.Empty;
            private string spareText09 = string.Empty;
            private string pdValidity = string.Empty;
            private string pdDeleted = string.Empty;
            private string spareText12 = string.Empty;
            private string isPdUpdated = string.Empty;
            private string isVideoUpdated = string.Empty;
            private string spareText15 = string.Empty;
            private string lang2 = string.Empty;
        }

        // For Login Data of Business WebBrowser
        public partial class BusinessLoginData
        {
            public string modified
            {
                // The getter and setter pass straight through to modifiedText with no conversion
                // or validation.
                get => modifiedText;
                set => modifiedText = value;
            }
        }

        public class ModalForVideo
        {
            /// <summary>
            /// An explicit parameterless constructor lets the class be created without arguments,
            /// and the StopedTime initializer still runs.
            /// </summary>
            public ModalForVideo() { }

            /// <summary>
            /// This initializer runs on every construction, so each new ModalForVideo calls
            /// Support.EmbeddedData.ReadDouble with this fixed argument to get its starting stop
            /// time.
            /// </summary>
            public Double StopedTime { get; set; } = Support.EmbeddedData.ReadDouble(14544);
        }
        /// <summary>
        /// Used in Login Categoling ..
        /// Used in Token System , etc
        /// </summary>
        #region NewClassAdedded
        public class LoginPositiveResponseFromUser
        {
            public LoginPositiveResponseFromUser() { }
            /// <summary>
            /// status and message are kept as raw strings, and nothing here checks them.
            /// </summary>
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            /// <summary>
            /// Starts as null, so reaching the user goes through data and then data.user_data, and
            /// either step can be null.
            /// </summary>
            public SolmeNexUserDetails data { get; set; } = null;
        }
        public class UserDataWithToken
        {
            public UserDataWithToken() { }
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            /// <summary>
            /// Unlike LoginPositiveResponseFromUser, this response holds UserData directly, with no
            /// jwt or preferences around it.
            /// </summary>
            public UserData data { get; set; } = null;
        }
        public class SolmeNexUserDetails
        {
            public SolmeNexUserDetails() { }
            /// <summary>
            /// The token is kept as a plain string that starts empty, and it is not parsed here.
            /// </summary>
            public string jwt { get; set; } = string.Empty;
            public UserData user_data { get; set; } = null;
            /// <summary>
            /// Starts as null like user_data, so preferences must be null-checked before use.
            /// </summary>
            public Preferences preferences { get; set; } = null;
        }
        #endregion
    }


}
