using System;
using System.Globalization;

namespace MelleTia
{
    /// <summary>
    /// Names of the headers that carry the program's version, PC id and position.
    /// </summary>
    public static class ApiCallHeaderKeys
    {
        public const string appVersionCode = "appVersionCode";
        public const string device_uid = "device_uid";
        public const string gps = "gps";
    }

    /// <summary>
    /// The values of those headers, read from the running program when a request is built.
    /// </summary>
    public static class GlobalContainer
    {
        public static double appVersionCode => App.Version;
        public static string device_uid => App.PC_ID;
        public static string gps => App.lat.ToString(CultureInfo.InvariantCulture) + "," + App.lng.ToString(CultureInfo.InvariantCulture);
    }

    public static class Globals
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A random number with the given count of digits.
        /// </summary>
        public static int randomNumbers(int digits)
        {
            int low = (int)Math.Pow(10, digits - 1);
            return random.Next(low, low * 10);
        }
    }

    /// <summary>
    /// The statuses that the profile, state and city calls hand their callers.
    /// </summary>
    public static class C_Statuses
    {
        public const string API_0_STATUS_NO_INTERNET = "0";
        public const string API_1_STATUS_OK = "1";
    }

    public static class C_User_Account_Details
    {
        /// <summary>
        /// This computer's offset from UTC now, such as "05:30:00" or "-04:00:00".
        /// </summary>
        public static string Timezone_Offset_str => TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).ToString();
    }

    /// <summary>
    /// How long the signed-in chat user's token lasts; the bookmark and feedback calls send it.
    /// </summary>
    public static class FirebaseUserData
    {
        public static TimeSpan authExpiresAt { get; set; } = TimeSpan.Zero;
    }
}
