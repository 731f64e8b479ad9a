/*
 * Starts or closes an external executable through an injected process starter. With non-empty
 * credentials it launches the executable with login arguments; otherwise it asks the executable to
 * close. Any failure is rethrown as a COMException that carries the original message.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Configuration;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using Unity;

namespace GARRALIN.DataInsight.Database.Edx
{
	public class BrowserOpener : IBrowserOpener
	{
		private readonly IProcessStarter _processStarter;

		public BrowserOpener(IProcessStarter processStarter)
		{
			_processStarter = processStarter;
		}

		public void OpenExeIfNecessary(ICredentials credentials, bool inactive)
		{
			var exePath = PathRetriever.GetExePath();
			// Set before either branch so relative paths resolve against the executable's own
			// folder.
			Environment.CurrentDirectory = PathRetriever.GetExeDir();
			try
			{
				if (credentials != null && !credentials.AreEmpty)
				{
					string inactiveFlag = inactive ? "/inactive" : string.Empty;
					string args = string.Format(" {0} {1} \"{2}\" {3} \"{4}\"", inactiveFlag, "-u", EscapeQuotedArgument(credentials.Login), "-p", EscapeQuotedArgument(credentials.Password));
					_processStarter.Start(exePath, args);
				}
				else
				{
					CloseExeIfNecessary();
				}
			}
			catch (Exception ex)
			{
				throw new COMException("Cannot open EViews Data Navigation.\r\n" + ex.Message);
			}
		}

		public void CloseExeIfNecessary()
		{
			string path = PathRetriever.GetExePath();
			_processStarter.Start(path, "/close");
		}

		/// <summary>
		/// Follows Windows argument quoting. Backslashes before a quote are doubled and the quote
		/// is escaped, so a\"b becomes a\\\"b. Trailing backslashes are doubled so they cannot
		/// escape the closing quote the caller adds.
		/// </summary>
		private static string EscapeQuotedArgument(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;
			string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
			return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
		}
	}
}
