/*
 * Severity of a configuration issue; the builders shown add only Error.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public enum ConfigIssueRank
    {
        Error,
        Warning
    }
}
