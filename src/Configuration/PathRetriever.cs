using System.IO;

namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public static class PathRetriever
    {
        private const string ExeName = "EViewsDataNavigation.exe";

        /// <summary>
        /// The folder of this assembly.
        /// </summary>
        public static string GetExeDir()
        {
            return Path.GetDirectoryName(typeof(PathRetriever).Assembly.Location);
        }

        /// <summary>
        /// The companion browser's executable, beside this assembly.
        /// </summary>
        public static string GetExePath()
        {
            return Path.Combine(GetExeDir(), ExeName);
        }
    }
}
