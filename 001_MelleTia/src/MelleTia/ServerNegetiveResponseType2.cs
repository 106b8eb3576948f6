/*
 * Holds the same status, message and untyped data list as Type1, plus a list of error strings;
 * both lists start null, so check them before iterating.
 */
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public class ServerNegetiveResponseType2
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public List<object> data { get; set; } = null;
            public List<string> error { get; set; } = null;
        }
    }
    
}
