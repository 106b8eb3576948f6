/*
 * Holds status and message strings plus a string-array data field that starts null until set.
 */
namespace MelleTia
{
    namespace Modals
    {
        public class kUpdateLiveLat_LongResponse
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public string[] data { get; set; } = null;
        }
    }
}
