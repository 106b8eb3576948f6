using System;
using System.IO;
using System.Linq;
using System.Windows;

using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Markup;
using Windows.Devices.Geolocation;
using System.ComponentModel;
using System.Management;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {

        }



        // Public Variables
        public static Geolocator locator = null;

        
        public static double Version = 20.21;
        public static string Name { get; set; }

        public static string PC_ID { get; set; }

        public static bool Debugging { get; set; }

        public static bool Virtual_Machine { get; set; }

        public static string GUID = "7AD83CAD-39F3-4FC2-B987-F2C57720B8D6";

        public static string Local_Application_Path { get; set; }

        public static string Desktop_Path { get; set; }

        public static string Debug_File = Environment.CurrentDirectory + @"\Config.xml";

        public static Settings Settings = new Settings();


        public static double lat { get; set; }

        public static double lng { get; set; }

        public static PositionStatus Geo_Status { get; set; }



        /// <summary>
        /// Name must be assigned before the paths are built, because both folder paths end in it.
        /// </summary>
        public static void Initialize_Data(BackgroundWorker Loader)
        {

            int Started_At = 0;
            int Progress_Out_Of = 14;
            // Each step reports (Started_At + step) of Progress_Out_Of as a percentage.

            // Initialize the Geo Locator Objects
            Initialize_Geo_Location_Objects();
            // Initialize_Geo_Location_Objects only subscribes to events. lat and lng stay 0 until
            // a PositionChanged event arrives.
            Loader.ReportProgress((Started_At + 1) * 100 / Progress_Out_Of);

            // Check if debugging Mode is on . it is on if the debug file is present
            Debugging = IsDebug();
            Loader.ReportProgress((Started_At + 3) * 100 / Progress_Out_Of);

            // Define Program Name
            Name = Assembly.GetExecutingAssembly().FullName.Split(',').First();
            Loader.ReportProgress((Started_At + 5) * 100 / Progress_Out_Of);

            // Get PC ID
            PC_ID = Helper.GetPCID();
            Loader.ReportProgress((Started_At + 7) * 100 / Progress_Out_Of);

            // Define Application Paths
            Local_Application_Path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\" + Name;
            Desktop_Path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + Name;

            // Both folders are created when absent, so later code can rely on them existing.
            if (Directory.Exists(Local_Application_Path) == false)
            {
                Directory.CreateDirectory(Local_Application_Path);
            }

            if (Directory.Exists(Desktop_Path) == false)
            {
                Directory.CreateDirectory(Desktop_Path);
            }

            Loader.ReportProgress((Started_At + 9) * 100 / Progress_Out_Of);

            Virtual_Machine = IsVirtualMachine();
            Loader.ReportProgress((Started_At + 11) * 100 / Progress_Out_Of);

            // The local database and its tables are made once the folder it lives in exists.
            LocalDatabase.Create_Database_File();
            Loader.ReportProgress((Started_At + 13) * 100 / Progress_Out_Of);

        }

        // GeoLocation Objects

        // We Define Three Important Properties
        // Lat => Latitude of the Device
        // Lon => Longitude of the Device
        // Geo_Status => This Is Windows provided status of GPS Device.

        // PositionStatus.Disabled => User has turned off location data for all applications via the location services setting.

        // PositionStatus.Initializing => There is no position data and the location provider is getting data from one or more data sources.

        // PositionStatus.NoData => The device was not able to retrieve location information.

        // PositionStatus.Ready => New position data is ready.


        public static void Initialize_Geo_Location_Objects()
        {
            // Geo_Status reads NotInitialized until the first StatusChanged event replaces it.
            Geo_Status = PositionStatus.NotInitialized;
            locator = new Geolocator();
            locator.DesiredAccuracy = PositionAccuracy.Default;
            locator.DesiredAccuracyInMeters = 0;
            locator.StatusChanged += Locator_StatusChanged;
            locator.PositionChanged += Locator_PositionChanged;

        }
        /// <summary>
        /// This handler only records the status. Positions are not cleared when the status becomes
        /// Disabled or NoData.
        /// </summary>
        private static void Locator_StatusChanged(Geolocator sender, StatusChangedEventArgs args)
        {
            Geo_Status = args.Status;
        }

        private static void Locator_PositionChanged(Geolocator sender, PositionChangedEventArgs args)
        {
            // If reading the direct coordinate properties throws, the values are read through
            // Coordinate.Point.Position instead.
            try
            {

                lat = args.Position.Coordinate.Latitude;
                lng = args.Position.Coordinate.Longitude;
            }
            catch
            {
                lat = args.Position.Coordinate.Point.Position.Latitude;
                lng = args.Position.Coordinate.Point.Position.Longitude;
            }
        }

        /// <summary>
        /// Debug mode depends only on whether Config.xml exists in the current directory as
        /// captured at startup.
        /// </summary>
        private static bool IsDebug()
        {
            return File.Exists(Debug_File);
        }

        /// <summary>
        /// A computer whose maker or model names a virtual machine host counts as virtual. When the
        /// query cannot run, the computer counts as real, as with the PC ID.
        /// </summary>
        private static bool IsVirtualMachine()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select Manufacturer, Model from Win32_ComputerSystem"))
                {
                    foreach (ManagementBaseObject item in searcher.Get())
                    {
                        string manufacturer = (item["Manufacturer"] ?? "").ToString().ToLower();
                        string model = (item["Model"] ?? "").ToString().ToLower();
                        if ((manufacturer == "microsoft corporation" && model.Contains("virtual")) || manufacturer.Contains("vmware") || model.Contains("virtualbox") || manufacturer.Contains("qemu") || manufacturer.Contains("xen"))
                            return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }


    }
}
