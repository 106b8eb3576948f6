/*
 * Holds a status, a message, an OTPClass payload and error strings; the payload and errors start
 * null, the strings empty.
 */
namespace MelleTia
{
    namespace Modals
    {
        public class OTPResponseFromServer
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public OTPClass data { get; set; } = null;
            public string[] error { get; set; } = null;
        }
    }
}
