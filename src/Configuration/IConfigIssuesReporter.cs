/*
 * Receives every issue collected during one ConfigProvider.Load call.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public interface IConfigIssuesReporter
    {
        void Report(IList<IConfigIssue> issues);
    }
}
