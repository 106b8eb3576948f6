/*
 * Holds status and message strings plus a RegisratinData payload and errors, both null until set,
 * so check data before reading jwt.
 */
namespace MelleTia
{
    namespace Modals
    {
        public class RegistrationPositiveResponseFromServer
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public RegisratinData data { get; set; } = null;
            public string[] error { get; set; } = null;
        }
    }
}
