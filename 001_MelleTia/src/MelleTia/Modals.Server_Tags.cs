namespace MelleTia
{
    namespace Modals
    {
        /// <summary>
        /// The words that chat messages carry and the names of the chat's nodes on the server.
        /// </summary>
        public static class Server_Tags
        {
            public const string active_message = "active";
            public const string is_image = "image";
            public const string is_pdf = "pdf";
            public const string is_private_i = "private";
            public const string is_text = "text";
            public const string is_writing = "is_writing";
            public const string liveconcharsa = "liveconcharsa";
        }
    }
}
