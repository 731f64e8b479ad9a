/*
 * Reads CommonConfig.xml from the config folder through the base Read. It checks no field, so any
 * file that reads and deserializes counts as valid, and a failure gives null plus one error.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public class CommonConfigBuilder : ConfigBuilder<CommonConfig>, ICommonConfigBuilder
    {
        private const string FileName = "CommonConfig.xml";

        public CommonConfigBuilder(IConfigFileAccess fileAccess, IConfigSerializer<CommonConfig> serializer)
            : base(fileAccess, serializer)
        {
        }

        public CommonConfig Build(IList<IConfigIssue> issues)
        {
            return Read(FileName, issues);
        }
    }
}
