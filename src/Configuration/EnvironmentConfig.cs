/*
 * Per-environment settings; EnvironmentConfigBuilder adds an error when either one is blank.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public class EnvironmentConfig
    {
        public string MagellanApiServiceUrl { get; set; }
        public string ApplicationName { get; set; }
    }
}
