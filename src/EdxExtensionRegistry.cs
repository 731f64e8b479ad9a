/*
 * Builds the Unity container holding every dependency of the extension and installs it as the
 * global service locator. Types registered with ContainerControlledLifetimeManager have one
 * instance per container, shared by every object resolved from it; this is how the facade's login
 * cache and proxy settings reach each Db it creates. Every other type gets a new instance on each
 * resolve.
 */
using GARRALIN.DataInsight.Database.Edx.Configuration;
using GARRALIN.DataInsight.Database.Edx.Configuration.Services;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Translators;
using CommonServiceLocator;
using Unity;
using Unity.Lifetime;
using Unity.ServiceLocation;

namespace GARRALIN.DataInsight.Database.Edx
{
    public class EdxExtensionRegistry
    {
        public static IUnityContainer InitializeContainer()
        {
            var container = new UnityContainer();
            RegisterTypes(container);
            var locator = new UnityServiceLocator(container);
            // The lambda captures this locator, so each later call replaces the provider with its
            // own container.
            ServiceLocator.SetLocatorProvider(() => locator);
            return container;
        }

        private static void RegisterTypes(IUnityContainer container)
        {
            // A single Service per container, so the URL, timeout and proxy set by the facade
            // apply to every user of it.
            container.RegisterType<Magellan.Service>(new ContainerControlledLifetimeManager());

            container.RegisterType<IConfigIssuesReporter, EdxConfigIssuesReporter>();

            container.RegisterType<IProfileConfigBuilder, ProfileConfigBuilder>();
            container.RegisterType<ICommonConfigBuilder, CommonConfigBuilder>();
            container.RegisterType<IEnvironmentConfigBuilder, EnvironmentConfigBuilder>();
            container.RegisterType<IEnvironmentHelper, EnvironmentHelper>();

            container.RegisterType<IConfigSerializer<CommonConfig>, ConfigSerializer<CommonConfig>>();
            container.RegisterType<IConfigSerializer<EnvironmentConfig>, ConfigSerializer<EnvironmentConfig>>();
            container.RegisterType<IConfigSerializer<ProfileConfig>, ConfigSerializer<ProfileConfig>>();

            container.RegisterType<IConfigFileAccess, ConfigFileAccess>();            

            container.RegisterType<IConfigProvider, ConfigProvider>(new ContainerControlledLifetimeManager());

            // One Credentials per container, acting as the shared login cache that GetContext
            // reads and writes.
            container.RegisterType<ICredentials, Credentials>(new ContainerControlledLifetimeManager());

            container.RegisterType<ISettings, Settings>(new ContainerControlledLifetimeManager());

            container.RegisterType<IProcessStarter, ProcessStarter>();
            container.RegisterType<IBrowserOpener, BrowserOpener>();
            container.RegisterType<IErrorHandler, ErrorHandler>();
            container.RegisterType<IMagellanContextAccessor, MagellanContextAccessor>();
            container.RegisterType<IIdentityTranslator, IdentityTranslator>();
            container.RegisterType<IAttributeTranslator, AttributeTranslator>();
            container.RegisterType<IMagellanObjectReader, MagellanObjectReader>();
            // Transient, but DbMgr resolves it once and keeps that instance for its lifetime.
            container.RegisterType<IDatabaseManagerFacade, DatabaseManagerFacade>();
        }
    }
}
