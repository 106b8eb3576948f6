/*
 * Builds a readable Windows version label from Environment.OSVersion and reads the computer maker
 * through WMI. getOSInfo chooses a name from the platform and the major and minor version numbers.
 * It adds the "Windows " prefix, and the service pack, only when a name was found, and returns ""
 * otherwise. GetManufecturer returns the Manufacturer value of the first WMI result, or "" when
 * there is none or the query throws.
 */
using System;
using Microsoft.Win32;
using System.Management;
using Support;

namespace MelleTia
{
    public static class Win_APIs
    {
        public static string getOSInfo()
        {
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;
            string operatingSystem = "";
            // The platform id, cast to int, is compared with a value read from EmbeddedData. Names
            // in this branch come from StringTable lookups, keyed on the minor version and, for
            // one minor, on the revision's text.
            if ((int)os.Platform == EmbeddedData.ReadInt32(9352))
            {
                if (vs.Minor == 0)
                    operatingSystem = StringTable.GetString2(17587);
                else if (vs.Minor == EmbeddedData.ReadInt32(9356))
                {
                    if (vs.Revision.ToString() == StringTable.GetString2(17592))
                        operatingSystem = StringTable.GetString2(17603);
                    else
                        operatingSystem = StringTable.GetString2(17612);
                }
                else if (vs.Minor == EmbeddedData.ReadInt32(9360))
                    operatingSystem = StringTable.GetString2(17617);
            }
            else if (os.Platform == PlatformID.Win32NT)
            {
                // Win32NT is mapped by major version. An unlisted major, such as 7, leaves the
                // string empty, so the method returns "". For example, version 6.1 gives "Win 7",
                // which becomes "Windows Win 7".
                switch (vs.Major)
                {
                    case 3:
                        operatingSystem = "NT 3.51";
                        break;
                    case 4:
                        operatingSystem = "NT 4.0";
                        break;
                    case 5:
                        if (vs.Minor == 0)
                            operatingSystem = "2000";
                        else
                            operatingSystem = "XP";
                        break;
                    case 6:
                        // Any minor of 3 or more falls through to "8.1".
                        if (vs.Minor == 0)
                            operatingSystem = "Vista";
                        else if (vs.Minor == 1)
                            operatingSystem = "Win 7";
                        else if (vs.Minor == 2)
                            operatingSystem = "Win 8";
                        else
                            operatingSystem = "8.1";
                        break;
                    case 10:
                        operatingSystem = "Win 10";
                        break;
                }
            }
            //make sure we actually got something in our OS check
            //we don't want to just return the service pack,
            //that information is useless without the OS version.
            if (operatingSystem != "")
            {
                //pull most OS information directly from the Operating System structure
                operatingSystem = "Windows " + operatingSystem;
                // The service pack is appended after a space only when it is non-empty, so a name
                // without one gets no trailing space.
                if (os.ServicePack != "")
                {
                    //Get service pack
                    operatingSystem = operatingSystem + " " + os.ServicePack;
                }
            }
            return operatingSystem;
        }

        /// <summary>
        /// The computer's maker from WMI, or "" where WMI cannot answer.
        /// </summary>
        public static string GetManufecturer()
        {
            try
            {
                // The loop returns on the first object, so later rows are ignored, and a null
                // Manufacturer becomes "".
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select Manufacturer from Win32_ComputerSystem"))
                {
                    foreach (ManagementBaseObject item in searcher.Get())
                        return (item["Manufacturer"] ?? "").ToString();
                }
            }
            catch (Exception)
            {
            }
            // This is reached when the query yields no rows or throws, because the empty catch
            // swallows every exception.
            return "";
        }
    }
}
