using System.Collections.Generic;

using RestSharp;


namespace MelleTia.Modals
{
    /// <summary>
    /// Shape of the decrypted college list reply; on failure only status and message are filled and
    /// Payload stays null.
    /// </summary>
    public class College_List_Response
    {
        public string status { get; set; }
        public string message { get; set; }
        public List<PayloadItem> Payload { get; set; }

        public class PayloadItem
        {
            public int id { get; set; }
            public string name { get; set; }
            public int order_id { get; set; }
        }

    }
}
