/*
 * Joins the bare file name to the folder the environment helper gives and reads the whole file. A
 * missing file throws, and ConfigBuilder.Read turns that into an error issue.
 */
using System.IO;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public class ConfigFileAccess : IConfigFileAccess
    {
        private readonly IEnvironmentHelper _environmentHelper;

        public ConfigFileAccess(IEnvironmentHelper environmentHelper)
        {
            _environmentHelper = environmentHelper;
        }

        public string ReadAllText(string fileName)
        {
            return File.ReadAllText(Path.Combine(_environmentHelper.GetConfigDir(), fileName));
        }
    }
}
