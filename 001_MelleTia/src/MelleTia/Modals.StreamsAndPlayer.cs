/*
 * Declares plain data classes for users, preferences, stream listings, player responses and
 * meeting details, almost all holding string values. String properties start as empty strings so
 * reads never give null, while nested objects start as null unless assigned. The UserData part
 * adds snake_case properties that forward to other members of the same class, so both names read
 * and write one value.
 */
using System;
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public partial class UserData
        {
            public string is_mentor { get => isMentor; set => isMentor = value; }

            public string expert_tag_id { get => expertTagId; set => expertTagId = value; }

            public string location { get => location2; set => location2 = value; }

            public string reward_points { get => rewardPoints; set => rewardPoints = value; }

            /// <summary>
            /// Several names pair with numbered members such as spareText05, spareText09,
            /// spareText12 and spareText15 instead of a similar name, so user_info is stored in
            /// spareText05.
            /// </summary>
            public string user_info { get => spareText05; set => spareText05 = value; }

            public string email_subscription { get => emailSubscription; set => emailSubscription = value; }

            public string allow_tagging { get => allowTagging; set => allowTagging = value; }

            public string designation { get => designation2; set => designation2 = value; }

            public string speciality { get => spareText09; set => spareText09 = value; }
            public string pd_validity { get => pdValidity; set => pdValidity = value; }
            public string pd_deleted { get => pdDeleted; set => pdDeleted = value; }
            public string stream_id { get => spareText12; set => spareText12 = value; }
            public string is_pd_updated { get => isPdUpdated; set => isPdUpdated = value; }
            public string is_video_updated { get => isVideoUpdated; set => isVideoUpdated = value; }
            public string updated { get => spareText15; set => spareText15 = value; }
            public string lang { get => lang2; set => lang2 = value; }
        }

        public partial class Preferences
        {
            public string cat_id { get; set; } = string.Empty;
        }

        public partial class AllInOneUserData
        {
            /// <summary>
            /// Status starts empty, but User_Data and Course_List start as null, so callers must
            /// check them before reading their members.
            /// </summary>
            public string Status { get; set; } = string.Empty;

            public SolmeNexUserDetails User_Data { get; set; } = null;

            public WholeCourseData Course_List { get; set; } = null;
        }

        public partial class Total
        {
            public string count { get; set; } = string.Empty;

            public string text { get; set; } = string.Empty;
        }

        public partial class Total2
        {
            /// <summary>
            /// Total2 has the same members and defaults as Total, yet the two are separate types
            /// and neither can be assigned to the other.
            /// </summary>
            public string count { get; set; } = string.Empty;

            public string text { get; set; } = string.Empty;
        }

        public partial class StreamList
        {
            public string id { get; set; } = string.Empty;

            public string file_url { get; set; } = string.Empty;

            public string is_vod { get; set; } = string.Empty;

            public string token { get; set; } = string.Empty;

            public string thumbnail_url { get; set; } = string.Empty;

            /// <summary>
            /// The starting list is read from Support.VodDownloadInfoHolder.VodFileDownloads when
            /// each instance is constructed; no new list is created here.
            /// </summary>
            public List<VODFileDownloadInfo> encrypted_urls { get; set; } = Support.VodDownloadInfoHolder.VodFileDownloads;

            public string title { get; set; } = string.Empty;

            public string description { get; set; } = string.Empty;

            public string file_type { get; set; } = string.Empty;

            public string video_type { get; set; } = string.Empty;

            public string media_id { get; set; } = string.Empty;

            public string is_locked { get; set; } = string.Empty;

            public string is_live { get; set; } = string.Empty;

            public string chat_node { get; set; } = string.Empty;

            public string live_status { get; set; } = string.Empty;

            public string playtime { get; set; } = string.Empty;

            public string remaining_time { get; set; } = string.Empty;

            public string live_on { get; set; } = string.Empty;

            /// <summary>
            /// Like encrypted_urls, bookmark takes its starting value from a member of Support at
            /// construction.
            /// </summary>
            public List<object> bookmark { get; set; } = Support.ObjectListHolder.ObjectItems;

            /// <summary>
            /// feedback_data and zoom have no initializer, so they stay null until set.
            /// </summary>
            public FeedbackPositiveRespnse feedback_data { get; set; }

            public ZoomInfo zoom { get; set; }
        }

        public partial class JwPlayer_response
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;

            /// <summary>
            /// Data has no initializer and stays null until set, unlike status and message.
            /// </summary>
            public jw_Response Data { get; set; }


        }

        public partial class jw_Response
        {
            public string status { get; set; } = string.Empty;

            /// <summary>
            /// Response is typed as Object, so callers must cast or inspect it before use. Its
            /// starting value is read from Support.SharedStateHolder.SharedState at construction.
            /// </summary>
            public Object Response { get; set; } = Support.SharedStateHolder.SharedState;
        }

        public partial class ZoomInfo
        {
            /// <summary>
            /// All five meeting fields start empty, so an unset value and an empty one look the
            /// same.
            /// </summary>
            public string zoom_id { get; set; } = string.Empty;

            public string zoom_epass { get; set; } = string.Empty;

            public string zoom_pass { get; set; } = string.Empty;

            public string VideoId { get; set; } = string.Empty;

            public string meeting_type { get; set; } = string.Empty;
        }
    }
}
