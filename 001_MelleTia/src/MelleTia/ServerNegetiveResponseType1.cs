/*
 * Holds status and message with an untyped data list that starts null; unlike Type2 it has no
 * error field.
 */
using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public class ServerNegetiveResponseType1
        {
            public string status { get; set; } = string.Empty;
            public string message { get; set; } = string.Empty;
            public List<object> data { get; set; } = null;
        }
    }
    
}
