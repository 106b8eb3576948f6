/*
 * Holds status and message strings with data and error typed as object, so any shape fits; both
 * start null.
 */
namespace MelleTia
{
    namespace Modals
    {
        public class ServerPositiveResponce
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public object data { get; set; } = null;
            public object error { get; set; } = null;
        }
    }
}
