/*
 * Tests the translators, the error handler and the proxy setup with no server. Each test builds
 * its inputs directly and checks the ids, attribute rows, error codes, proxy settings and lookup
 * tables that result. The class is outside the "Magellan" collection and uses no fixture.
 */
using System;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Web.Services.Protocols;
using System.Xml;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Magellan;
using GARRALIN.DataInsight.Database.Edx.Translators;
using Xunit;

namespace GARRALIN.DataInsight.Database.Edx.Tests
{
    public class RuleTests
    {
        private readonly IdentityTranslator _identity = new IdentityTranslator(new Settings());

        [Fact]
        public void IdentityTranslatorSplitsBankRevisionVersionAndType()
        {
            // Bank comes before the backslash, the mnemonic and version are split at the dot, and
            // the 14 digits after # parse as year, month, day, hour, minute and second. With no
            // type segment the series type stays null.
            var id = _identity.ToIgi("USECON\\GDP.Q#20261127143000", "A");
            Assert.Equal(new object[] { "USECON", "GDP", "Q", null, new DateTime(2026, 11, 27, 14, 30, 0) },
                new object[] { id.Bank, id.Mnemonic, id.Version, id.SeriesType, id.SyncTime });

            // The id has no version, so it is taken from the frequency info (q(jan) gives Q). With
            // no revision and no type, the series type is HIST here, unlike the revised id above.
            id = _identity.ToIgi("GDP", "q(jan) 2000 2001");
            Assert.Equal(new object[] { null, "Q", "HIST" }, new object[] { id.Bank, id.Version, id.SeriesType });

            id = _identity.ToIgi("GDP.Q.FCST", "A");
            Assert.Equal(new object[] { null, "Q", "FCST" }, new object[] { id.Bank, id.Version, id.SeriesType });

            // d5(mon-fri) yields version D, and blank info yields an empty version, not null.
            Assert.Equal("D", _identity.EViewsFreqInfoToIgiVersion("d5(mon-fri) 2000 2010"));
            Assert.Equal("", _identity.EViewsFreqInfoToIgiVersion(" "));
        }

        [Fact]
        public void IdentityTranslatorWritesIdsThatSplitBack()
        {
            var id = new IgiSeriesIdForRefresh { Bank = "USECON", Mnemonic = "GDP", SeriesType = "FCST", SyncTime = new DateTime(2026, 1, 2) };
            // The empty version still writes its dot, which keeps FCST in the type segment, and
            // the sync time is written in the 14-digit form that ToIgi parses.
            Assert.Equal("USECON\\GDP..FCST#20260102000000", _identity.ToEViews(id, true));
            // Reading back with blank frequency info leaves the version empty instead of filling
            // it from the frequency.
            var back = _identity.ToIgi(_identity.ToEViews(id, true), "");
            Assert.Equal(new object[] { "GDP", "", "FCST", id.SyncTime }, new object[] { back.Mnemonic, back.Version, back.SeriesType, back.SyncTime });
            // With series type HIST and no sync time set, only the mnemonic and version are
            // written.
            Assert.Equal("GDP.Q", _identity.ToEViews(new IgiSeriesIdForRefresh { Mnemonic = "GDP", Version = "Q", SeriesType = "HIST" }, true));
        }

        [Fact]
        public void AttributeTranslatorLeavesOutBlankOptionalRows()
        {
            var header = new IgiSeriesHeader
            {
                SeriesId = new IgiSeriesId { Mnemonic = "M", Version = "V", SeriesType = "T" },
                Attributes = new IgiSeriesAttributes { Frequency = "ANNL", StartDate = new DateTime(1990, 1, 1), SourceList = new string[0], Unit = " " }
            };
            // Rows keep a fixed order, with end taken from the last argument. The empty source
            // list still gets a source row with an empty value, while the blank unit gets none, so
            // the ninth row's name is null.
            var rows = new AttributeTranslator(new Settings()).ToEViews(header, null, null, new DateTime(2000, 1, 1));
            Assert.Equal(new object[] { "last_update", "freq", "start", "end", "hilo", "lohi", "source", "description", null },
                new[] { rows[0, 0], rows[1, 0], rows[2, 0], rows[3, 0], rows[4, 0], rows[5, 0], rows[6, 0], rows[7, 0], rows[8, 0] });
            // ANNL becomes A(JAN), the unset conversions fall to "default", and the description
            // joins mnemonic, version and type with dots.
            Assert.Equal(new object[] { "A(JAN)", new DateTime(1990, 1, 1), new DateTime(2000, 1, 1), "default", "default", "", "M.V.T" },
                new[] { rows[1, 1], rows[2, 1], rows[3, 1], rows[4, 1], rows[5, 1], rows[6, 1], rows[7, 1] });
        }

        [Fact]
        public void ErrorHandlerTellsLoginErrorsFromOthers()
        {
            var handler = new ErrorHandler();
            var fault = new SoapException("<reason>userid not valid</reason>", XmlQualifiedName.Empty);
            Assert.Equal(EViewsDbError.LdWebErr, Assert.Throws<COMException>(() => handler.HandleLoginExceptions(fault)).HResult);
            Assert.False(handler.HandleLoginExceptions(new SoapException("timeout", XmlQualifiedName.Empty)));

            // Null error information does nothing; a message becomes a MetadataSync COMException
            // carrying that message.
            handler.HandleMagellanErrorInformation(null);
            var ex = Assert.Throws<COMException>(() => handler.HandleMagellanErrorInformation(new ExceptionInformation { Message = "bank closed" }));
            Assert.Equal(new object[] { EViewsDbError.MetadataSync, "bank closed" }, new object[] { ex.HResult, ex.Message });

            // The refresh error puts a fixed line and a newline before the inner message.
            ex = Assert.Throws<COMException>(() => handler.HandleMagellanSeriesRefreshError(new Exception("down"), true));
            Assert.Equal("Problem occurred while getting series from the server.\ndown", ex.Message);
            // An empty inner message leaves only the fixed text, with no trailing newline.
            ex = Assert.Throws<COMException>(() => handler.HandleMagellanGetContextError(new Exception("")));
            Assert.Equal(new object[] { EViewsDbError.MetadataSync, "Problem occurred while getting context from server." }, new object[] { ex.HResult, ex.Message });
        }

        [Fact]
        public void HttpProxyFollowsTheProxySettings()
        {
            var service = new Service();
            // With Ixbetro support on, no proxy is set, and the proxy user and password become the
            // service's own credentials.
            HttpProxy.SetupHTTPProxy(service, new ProxyConfig { ProxyUser = "u", ProxyPassword = "p", IxbetroSupport = true });
            Assert.Null(service.Proxy);
            Assert.Equal("u", ((NetworkCredential)service.Credentials).UserName);

            service = new Service();
            // A user with no password gives the proxy the default network credentials, and the
            // service uses default credentials.
            HttpProxy.SetupHTTPProxy(service, new ProxyConfig { ProxyUseProxy = true, ProxyUser = "u" });
            Assert.Same(CredentialCache.DefaultNetworkCredentials, service.Proxy.Credentials);
            Assert.True(service.UseDefaultCredentials);

            service = new Service();
            // A user and password together become the proxy's credentials.
            HttpProxy.SetupHTTPProxy(service, new ProxyConfig { ProxyUseProxy = true, ProxyUser = "u", ProxyPassword = "p" });
            Assert.Equal("p", ((NetworkCredential)service.Proxy.Credentials).Password);

            service = new Service();
            // With detection off, the proxy is built from the configured host and port. A user
            // with no password gets an empty password, and the service stops using default
            // credentials.
            HttpProxy.SetupHTTPProxy(service, new ProxyConfig { ProxyUseProxy = true, ProxyDetectProxy = false, ProxyAddress = "proxy.example", ProxyPort = "3128", ProxyUser = "u" });
            Assert.Equal(new Uri("http://proxy.example:3128/"), ((WebProxy)service.Proxy).Address);
            Assert.Equal(new object[] { "u", "" }, new object[] { ((NetworkCredential)service.Proxy.Credentials).UserName, ((NetworkCredential)service.Proxy.Credentials).Password });
            Assert.False(service.UseDefaultCredentials);

            service = new Service();
            // With no user at all, the proxy takes CredentialCache.DefaultCredentials, and the
            // service uses default credentials.
            HttpProxy.SetupHTTPProxy(service, new ProxyConfig { ProxyUseProxy = true, ProxyDetectProxy = false, ProxyAddress = "proxy.example", ProxyPort = "3128" });
            Assert.Same(CredentialCache.DefaultCredentials, service.Proxy.Credentials);
            Assert.True(service.UseDefaultCredentials);
        }

        [Fact]
        public void FrequencyConversionAndDistributionTables()
        {
            // Codes without an entry in the table, and a blank code, give null.
            Assert.Equal(new[] { "M", "W(TUE)", "F(MON2)", "F(MON1)", "D7", null, null },
                new[] { "mont", "WMO", "B1SU", "B2SU", "DAY", "XXXX", " " }.Select(FrequencyTranslator.ToEViews));
            // The codes 9 and 0 both give "default".
            Assert.Equal(new[] { "average", "first_na", "default", "max", "min_na", "default" },
                new[] { 1, 8, 9, 12, 15, 0 }.Select(ConversionTranslator.ToEViewsHiLo));
            // Codes 9 and 42 both give "default", and two codes, 2 and 8, both give cubic.
            Assert.Equal(new[] { "quad_a", "cubic", "const_s", "const_a", "linear", "cubic", "none", "default", "default" },
                new[] { 3, 2, 4, 5, 7, 8, 11, 9, 42 }.Select(DistributionTranslator.ToEViewsLoHi));
        }
    }
}
