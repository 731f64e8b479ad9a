// Stand-in for the companion browser program "EViews Data Navigation" that BrowserOpener starts.
// Each start appends one line to EViewsDataNavigation.log in its own folder: "opened for <user>"
// (with " (inactive)" when started with /inactive), or "close" for /close. It never writes the
// password, and it does not talk to the extension's named pipe (no net.pipe client under Mono).
using System;
using System.IO;

namespace EViewsDataNavigation
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string line;
            if (Array.IndexOf(args, "/close") >= 0)
            {
                line = "close";
            }
            else
            {
                var user = Array.IndexOf(args, "-u");
                line = "opened for " + (user >= 0 && user + 1 < args.Length ? args[user + 1] : string.Empty);
                if (Array.IndexOf(args, "/inactive") >= 0)
                    line += " (inactive)";
            }
            var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EViewsDataNavigation.log");
            File.AppendAllText(log, line + Environment.NewLine);
        }
    }
}
