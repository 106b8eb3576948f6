/*
 * Status here is a bool, false by default, not a string; the data nesting user and course records
 * starts null.
 */
namespace MelleTia
{
    namespace Modals
    {
        public class UserDetailsPositiveResponseFromServer
        {
            public bool status { get; set; } = false;
            public string message { get; set; } = string.Empty;
            public SuperDataForUserDetails data { get; set; } = null;
            public string[] error { get; set; } = null;
        }
    }
}
