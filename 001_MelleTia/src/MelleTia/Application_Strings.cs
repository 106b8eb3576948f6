namespace MelleTia
{
    /// <summary>
    /// Texts of the login window: its messages and titles, the status words of the learning
    /// server's replies as the API methods hand them on, the registry value that allows the
    /// automatic login, the local user key and the names in the realtime (Firebase) database.
    /// </summary>
    public static class Application_Strings
    {
        // Status words of the server's replies.
        public static string Server_Response_OK = "success";
        public static string Invalid_User = "Please complete your profile.";
        public static string Login_Error_Match_Text = "another computer";
        public static string Login_Error_Display_Text = "This account is registered on another computer. Please contact the help desk.";

        // Messages.
        public static string Login_Failed_Message = "Login failed.";
        public static string Password_Invalid_Message = "Wrong mobile number or password.";
        public static string Password_Update_Success_Message = "Your details are saved. Please log in again.";
        public static string Password_for_Virtual_Macine_Failed_Msg = "Login is not allowed on a virtual machine.";
        public static string Version_Check_Failed_Message = "The program version could not be checked. Please try again.";
        public static string Internet_Connection_Name_MSG = "No internet connection. Please connect and try again.";
        public static string Proxy_In_Use_Msg = "A proxy is in use, so the location of this computer cannot be trusted. The program will close.";
        public static string Location_not_enabled_Title_Msg = "Location";
        public static string Location_not_enabled_Title_Msg_01 = "Location is turned off. Please turn it on in the settings that open now.";
        public static string Location_not_enabled_Title_Msg_02 = "Your location could not be found. Close the program?";
        public static string Location_Settings_URI = "ms-settings:privacy-location";

        // Titles of the error reports sent when a login step fails.
        public static string Helpdesk_Login_Title = "Login";
        public static string Helpdesk_Login_User_Data_Title = "Login User Data";
        public static string Helpdesk_Login_Version_Title = "Login Version Check";

        // The saved credentials file is longer than this once encrypted.
        public static int Login_Encryption_Min_Length = 24;

        // The automatic login runs only where the installer wrote this value.
        public static string Registry_Machine_Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\MelleTia";
        public static string Registry_User_Key = @"HKEY_CURRENT_USER\SOFTWARE\MelleTia";
        public static string Registry_Value_Name = "Auto_Login";

        // Keys of the local user.
        public static string User_ID = "id";
        public static string Local_Login_Email_Key = "user_mobile";

        // The realtime database that holds who is online.
        public static string Table_RealTime_URL = "https://melletia.firebaseio.com/";
        public static string Table_RealTime_API = "MelleTia-Realtime-Key";
        public static string Table_RealTime_Status_Collection = "Status";
        public static string Server_Realtime_AuthPassword = "MelleTia-Realtime";
        public static string REALTIME_KEY_ONLINE = "online";
        public static string REALTIME_KEY_USER_TYPE = "user_type";
        public static string REALTIME_USER_TYPE_TEACHERS = "teachers";
        public static string REALTIME_KEY_PROFILE_PICTURE = "profile_picture";
        public static string REALTIME_KEY_COURSE = "course";
        public static string REALTIME_COURSE_VALUE = "MelleTia";
    }
}
