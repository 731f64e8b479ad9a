/*
 * Reads the file for one named environment, then checks that both of its required values are
 * present.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public class EnvironmentConfigBuilder : ConfigBuilder<EnvironmentConfig>, IEnvironmentConfigBuilder
    {
        public EnvironmentConfigBuilder(IConfigFileAccess fileAccess, IConfigSerializer<EnvironmentConfig> serializer)
            : base(fileAccess, serializer)
        {
        }

        /// <summary>
        /// Each environment has its own file, EnvironmentConfig.&lt;environment&gt;.xml.
        /// </summary>
        public EnvironmentConfig Build(string environment, IList<IConfigIssue> issues)
        {
            // For example, environment "Prod" gives "EnvironmentConfig.Prod.xml".
            var fileName = "EnvironmentConfig." + environment + ".xml";
            var config = Read(fileName, issues);
            if (config != null)
            {
                // Both checks always run and their results are ignored, so two blank values give
                // two errors in one pass. The config is still returned with its blanks, and the
                // errors are what stop loading.
                ErrorIfBlank(config.MagellanApiServiceUrl, "MagellanApiServiceUrl", fileName, issues);
                ErrorIfBlank(config.ApplicationName, "ApplicationName", fileName, issues);
            }
            return config;
        }
    }
}
