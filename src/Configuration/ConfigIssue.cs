/*
 * An issue record whose rank and message are set once, in the constructor, and can't be changed
 * from outside.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public class ConfigIssue : IConfigIssue
    {
        public ConfigIssue(ConfigIssueRank rank, string message)
        {
            Rank = rank;
            Message = message;
        }

        public ConfigIssueRank Rank { get; private set; }

        public string Message { get; private set; }
    }
}
