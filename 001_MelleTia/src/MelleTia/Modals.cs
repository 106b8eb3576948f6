using System.Collections.Generic;

namespace MelleTia
{
    public partial class Modals
    {
        /// <summary>
        /// Static and never initialized here, so it starts null and is shared by the whole app;
        /// assign it before indexing.
        /// </summary>
        public static Dictionary<string, string> dataDictionary { get; set; }
    }
}
