using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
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

            Assert.NotEqual(json, System.Text.Encoding.UTF8.GetString(saved));
            Assert.Equal(json, Crypto.Decrypt(saved));
        }

        [Fact]
        public void HelperFormatsTimesStripsTagsAndRoundTripsBase64()
        {
            Assert.Equal("1:2:5", Helper.GetTimeFromSeconds(3725));
            Assert.Equal("1:5", Helper.GetTimeFromSeconds(65));
            Assert.Equal("59", Helper.GetTimeFromSeconds(59));
            Assert.Equal("Bring your card", Helper.StripTagsCharArray("<p>Bring <b>your</b> card</p>"));
            Assert.Equal("Stack Trace : C:/app/Program.cs Line No : 11", Helper.Stack_Trace(11, @"C:\app\Program.cs"));
            string raw = "{\"name\":\"Åsa\"}";
            Assert.Equal(raw, Helper.Base64Decode(Helper.Base64Encode(raw)));
        }

        [Fact]
        public void LogsFolderExistsAndLogFilesAreWrittenReplacedAndAppended()
        {
            Assert.True(Directory.Exists(clsGlobal._folderPath));
            ClsReadWrite writer = new ClsReadWrite();
            string file = Path.Combine(clsGlobal._folderPath, Guid.NewGuid().ToString("N") + ".txt");

            Assert.Equal("", writer.readByStream(file));
            writer.writeByStream(file, "first");
            writer.writeByStream(file, "second");
            Assert.Equal("second" + Environment.NewLine, writer.readByStream(file));
            writer.NewWriteByStream(file, "third");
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

    // It points Api_Manager.Base_Endpoint at the local server, so it stands with the other tests
    // that do.
    [Collection("Base address")]
    public class SubjectActivationTests
    {
        [Fact]
        public void SubjectActivationIsRefusedEvenWithASignedInUserAndTheServersOwnCode()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using LearningServer.Server server = new LearningServer.Server(port, TextWriter.Null);
            server.Start();
            string before = Api_Manager.Base_Endpoint;
            Api_Manager.Base_Endpoint = "http://127.0.0.1:" + port + "/";
            try
            {
                string jwt = server.Store.IssueJwt("1001");

                // Subject_Activator first asks for a code (no code sent), then sends the code.
                MelleTia.Models.Global_Responce asked = Api_Manager.Activate_Subject(jwt, "1001", "501", "9000000001", "");
                MelleTia.Models.Global_Responce sent = Api_Manager.Activate_Subject(jwt, "1001", "501", "9000000001", server.Store.IssueOtp("9000000001"));

                Assert.False(asked.status);
                Assert.False(sent.status);
                Assert.Contains("cannot be activated", sent.message);
                Assert.False(server.Store.IsActivated("1001", "501"));
            }
            finally
            {
                Api_Manager.Base_Endpoint = before;
            }
        }
    }
}
