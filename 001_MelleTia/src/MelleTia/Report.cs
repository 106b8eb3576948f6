/*
 * Appends a timestamped debug message to App.Debug_File only while App.Debugging is set, adding no
 * line break.
 */
using System;
using System.Windows;

namespace MelleTia
{
    public static class Report
    {
        public static void Set(string Message = "")
        {
            if (App.Debugging)
            {
                System.IO.File.AppendAllText(App.Debug_File, "DORVALIX: " + DateTime.Now.ToString() + " >> " + Message);
            }
        }
    }
}
