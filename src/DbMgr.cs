/*
 * Serves as the COM-visible database manager: its constructor builds the Unity container and
 * resolves the facade and browser opener from it. Configuration, attributes, opening and name
 * proposals are forwarded to the facade. Copy, delete and rename return false, GetDatabaseIds
 * returns an empty string, and AdjustSearchNamePattern and SetPreferences do nothing. Each DbMgr
 * builds its own container and so owns its own shared instances of the service proxy,
 * configuration and credentials.
 */
using System.Runtime.InteropServices;
using EViewsEdx;
using Unity;

namespace GARRALIN.DataInsight.Database.Edx
{
    /// <summary>
    /// The fixed Guid is the COM class identity; with ClassInterfaceType.None callers reach the
    /// object only through IDatabaseManager.
    /// </summary>
    [Guid(DbMgrGuid)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DbMgr : IDatabaseManager
    {
        private const string DbMgrProgId = "GARRALIN.DataInsight.Database.Edx";
        private const string DbMgrGuid = "19AE8C44-04C2-4f90-B30C-61A4BD3CA8A2";

        private readonly IUnityContainer _container;
        private readonly IDatabaseManagerFacade _facade;
        private readonly IBrowserOpener _browserOpener;

        public DbMgr()
        {
            // InitializeContainer also installs this container as the global service locator, so
            // the most recently built DbMgr's container is the one the locator serves.
            _container = EdxExtensionRegistry.InitializeContainer();
            _facade = _container.Resolve<IDatabaseManagerFacade>();
            _browserOpener = _container.Resolve<IBrowserOpener>();
        }

        public void AdjustSearchNamePattern(ref string objectIdPattern)
        {

        }

        public void Close()
        {
            _browserOpener.CloseExeIfNecessary();
            System.GC.Collect();
        }

        public bool ConfigurePreferences(string server, string username, string password, out string prefs)
        {
            // Prefs produced by the facade are passed to SetPreferences, which ignores them; the
            // facade already applied the settings.
            if (_facade.ConfigurePreferences(server, username, password, out prefs))
            {
                SetPreferences(prefs);
                return true;
            }
            return false;
        }

        public bool CopyDb(string srcDatabaseId, string destDatabaseId, string server, string username, string password, bool overwrite)
        {
            return false;
        }

        public bool DeleteDb(string databaseId, string server, string username, string password)
        {
            return false;
        }

        public object GetAttributes(string clientInfo)
        {            
            return _facade.GetAttributes(clientInfo);
        }

        public object GetDatabaseIds(string server, string username, string password)
        {
            return string.Empty;
        }

        public IDatabase OpenDb(string databaseId, OpenCreateMode oc_mode, ReadWriteMode rw_mode, string server, string username, string password) 
        {            
            return _facade.OpenDb(databaseId, oc_mode, rw_mode, server, username, password);
        }

        public bool ProposeName(ref string objectId, DbFormat destFormat, string destFreqInfo)
        {
            return _facade.ProposeName(ref objectId, destFormat, destFreqInfo);            
        }

        public bool RenameDb(string srcDatabaseId, string destDatabaseId, string server, string username, string password)
        {
            return false;
        }

        public void SetPreferences(string prefs)
        {
            //nothing, parameters are set in ConfigurePreferences
        }

        #region Unmanaged C++ code requires these ugly hacks...

        /// <summary>
        /// Explicit interface implementations forward to the public methods so COM calls through
        /// the interface reach the same code.
        /// </summary>
        object IDatabaseManager.GetAttributes(string clientInfo)
        {
            return GetAttributes(clientInfo);
        }

        object IDatabaseManager.GetDatabaseIds(string server, string username, string password)
        {
            return GetDatabaseIds(server, username, password);
        }

        #endregion
    }
}
