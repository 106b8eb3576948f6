using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Support
{
    internal class StringTable
    {
        internal static readonly byte[] ResourceData;

        static StringTable()
        {
            if (ResourceData == null)
            {
                string resource_name = "TmV4dF9JQVMk";
                byte[] resource_name_bytes = Convert.FromBase64String(resource_name);
                resource_name = Encoding.UTF8.GetString(resource_name_bytes, 0, resource_name_bytes.Length);
                Stream resource_stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource_name);
                ResourceData = PayloadReader.ReadWithFallback(97L, resource_stream);
            }
        }

        internal static string GetString(int offset)
        {
            int length;
            // A length prefix comes first. The top bits of its first byte give its width. 0xxxxxxx
            // means one byte, 10xxxxxx two bytes, and 11xxxxxx four bytes.
            byte first_byte = ResourceData[offset];

            if ((first_byte & 0x80) == 0)
            {
                // One byte holds the length
                length = first_byte;
                offset += 1;
            }
            else if ((first_byte & 0x40) == 0)
            {
                // Two bytes hold the length
                length = (first_byte & 0x7F) << 8;
                length |= ResourceData[offset + 1];
                offset += 2;
            }
            else
            {
                // Four bytes hold the length
                length = (first_byte & 0x3F) << 24;
                length |= ResourceData[offset + 1] << 16;
                length |= ResourceData[offset + 2] << 8;
                length |= ResourceData[offset + 3];
                offset += 4;
            }

            // A zero-length entry returns an empty string without reading further bytes.
            if (length < 1)
                return string.Empty;

            // The length counts UTF-16 bytes, not characters. An offset or length past the end of
            // the data throws.
            string text = Encoding.Unicode.GetString(ResourceData, offset, length);
            // Interning lets repeated lookups of the same entry share one string instance.
            return string.Intern(text);
        }

        /// <summary>
        /// The same length-prefixed read as GetString; callers name it with the offsets of their own
        /// entries. An offset past the end of the data throws.
        /// </summary>
        internal static string GetString2(int offset)
        {
            return GetString(offset);
        }
    }
}
