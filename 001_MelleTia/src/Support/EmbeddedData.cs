using System;

namespace Support
{
    internal static class EmbeddedData
    {
        /// <summary>
        /// Numbers stored in the same resource as the strings, read at their offset. An offset past
        /// the end of the data throws.
        /// </summary>
        internal static int ReadInt32(int offset)
        {
            return BitConverter.ToInt32(StringTable.ResourceData, offset);
        }

        internal static double ReadDouble(int offset)
        {
            return BitConverter.ToDouble(StringTable.ResourceData, offset);
        }
    }

    internal static class StringArrayFactory
    {
        internal static string[] CreateArray(int length)
        {
            return new string[length];
        }
    }

    internal static class CustomStringExtensions
    {
        /// <summary>
        /// The number is the offset of a string entry.
        /// </summary>
        internal static string GetCustomString(this int offset)
        {
            return StringTable.GetString2(offset);
        }
    }
}
