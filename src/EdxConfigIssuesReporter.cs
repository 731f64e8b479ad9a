/*
 * Turns a list of configuration issues into one message. If any issue has Error rank, the message
 * is thrown as a COMException; otherwise it is shown in a warning box. A null or empty list does
 * nothing.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using GARRALIN.DataInsight.Database.Edx.Configuration;

namespace GARRALIN.DataInsight.Database.Edx
{
    public class EdxConfigIssuesReporter : IConfigIssuesReporter
    {
        public void Report(System.Collections.Generic.IList<IConfigIssue> issues)
        {
            if (issues == null || issues.Count == 0) return;

            var showError = issues.Any(i => i.Rank == ConfigIssueRank.Error);
            var thereAreOtherIssues = issues.Any(i => i.Rank != ConfigIssueRank.Error);

            var sb = new StringBuilder();

            // Headings: errors with others give "Errors and some other issues occurred…", errors
            // alone "Errors occurred…", others alone "Some issues occurred…".
            if (showError)
            {
                sb.Append("Errors");
                if (thereAreOtherIssues)
                    sb.Append(" and some other issues");                
            }
            else
            {
                if (thereAreOtherIssues)
                    sb.Append("Some issues");
            }

            sb.Append(" occurred while reading configuration:");

            // Each issue goes on its own line as two spaces, its rank, a colon and its message.
            foreach (var issue in issues)
            {
                sb.AppendLine();
                sb.AppendFormat("  {0}: {1}", issue.Rank, issue.Message);
            }

            if (showError)
            {
                // Throwing ends the method, so the message box is not shown when an error exists.
                throw new COMException(sb.ToString(), -2147219389);             
            }
            
            MessageBox.Show(sb.ToString(), @"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

}
