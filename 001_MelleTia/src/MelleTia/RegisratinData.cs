/*
 * Wraps one jwt string, empty by default, used as registration data.
 */
namespace MelleTia
{
    namespace Modals
    {
        public class RegisratinData
        {
            public string jwt { get; set; } = string.Empty;
        }
    }
}
