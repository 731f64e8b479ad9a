namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public interface IEnvironmentHelper
    {
        /// <summary>
        /// The folder that holds the configuration files.
        /// </summary>
        string GetConfigDir();
    }
}
