/*
 * Contract for reacting to Magellan failures: SOAP login faults, which return a boolean, exception
 * information reported by the service, and exceptions from series refresh, optionally silent, or
 * from reading the context.
 */
using System.Web.Services.Protocols;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx
{
    /// <summary>
    /// Interface to encapsulate the error handling.
    /// </summary>
    public interface IErrorHandler
    {
        bool HandleLoginExceptions(SoapException soapException);
        void HandleMagellanErrorInformation(ExceptionInformation exceptionInformation);
        void HandleMagellanSeriesRefreshError(System.Exception exception, bool silently);
        void HandleMagellanGetContextError(System.Exception exception);
    }
}
