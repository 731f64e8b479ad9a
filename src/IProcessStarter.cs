/*
 * Contract for starting a process from a file path and argument string.
 */
using System.Diagnostics;

namespace GARRALIN.DataInsight.Database.Edx
{
    public interface IProcessStarter
    {
        Process Start(string filePath, string arguments);
    }
}
