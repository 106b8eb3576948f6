namespace zoom_sdk_demo.Modals
{
    /// <summary>
    /// The session's values, filled by App.Application_Startup from the 12 positional arguments in
    /// this order. An argument that is not given stays empty.
    /// </summary>
    public static class UserModal
    {
        public static string Meeting_Id = "";
        public static string Meeting_Password = "";
        public static string User_Name = "";
        public static string Webinar_Token = "";
        public static string mobileNumber = "";
        public static string user_id = "";
        public static string courseid = "";
        public static string streamid1 = "";
        public static string subjectid = "";
        public static string topicid = "";
        public static string Video_Id = "";
        public static string jwt = "";
    }
}
