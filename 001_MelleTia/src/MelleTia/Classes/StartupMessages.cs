/*
 * Holds the fixed English texts for the second-copy warning and the crash message as public,
 * non-readonly static strings, so any code can read or replace them.
 */
namespace MelleTia.Classes
{
    /// <summary>
    /// Texts of the start-up and crash messages.
    /// </summary>
    public static class StartupMessages
    {
        public static string ThereIsAllreadyAnInstance = "The program is already running.";
        /// <summary>
        /// Ends with a space, so text appended after it follows on without a gap.
        /// </summary>
        public static string DontSTartInstance = "Do not start a second copy of ";
        /// <summary>
        /// Starts with a space, so it can be appended straight after other text.
        /// </summary>
        public static string ExceptionErrorLocation = " (unhandled error)";
        public static string ExceptionFrom = "Program";
        public static string Exception = "An unexpected error stopped the program: ";
    }
}
