using System.Threading.Tasks;
using MelleTia.Modals;
using Support;

namespace MelleTia.Classess
{
    /// <summary>
    /// The server calls the dashboard makes under these names.
    /// </summary>
    internal static class APIServices
    {
        /// <summary>
        /// Reports an error to the server: user id, token, lecture id, the error and where it
        /// happened, the same report as ApiClient.GetWholeCourse.
        /// </summary>
        public static Task<WholeCoursePositiveResponseFromServer> Generate_Wholecourse_Json(string user_id, string jwt, string lecture_id, string error, string location)
        {
            return ApiClient.GetWholeCourse(user_id, jwt, lecture_id, error, location);
        }

        /// <summary>
        /// The outcome of loading a PDF: status and the server's message.
        /// </summary>
        public class PdfViewerApi_responsedata
        {
            public bool status { get; set; }
            public string message { get; set; } = string.Empty;
        }
    }
}
