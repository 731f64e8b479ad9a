/*
 * Starts a process for a file path and argument string and returns it.
 */
using System.Diagnostics;

namespace GARRALIN.DataInsight.Database.Edx
{
	public class ProcessStarter : IProcessStarter
	{
		public Process Start(string filePath, string arguments)
		{
			return Process.Start(filePath, arguments);
		}
	}
}
