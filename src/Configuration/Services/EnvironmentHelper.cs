/*
 * Configuration files are read from the same folder as this assembly.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public class EnvironmentHelper : IEnvironmentHelper
    {
        public string GetConfigDir()
        {
            return PathRetriever.GetExeDir();
        }
    }
}
