// Starts the local learning server (see Server.cs), which stands in for the client's server:
//   dotnet run --project stubs/LearningServer -- [port]
// The port comes from the command line, else from "port" in LearningData.json.
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LearningServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string dataFile = Path.Combine(AppContext.BaseDirectory, "LearningData.json");
            int port = args.Length > 0 ? int.Parse(args[0]) : (int)JObject.Parse(File.ReadAllText(dataFile))["port"];
            using var server = new Server(port, Console.Out, dataFile);
            server.Start();
            Console.WriteLine("Learning server listening on http://127.0.0.1:" + port + "/ (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
