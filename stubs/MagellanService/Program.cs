// Starts the Magellan stand-in server (see MagellanServer.cs) on the URL given as the first
// argument, or on the service URL of the shipped local environment config beside it.
using System;
using System.IO;
using System.Threading;
using GARRALIN.DataInsight.Database.Edx.Configuration;
using GARRALIN.DataInsight.Database.Edx.Configuration.Services;

namespace MagellanService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : null);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Serves the data file beside this program; a null URL means the shipped config's.
        /// </summary>
        public static MagellanServer Start(string url)
        {
            var dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            if (url == null)
                url = new ConfigSerializer<EnvironmentConfig>().Deserialize(File.ReadAllText(Path.Combine(dir, "EnvironmentConfig.Local.xml"))).MagellanApiServiceUrl;
            var server = new MagellanServer(MagellanData.Load(Path.Combine(dir, "MagellanData.xml")));
            server.Start(url);
            Console.WriteLine("Magellan stand-in listening on " + url);
            return server;
        }
    }
}
