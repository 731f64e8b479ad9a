/*
 * Builds the user profile, adding problems to the caller's list.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public interface IProfileConfigBuilder
    {
        ProfileConfig Build(IList<IConfigIssue> issues);
    }
}
