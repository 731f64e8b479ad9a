/*
 * Builds the settings for one named environment, adding problems to the shared list.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public interface IEnvironmentConfigBuilder
    {
        EnvironmentConfig Build(string environment, IList<IConfigIssue> issues);
    }
}
