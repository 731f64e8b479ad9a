/*
 * Reads ProfileConfig.xml. It returns null both when the file can't be read and when it names no
 * environment, and each case adds exactly one error. ConfigProvider relies on that null to skip
 * the environment file.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public class ProfileConfigBuilder : ConfigBuilder<ProfileConfig>, IProfileConfigBuilder
    {
        private const string FileName = "ProfileConfig.xml";

        public ProfileConfigBuilder(IConfigFileAccess fileAccess, IConfigSerializer<ProfileConfig> serializer)
            : base(fileAccess, serializer)
        {
        }

        /// <summary>
        /// A profile that names no environment counts as missing.
        /// </summary>
        public ProfileConfig Build(IList<IConfigIssue> issues)
        {
            var config = Read(FileName, issues);
            if (config == null) return null;
            // For example, Environment "  " counts as blank: it adds "Environment is blank in
            // ProfileConfig.xml" and gives null.
            return ErrorIfBlank(config.Environment, "Environment", FileName, issues) ? null : config;
        }
    }
}
