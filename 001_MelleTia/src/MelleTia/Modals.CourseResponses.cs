/*
 * Defines plain data classes for server-style results. Most wrappers carry a status string, a
 * message string and one typed data object, and the PDF layer and location classes carry the
 * payload fields. Strings default to empty and data objects to null, so callers should check data
 * before using it. List, coordinate and shared-state defaults come from members of Support rather
 * than from literals.
 */
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {

        public partial class Alldatadetails
        {
            /// <summary>
            /// Has no storage of its own. It reads and writes detailsText from another part of this
            /// partial class, so setting is_purchased also changes detailsText, and the other way
            /// round.
            /// </summary>
            public string is_purchased
            {
                get => detailsText;
                set => detailsText = value;
            }
        }

        public class PdfLayerOne
        {
            public string layer { get; set; } = "";
            /// <summary>
            /// Starts as whatever list LayerOneListHolder.LayerOnes returns. If that is a single
            /// shared list, adding items through one instance changes it for every instance built
            /// with this default.
            /// </summary>
            public List<LayerOne> list { get; set; } = Support.LayerOneListHolder.LayerOnes;
        }

        public class PdfLayerthree
        {
            public string layer { get; set; } = "";
            /// <summary>
            /// Same rule as the layer-one list: the default comes from
            /// LayerThreeListHolder.LayerThrees and may be shared between instances.
            /// </summary>
            public List<LayerThree> list { get; set; } = Support.LayerThreeListHolder.LayerThrees;
        }

        public class WholeCoursePositiveResponseFromServer
        {
            public string status { get; set; } = "";
            public string message { get; set; } = "";
            /// <summary>
            /// Stays null until assigned, so check it even when status is set.
            /// </summary>
            public WholeCourseData data { get; set; } = null;
        }

        public class GetPDFLayerOne
        {
            public string status { get; set; } = "";
            public string message { get; set; } = "";
            public PdfLayerOne data { get; set; } = null;
        }

        public class BasicData_Course
        {
            public string status { get; set; } = "";
            public string message { get; set; } = "";
            public Alldatadetails data { get; set; } = null;
        }

        public class SubjectlistLayer1Response
        {
            public string status { get; set; } = "";
            public string message { get; set; } = "";
            public Datalist data { get; set; } = null;
        }

        public class SubjectlistLayer2Response
        {
            public string status { get; set; } = "";
            public string message { get; set; } = "";
            public topicdata data { get; set; } = null;
        }

        public class SubjectlistLayer3Response
        {
            public string status { get; set; } = "";
            public string message { get; set; } = "";
            public streamdata data { get; set; } = null;
        }

        public class UserRegistrationResponse
        {
            public string status { get; set; } = "";
            public string message { get; set; } = "";

            public RegistrationData data { get; set; } = null;
        }

        public class kGetLiveLat_LongData
        {
            public string app_version { get; set; } = "";
            public string city { get; set; } = "";
            public string course_id { get; set; } = "";
            public string creation_time { get; set; } = "";
            public string distance { get; set; } = "";
            public string id { get; set; } = "";
            public string ip_address { get; set; } = "";
            /// <summary>
            /// The default comes from Support.EmbeddedData.ReadDouble and is evaluated each time an
            /// instance is constructed. Longitude below uses the same call with an argument 8
            /// higher.
            /// </summary>
            public double latitude { get; set; } = Support.EmbeddedData.ReadDouble(14560);
            public string location_Value { get; set; } = "";
            public double longitude { get; set; } = Support.EmbeddedData.ReadDouble(14568);
            public string mac_id { get; set; } = "";
            public string manufacturer { get; set; } = "";
            public string modified_time { get; set; } = "";
            public string origin { get; set; } = "";
            public string os_version { get; set; } = "";
            public string segment { get; set; } = "";
            public string stream_id { get; set; } = "";
            public string subject_id { get; set; } = "";
            public string topic_id { get; set; } = "";
            public string user_id { get; set; } = "";
            public string video_id { get; set; } = "";
            public string video_type { get; set; } = "";
        }

        public partial class kGetLiveLat_LongResponseWithAUth
        {
            private string statusValue = "";
            private string messageValue = "";
            /// <summary>
            /// Typed as object and starts as Support.SharedStateHolder.SharedState rather than
            /// null, unlike the data members of the other response classes.
            /// </summary>
            private object dataValue = Support.SharedStateHolder.SharedState;
            private string authCodeValue = "";
        }
    }
}
