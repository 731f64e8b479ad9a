/*
 * Turns server error messages into COMExceptions carrying database error codes. Login failures are
 * recognised by reason tags in the message text. The other handlers defer to that check before
 * raising their own metadata or refresh errors.
 */
using System;
using System.Runtime.InteropServices;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx
{
	public class ErrorHandler : IErrorHandler
	{
		/// <summary>
		/// Returns false for a blank message or one without a user id or password reason tag;
		/// otherwise it throws, so it never returns true.
		/// </summary>
		public bool HandleLoginErrorMessage(string message)
		{
			if (message.IsBlank())
			{
				return false;
			}

			if (!(message.Contains("<reason>userid not valid</reason>")) && 
				!(message.Contains("<reason>password not valid</reason>")))
			{
				return false;
			}

			throw new COMException(string.Empty, (int)EViewsDbError.LdWebErr);
		}

		public bool HandleLoginExceptions(SoapException exception)
		{
			return HandleLoginErrorMessage(exception.Message);
		}

		public void HandleMagellanErrorInformation(ExceptionInformation information)
		{
			if (information != null)
			{
				if (!HandleLoginErrorMessage(information.Message))
				{
					throw new COMException(information.Message, (int)EViewsDbError.MetadataSync);
				}
			}
		}

		public void HandleMagellanSeriesRefreshError(Exception exception, bool silently)
		{
			string message = "Problem occurred while getting series from the server.";
			if (exception.Message.IsNotBlank())
			{
				message += "\n" + exception.Message;
			}

			// When silently is true the error is thrown to the caller; otherwise it is only shown
			// in a dialog and the method returns normally.
			if (silently)
			{
				throw new COMException(message, (int)EViewsDbError.MetadataSync);
			}
			else
			{
				MessageBox.Show(message, 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void HandleMagellanGetContextError(Exception exception)
		{
			string message = "Problem occurred while getting context from server.";
			if (exception.Message.IsNotBlank())
			{
				message += "\n" + exception.Message;
			}

			throw new COMException(message, (int)EViewsDbError.MetadataSync);
		}
	}
}
