/*
 * Builds the common settings, adding any problems to the caller's list.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public interface ICommonConfigBuilder
    {
        CommonConfig Build(IList<IConfigIssue> issues);
    }
}
