/*
 * Load runs the profile builder and then the common builder, both writing to one shared issue
 * list. It runs the environment builder only when a profile came back, and uses that profile's
 * Environment to choose the file. The whole list then goes to the reporter in one call. Each
 * property stays null until Load sets it, and a builder that failed leaves its property null.
 */
using System.Collections.Generic;
using GARRALIN.DataInsight.Database.Edx.Configuration.Services;

namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public class ConfigProvider : IConfigProvider
    {
        private readonly IProfileConfigBuilder _profileConfigBuilder;
        private readonly ICommonConfigBuilder _commonConfigBuilder;
        private readonly IEnvironmentConfigBuilder _environmentConfigBuilder;
        private readonly IConfigIssuesReporter _issuesReporter;

        public ConfigProvider(IProfileConfigBuilder profileConfigBuilder, ICommonConfigBuilder commonConfigBuilder,
            IEnvironmentConfigBuilder environmentConfigBuilder, IConfigIssuesReporter issuesReporter)
        {
            _profileConfigBuilder = profileConfigBuilder;
            _commonConfigBuilder = commonConfigBuilder;
            _environmentConfigBuilder = environmentConfigBuilder;
            _issuesReporter = issuesReporter;
        }

        public CommonConfig CommonConfig { get; private set; }

        public EnvironmentConfig EnvironmentConfig { get; private set; }

        public ProfileConfig ProfileConfig { get; private set; }

        /// <summary>
        /// The profile names the environment to load. Every issue found is reported at the end,
        /// and the reporter throws when one of them is an error.
        /// </summary>
        public void Load()
        {
            var issues = new List<IConfigIssue>();
            ProfileConfig = _profileConfigBuilder.Build(issues);
            CommonConfig = _commonConfigBuilder.Build(issues);
            // A null profile means the file was unreadable or named no environment, so no
            // environment file is read. EnvironmentConfig then keeps whatever an earlier Load left
            // in it, which is null on the first call.
            if (ProfileConfig != null)
                EnvironmentConfig = _environmentConfigBuilder.Build(ProfileConfig.Environment, issues);
            // Reporting comes after every builder has run, so issues from all three files arrive
            // together.
            _issuesReporter.Report(issues);
        }
    }
}
