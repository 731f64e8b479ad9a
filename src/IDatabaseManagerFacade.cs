/*
 * Contract around EViews EDX database management: configuring server preferences, reading
 * attributes, opening a database with open/create and read/write modes, and proposing object
 * names.
 */
using System.Web.Services.Protocols;
using EViewsEdx;

namespace GARRALIN.DataInsight.Database.Edx
{
    public interface IDatabaseManagerFacade
    {
        bool ConfigurePreferences(string server, string username, string password, out string prefs);
        object GetAttributes(string clientInfo);
        IDatabase OpenDb(string databaseId, OpenCreateMode oc_mode, ReadWriteMode rw_mode, string server, string username, string password);
        bool ProposeName(ref string objectId, DbFormat destFormat, string destFreqInfo);
    }
}
