/*
 * Runs the MelleTia core pieces through independent xUnit tests: settings encryption, Helper
 * formatting, log file writes under clsGlobal._folderPath, and the SharedState loopback server.
 * The log test creates a uniquely named file and deletes it. The server test must call
 * Start_Server before it reads ListenPort.
 */
using System;
using System.IO;
using System.Net.Http;
using MelleTia;
using MelleTia.Classess;
using Support;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void SettingsFileBytesDecryptBackToTheSavedJson()
        {
            // Settings.Save writes Crypto.Encrypt(json) and Settings.Load reads Crypto.Decrypt(bytes).
            string json = "{\"Volume\":7,\"Last_User\":\"9000000001\"}";

            byte[] saved = Crypto.Encrypt(json);

            // The saved bytes must not decode as the JSON text, so the settings file does not hold
            // it as written.
            Assert.NotEqual(json, System.Text.Encoding.UTF8.GetString(saved));
            Assert.Equal(json, Crypto.Decrypt(saved));
        }

        [Fact]
        public void HelperFormatsTimesStripsTagsAndRoundTripsBase64()
        {
            // 3725 seconds is 1 hour, 2 minutes and 5 seconds, giving "1:2:5" with no zero
            // padding. Leading zero units are dropped, so 65 gives "1:5".
            Assert.Equal("1:2:5", Helper.GetTimeFromSeconds(3725));
            Assert.Equal("1:5", Helper.GetTimeFromSeconds(65));
            Assert.Equal("59", Helper.GetTimeFromSeconds(59));
            Assert.Equal("Bring your card", Helper.StripTagsCharArray("<p>Bring <b>your</b> card</p>"));
            // Backslashes in the path come back as forward slashes.
            Assert.Equal("Stack Trace : C:/app/Program.cs Line No : 11", Helper.Stack_Trace(11, @"C:\app\Program.cs"));
            string raw = "{\"name\":\"Åsa\"}";
            Assert.Equal(raw, Helper.Base64Decode(Helper.Base64Encode(raw)));
        }

        [Fact]
        public void LogsFolderExistsAndLogFilesAreWrittenReplacedAndAppended()
        {
            Assert.True(Directory.Exists(clsGlobal._folderPath));
            ClsReadWrite writer = new ClsReadWrite();
            // The "N" format gives 32 hex digits without dashes, so each run gets a fresh name.
            string file = Path.Combine(clsGlobal._folderPath, Guid.NewGuid().ToString("N") + ".txt");

            // A file that does not exist reads as an empty string.
            Assert.Equal("", writer.readByStream(file));
            writer.writeByStream(file, "first");
            writer.writeByStream(file, "second");
            // writeByStream replaces the content and ends each write with a newline.
            Assert.Equal("second" + Environment.NewLine, writer.readByStream(file));
            writer.NewWriteByStream(file, "third");
            // NewWriteByStream appends to the file.
            Assert.Equal("second" + Environment.NewLine + "third" + Environment.NewLine, writer.readByStream(file));
            File.Delete(file);
        }

        [Fact]
        public void SharedStateServerAnswersOnLoopback()
        {
            SharedState.Start_Server();
            Assert.NotEqual(0, SharedState.ListenPort);

            using HttpClient client = new HttpClient();
            string body = client.GetStringAsync("http://localhost:" + SharedState.ListenPort + "/No_Such_File.txt").Result;

            // The handler answers a file it can't read with the error text.
            Assert.Contains("FileNotFoundException", body);
        }
    }
}
