using System.Collections.Generic;

namespace MelleTia
{
    namespace Modals
    {
        public partial class kGetLiveLat_LongResponseWithAUth
        {
            /// <summary>
            /// Never initialized here, so it starts null; the live check fills it from data.
            /// </summary>
            public Dictionary<string, string> dataDictionary { get; set; }
        }
    }
}
