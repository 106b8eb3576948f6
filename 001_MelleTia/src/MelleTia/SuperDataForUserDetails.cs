/*
 * Groups a UserDetails record with a VideoValidationRequestResponseFromServer course record;
 * either may stay null.
 */
namespace MelleTia
{
    namespace Modals
    {
        public class SuperDataForUserDetails
        {
            public UserDetails user_data { get; set; } = null;
            public VideoValidationRequestResponseFromServer course_data { get; set; } = null;
        }
    }
}
