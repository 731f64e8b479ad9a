/*
 * Read-only view of an issue, as the reporter receives it.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public interface IConfigIssue
    {
        ConfigIssueRank Rank { get; }
        string Message { get; }
    }
}
