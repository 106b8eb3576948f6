/*
 * Holds a single otp string, which starts empty rather than null.
 */
using System.Data.SQLite;

namespace MelleTia
{
    namespace Modals
    {
        public class OTPClass
        {
            public string otp { get; set; } = string.Empty;
        }
    }
}
