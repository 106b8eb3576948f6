/*
 * Reads and writes whole text files. Each method opens its own FileStream with
 * FileShare.ReadWrite, so access is not refused just because another handle already has the file
 * open for reading or writing. One method returns the full text, one replaces the file and one
 * appends to it.
 */
using System;
using System.IO;
using System.Linq;

namespace MelleTia.Classess
{
    public class ClsReadWrite
    {
       
        public string readByStream(string filePath)
        {
            string lstr_Return = "";
            // Any exception while opening or reading is caught, so a missing or locked file
            // returns an empty string, the same as an empty file.
            try
            {
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sw = new StreamReader(fs))
                {
                    lstr_Return = sw.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
            return lstr_Return;
        }
        public void writeByStream(string filePath, string content)
        {
            // FileMode.Create truncates an existing file, so the content replaces it, and
            // WriteLine adds a trailing newline.
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            using (var sw = new StreamWriter(fs))
            {
                sw.WriteLine(content);
            }
        }
        public void NewWriteByStream(string filePath, string content)
        {
            // FileMode.Append creates a missing file and writes at the end, so each call adds the
            // content plus a newline.
            using (FileStream stream = new FileStream(filePath,
                                                   FileMode.Append,
                                                   FileAccess.Write,
                                                   FileShare.ReadWrite))
            using (StreamWriter sw = new StreamWriter(stream))
            {
                sw.WriteLine(content);
            }
        }
    }
}
