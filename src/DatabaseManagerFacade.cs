/*
 * Carries out the database manager operations for DbMgr against the Magellan web service proxy.
 * Every public entry first runs InitConfigurationIfNecessary, which loads configuration once and
 * points the proxy at the configured URL with its timeout and HTTP proxy settings. GetContext
 * validates credentials with the service and stores them in the shared ICredentials, so later
 * calls with the same login make no remote call. OpenDb then hands the same shared dependencies to
 * a new Db.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Web.Services.Protocols;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Configuration;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Translators;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx
{
    public class DatabaseManagerFacade : IDatabaseManagerFacade
    {
        private readonly Service _ws;
        private readonly IConfigProvider _configProvider;
        private readonly IBrowserOpener _browserOpener;
        private readonly IErrorHandler _errorHandler;
        private readonly ICredentials _credentials;
        private readonly ISettings _settings;
        private readonly IMagellanContextAccessor _contextAccessor;
        private readonly IIdentityTranslator _identityTranslator;
        private readonly IAttributeTranslator _attributeTranslator;
        private readonly IMagellanObjectReader _objectReader;

        /// <summary>
        /// Set only after every setup step has run, so if loading or proxy setup throws, the next
        /// call tries again.
        /// </summary>
        private bool _wasConfigurationInitCalled;

        public DatabaseManagerFacade(Service ws, IConfigProvider configProvider, IBrowserOpener browserOpener,
            IErrorHandler errorHandler, ICredentials credentials, ISettings settings, IMagellanContextAccessor contextAccessor, 
            IIdentityTranslator identityTranslator, IAttributeTranslator attributeTranslator, IMagellanObjectReader objectReader)
        {
            _ws = ws;
            _configProvider = configProvider;
            _browserOpener = browserOpener;
            _errorHandler = errorHandler;
            _credentials = credentials;
            _settings = settings;
            _contextAccessor = contextAccessor;
            _identityTranslator = identityTranslator;
            _attributeTranslator = attributeTranslator;
            _objectReader = objectReader;
        }

        private void InitConfigurationIfNecessary()
        {
            if (_wasConfigurationInitCalled) return;
            _configProvider.Load();
            _ws.Url = _configProvider.EnvironmentConfig.MagellanApiServiceUrl;
            _ws.EnableDecompression = true;
            _ws.Timeout = GetTimeout();
            // HttpProxyConfig always sets IxbetroSupport, so the proxy's own credentials are
            // assigned on every initialization.
            HttpProxy.SetupHTTPProxy(_ws, HttpProxyConfig());
            _wasConfigurationInitCalled = true;
        }

        public bool ConfigurePreferences(string server, string username, string password, out string prefs)
        {
            InitConfigurationIfNecessary();

            // A blank username falls back to the cached login; the cached password is filled in
            // only when the username equals the cached login, so a different user must give a
            // password.
            if (username.IsBlank()) username = _credentials.Login;
            if (password.IsBlank() && username == _credentials.Login) password = _credentials.Password;

            // GetContext throws if either value is still blank; on success nothing is returned,
            // and failures surface through the error handler.
            GetContext(username, password);

            // Timeout is given in milliseconds; with Timeout 60 and SeriesPerEViewsRead 100 this
            // yields "timeout:60000;readblocksize:100;appname:" followed by the application name.
            // The method always returns true.
            prefs = "timeout:" + GetTimeout() + ";readblocksize:" + GetReadBlockSize() + ";appname:" + _configProvider.EnvironmentConfig.ApplicationName;
            return true;
        }

        public IDatabase OpenDb(string databaseId, OpenCreateMode oc_mode, ReadWriteMode rw_mode, string server, string username, string password)
        {
            InitConfigurationIfNecessary();

            // databaseId and both modes are not read; unlike ConfigurePreferences, blank
            // credentials get no fallback and make GetContext throw.
            GetContext(username, password);

            return new Db(_ws, _credentials, _errorHandler, _browserOpener, _contextAccessor, _identityTranslator, _attributeTranslator, _objectReader);            
        }

        public object GetAttributes(string clientInfo)
        {
            InitConfigurationIfNecessary();
            // Only readblocksize comes from configuration; the rest of the attribute string is
            // fixed.
            return "name=Example Data, description=Example Data Database,type=Example Data, server=Example Data Server, login=user|pass, readblocksize=" + GetReadBlockSize() + ",search=browser, nocreate, readonly, sig=YOUR_EDX_SIGNATURE";
        }

        /// <summary>
        /// Strips a "#" suffix from the name; for Igi it also drops a ".freq" suffix when that
        /// frequency equals the translated destination frequency, with D and D7 treated as equal.
        /// Example: "GDP.Q#2" with a destination translating to "Q" becomes "GDP". Always returns
        /// false.
        /// </summary>
        public bool ProposeName(ref string objectId, DbFormat destFormat, string destFreqInfo)
        {
            InitConfigurationIfNecessary();

            if (destFormat == DbFormat.Default)
            {
                var pos = objectId.IndexOf('#');
                if (pos >= 0) 
                    objectId = objectId.Substring(0, pos);
            }
            else if (destFormat == DbFormat.Igi)
            {
                var pos = objectId.IndexOf('#');
                if (pos >= 0)
                    objectId = objectId.Substring(0, pos);

                var objParts = objectId.Split('.');
                // Only names with exactly one dot are shortened; "A.B.Q" is left as is.
                if (objParts.Length == 2)
                {
                    var frequency = objParts[1];
                    var freqInfo = _identityTranslator.EViewsFreqInfoToIgiVersion(destFreqInfo);
                    if (frequency == freqInfo || (frequency == "D7" && freqInfo == "D") || (frequency == "D" && freqInfo == "D7"))
                        objectId = objParts[0];
                }
            }
            
            return false;
        }
        
        private void GetContext(string username, string password)
        {
            // Blank input raises a COMException with an empty message and a fixed error code.
            if (username.IsBlank() || password.IsBlank())
                throw new COMException(string.Empty, -2147220688);

            // Matching cached credentials mean the login was already done, so the service is not
            // called.
            if (username == _credentials.Login && password == _credentials.Password)
                return;

            ExceptionInformation errInfoCtx;
            Magellan.MnemonicPreference? defaultPref;

            try
            {
                // The shorter connection timeout applies only to the login call; the finally block
                // restores the normal timeout even when the call throws.
                _ws.Timeout = GetConnectionTimeout();
                try
                {
                    _ws.GetContext(username, password, _configProvider.EnvironmentConfig.ApplicationName, out defaultPref, out errInfoCtx);
                    // The error object is checked before caching, so credentials are stored only
                    // if this handler returns without throwing.
                    _errorHandler.HandleMagellanErrorInformation(errInfoCtx);
                    _credentials.Login = username;
                    _credentials.Password = password;
                }
                catch (SoapException ex)
                {
                    // When the handler classes the SOAP fault as a login failure, the cached
                    // credentials are cleared; otherwise it goes to the general context error
                    // handler.
                    if (_errorHandler.HandleLoginExceptions(ex))
                        _credentials.Clear();
                    else
                        _errorHandler.HandleMagellanGetContextError(ex);
                }
                catch (Exception ex)
                {
                    // COMExceptions are rethrown unchanged so their error codes reach the caller
                    // instead of being handled again.
                    if (ex is COMException) throw;
                    _errorHandler.HandleMagellanGetContextError(ex);
                }
            }
            finally
            {
                _ws.Timeout = GetTimeout();
            }
        }

        private int GetTimeout()
        {
            // Configuration holds seconds, the proxy wants milliseconds: 30 becomes 30000.
            return _configProvider.CommonConfig.Timeout * 1000;
        }

        private int GetConnectionTimeout()
        {
            return _configProvider.CommonConfig.ConnectionTimeout * 1000;
        }

        private int GetReadBlockSize()
        {
            return _configProvider.CommonConfig.SeriesPerEViewsRead;
        }

        private ProxyConfig HttpProxyConfig()
        {
            return new ProxyConfig
            {
                ProxyUseProxy = _configProvider.CommonConfig.UseProxy,
                ProxyDetectProxy = _configProvider.CommonConfig.DetectProxySettings,
                ProxyAddress = _configProvider.CommonConfig.ProxySettings.Server,
                ProxyPort = _configProvider.CommonConfig.ProxySettings.Port,
                ProxyUser = _configProvider.CommonConfig.ProxySettings.Username,
                ProxyPassword = _configProvider.CommonConfig.ProxySettings.Password,
                IxbetroSupport = true
            };
        }
    }
}
