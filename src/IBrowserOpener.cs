/*
 * Contract for opening and closing an external executable only when needed, given credentials.
 */
using GARRALIN.DataInsight.Database.Edx.Contracts;

namespace GARRALIN.DataInsight.Database.Edx
{
    public interface IBrowserOpener
    {
        void OpenExeIfNecessary(ICredentials credentials, bool inactive);
        void CloseExeIfNecessary();
    }
}
