using System.IO;

namespace Support
{
    internal static class PayloadReader
    {
        /// <summary>
        /// Reads the whole resource stream as it is stored. When the program holds no such resource
        /// the stream is null and the data is empty, so every read from it throws.
        /// </summary>
        internal static byte[] ReadWithFallback(long position, Stream stream)
        {
            if (stream == null)
                return new byte[0];

            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
