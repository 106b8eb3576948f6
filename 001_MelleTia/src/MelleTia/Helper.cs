/*
 * Static helpers for a WPF desktop client. They measure how much space a block of text needs on
 * the primary screen, probe connectivity and the system proxy, and build a machine identifier from
 * WMI hardware data. They also find the caller's public IP address and do small string, path and
 * image conversions. The methods keep no state between calls; Measure_Text_Size takes its wrap
 * width from Get_Screen_Size, and the path helpers read folder paths held on App.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using MelleTia.Classes;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.DataProtection;


namespace MelleTia
{
    public static class Helper
    {
        /// <summary>
        /// Starts from the full text's measured size, then adds one line height for each time an
        /// over-wide line would wrap at the primary screen width. For example, a 3000 px line with
        /// no margin on a 1920 px screen gives (int)(3000/1920) = 1 extra line. The width is
        /// trimmed by 4 when any line wraps and by 2 otherwise.
        /// </summary>
        public static Size Measure_Text_Size(string text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize, int Left_Right_Margin = 0)
        {
            var ft = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black);
            var splits = text.Split('\n');
            var max = Get_Screen_Size().Width;
            // Lines are measured separately because a FormattedText built from the whole text
            // reports only its widest line's width.
            var mLines = splits.Where((string x) =>
            {
                var xft = new FormattedText(x, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black);
                return xft.Width - Left_Right_Margin > max;
            });
            var mLine_Sum = mLines.Sum(x => (int)((new FormattedText(x, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black).Width - Left_Right_Margin) / max));
            // "Ag" has both an ascender and a descender, so its height serves as the height of one
            // wrapped line.
            return new Size(ft.Width - (mLine_Sum != 0 ? 4 : 2), ft.Height + (mLine_Sum * CreateFormattedText("Ag", fontFamily, fontStyle, fontWeight, fontStretch, fontSize).Height));
        }

        private static FormattedText CreateFormattedText(string text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize)
        {
            return new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black);
        }

        /// <summary>
        /// Returns true as soon as either URL opens. Any exception from the first request moves on
        /// to the program's own version URL, and false comes back only when both requests throw.
        /// </summary>
        public static bool Check_Internet_Connection()
        {
            try
            {
                using var client = new WebClient();
                using var stream = client.OpenRead("http://www.google.com");
                return true;
            }
            catch (Exception)
            {
                try
                {
                    using var client1 = new WebClient();
                    using var stream = client1.OpenRead(ReferenceKey.keysValue.BASE_URL_VERSION);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// A proxy counts as on when the system proxy settings send web traffic through another
        /// host; the program refuses to run then.
        /// </summary>
        public static bool If_Proxy_Available()
        {
            Uri Target = new Uri("http://www.google.com");
            IWebProxy Proxy = WebRequest.GetSystemWebProxy();
            Uri Through = Proxy.GetProxy(Target);
            // A GetProxy result equal to the target means requests go direct, so that case counts
            // as no proxy even when it is not bypassed.
            return Proxy.IsBypassed(Target) == false && Through != null && Through != Target;
        }
        public static Size Get_Screen_Size()
        {
            return new Size(SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
        }
        /// <summary>
        /// Hours and minutes are left out when zero and no part is zero-padded, so 3725 seconds
        /// gives "1:2:5" and 65 gives "1:5".
        /// </summary>
        public static string GetTimeFromSeconds(long seconds)
        {
            var retTime = "";
            TimeSpan t = TimeSpan.FromSeconds(seconds);
            
            if (t.Hours > 0)
            {
                retTime += t.Hours + ":";
            }
            if(t.Minutes > 0) 
            {
                retTime += t.Minutes + ":";
            }
            retTime += t.Seconds;

            return retTime;
        }

        /// <summary>
        /// Joins the MAC addresses of IP-enabled adapters, the baseboard serial numbers and the
        /// processor IDs with commas, in that order. Each source has its own try block, so a
        /// failing query drops only that source's values. A null property stops its loop but keeps
        /// the values already added. When every source fails the result is an empty string.
        /// </summary>
        public static string GetPCID()
        {
            var ids = new List<String>();

            try
            {
                var mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                var moc = mc.GetInstances();

                // A boolean WMI property prints as "True" or "False", hence the string comparison.
                foreach (ManagementObject mo in moc)
                    if (mo["IPEnabled"].ToString() == "True")
                        ids.Add(mo["MacAddress"].ToString());
            }
            catch { }

            try
            {
                var mos = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
                foreach (ManagementObject mo in mos.Get())
                    ids.Add(mo["SerialNumber"].ToString());
            }
            catch { }

            try
            {
                var mos = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
                foreach (var mo in mos.Get())
                    ids.Add(mo["ProcessorId"].ToString());
            }
            catch { }

               return string.Join(",", ids);
        }


        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
        /// <summary>
        /// Reverses Base64Encode; input that is not valid Base64 makes Convert.FromBase64String
        /// throw a FormatException.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
        /// <summary>
        /// Only builds a path under the desktop folder; nothing is created on disk.
        /// </summary>
        public static string Create_Document_Temp_File(string File_Name)
        {
            return App.Desktop_Path + "\\" + File_Name;
        }

        public static string Create_LocalData_Temp_File(string File_Name)
        {
            return App.Local_Application_Path + "\\" + File_Name;
        }
        /// <summary>
        /// The two parameters are filled in at the call site, so callers pass nothing. Backslashes
        /// in the path become forward slashes.
        /// </summary>
        public static string Stack_Trace([CallerLineNumber] int lineNumber = 0, [CallerFilePath] string callingFilePath = "")
        {
            return "Stack Trace : " + callingFilePath.Replace(@"\", "/") + " Line No : " + lineNumber.ToString();
        }
        /// <summary>
        /// Location is relative to the application's pack URI root. BeginInit and EndInit must
        /// bracket the UriSource assignment for the image to load.
        /// </summary>
        public static BitmapImage GetImageFromResource(string Location)
        {
            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            logo.UriSource = new Uri("pack://application:,,,/" + Location, UriKind.Absolute);
            logo.EndInit();
            return logo;
        }
        /// <summary>
        /// Drops everything from each '&lt;' through the next '&gt;', so "&lt;b&gt;Hi&lt;/b&gt;
        /// there" becomes "Hi there". An unclosed '&lt;' drops the rest of the text. The buffer is
        /// sized to the input because the output can never be longer.
        /// </summary>
        public static string StripTagsCharArray(string source)
        {
            char[] array = new char[source.Length];
            int arrayIndex = 0;
            bool inside = false;

            for (int i = 0; i < source.Length; i++)
            {
                char let = source[i];

                if (let == '<')
                {
                    inside = true; continue;
                }

                if (let == '>')
                {
                    inside = false; continue;
                }

                if (!inside)
                {
                    array[arrayIndex] = let;
                    arrayIndex++;
                }
            }

            return new string(array, 0, arrayIndex);
        }
        /// <summary>
        /// Tries two plain-text IP echo services, then an HTML echo page, then the local host's own
        /// IPv4 address. IPAddress.Parse throws on any body that is not an address, which moves
        /// control on to the next source.
        /// </summary>
        public static string GetPublicIP()
        {
            try
            {
                string ipAddress = new WebClient().DownloadString("https://api.ipify.org").Replace("\r", "").Replace("\n", "").Trim();
                IPAddress ip = IPAddress.Parse(ipAddress);
                return ip.ToString();
            }
            catch
            {
                try
                {
                    string ipAddress = new WebClient().DownloadString("https://ipinfo.io/ip").Replace("\r", "").Replace("\n", "").Trim();
                    IPAddress ip = IPAddress.Parse(ipAddress);
                    return ip.ToString();
                }
                catch
                {
                    try
                    {
                        // The address is taken from after the first colon, or after the second
                        // when the first segment is empty, and then cut at the first '<'.
                        string FindIP = new WebClient().DownloadString("http://checkip.dyndns.org/").Replace("\r", "").Replace("\n", "").Trim();
                        if (!string.IsNullOrEmpty(FindIP.Split(':')[1]))
                        {
                            FindIP = FindIP.Split(':')[1];
                        }
                        else
                        {
                            FindIP = FindIP.Split(':')[2];
                        }
                        FindIP = FindIP.Replace("\r", "").Replace("\n", "").Trim();
                        string[] IPAdd = FindIP.Split('<');
                        string ipAddress = IPAdd[0];
                        IPAddress ip = IPAddress.Parse(ipAddress);
                        return ip.ToString();
                    }
                    catch
                    {
                        // This last resort returns an address of this machine, which need not be
                        // public. With no IPv4 address, FirstOrDefault yields null and the
                        // ToString call throws.
                        string ipAddress = Dns.GetHostName();
                        string ip = Dns.GetHostByName(ipAddress).AddressList.Where(y => y.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).FirstOrDefault().ToString();
                        return ip;
                    }
                }
            }
        }
    }
}
