using System;
using System.IO;
using System.Runtime.InteropServices;
using CommonServiceLocator;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Configuration;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using Xunit;
using static GARRALIN.DataInsight.Database.Edx.Tests.MagellanFixture;

namespace GARRALIN.DataInsight.Database.Edx.Tests
{
    [Collection("Magellan")]
    public class DbMgrTests
    {
        [Fact]
        public void ConfigurePreferencesLogsInAndReusesTheCachedLogin()
        {
            IDatabaseManager manager = new DbMgr();
            string prefs;
            Assert.True(manager.ConfigurePreferences("", User, Password, out prefs));
            // The preferences come back as semicolon-separated name:value pairs, and the read
            // block size here must agree with the readblocksize that the attributes test expects.
            Assert.Equal("timeout:30000;readblocksize:50;appname:EViews", prefs);
            // A blank user and password are expected to succeed only because this same manager
            // logged in just above.
            Assert.True(manager.ConfigurePreferences("", "", "", out prefs));

            // A blank user on a fresh manager fails with a different HResult from the two logins
            // below. The same code is expected from OpenDb without credentials.
            Assert.Equal(-2147220688, Assert.Throws<COMException>(() => new DbMgr().ConfigurePreferences("", "", Password, out prefs)).HResult);
            Assert.Equal(EViewsDbError.LdWebErr, Assert.Throws<COMException>(() => new DbMgr().ConfigurePreferences("", User, "wrong", out prefs)).HResult);
            Assert.Equal(EViewsDbError.LdWebErr, Assert.Throws<COMException>(() => new DbMgr().ConfigurePreferences("", "nobody", Password, out prefs)).HResult);
        }

        [Fact]
        public void GetAttributesGivesTheConfiguredReadBlockSize()
        {
            // The trailing comma in the pattern keeps a longer value such as 500 from matching the
            // expected 50.
            Assert.Contains("readblocksize=50,", (string)new DbMgr().GetAttributes(""));
        }

        [Fact]
        public void OpenDbNeedsCredentialsAndGivesAWorkingDb()
        {
            var manager = LoggedInManager();
            // The manager is already logged in, yet OpenDb with a blank user and password still
            // fails, so opening does not fall back on the cached login.
            Assert.Equal(-2147220688, Assert.Throws<COMException>(() => manager.OpenDb("", OpenCreateMode.Open, ReadWriteMode.ReadOnly, "", "", "")).HResult);
            var db = OpenDb(manager);
            try
            {
                object attr;
                // With frequency info "A" the freq row is expected as A(JAN), so an annual
                // frequency carries a January anchor.
                db.ReadObjectAttributes("POP.A", "A", out attr);
                Assert.Equal("A(JAN)", Row(attr, "freq"));
            }
            finally
            {
                // Closed in finally so that the database is released even when the assertion
                // fails.
                db.Close();
            }
        }

        [Fact]
        public void ProposeNameDropsTheRevisionAndAMatchingFrequency()
        {
            IDatabaseManager manager = new DbMgr();
            var name = "GDP.Q#20261127143000";
            // For the Igi format the revision after # is dropped, and the .Q suffix goes too
            // because it matches the Q of the frequency info. The call returns false here.
            Assert.False(manager.ProposeName(ref name, DbFormat.Igi, "Q 2000-01-01 2001-12-31"));
            Assert.Equal("GDP", name);
            name = "SALES.D7";
            // D7 is dropped against d5(mon-fri), whose version is D, so the suffix is not matched
            // by exact text.
            manager.ProposeName(ref name, DbFormat.Igi, "d5(mon-fri) 2000 2010");
            Assert.Equal("SALES", name);
            name = "CPI.M#2";
            // Against info Q the M suffix does not match, so only the #2 revision is removed.
            manager.ProposeName(ref name, DbFormat.Igi, "Q");
            Assert.Equal("CPI.M", name);
            name = "CPI.M#2";
            // In the Default format the revision is still removed, but the matching M suffix
            // stays, unlike in the Igi case.
            manager.ProposeName(ref name, DbFormat.Default, "M");
            Assert.Equal("CPI.M", name);
        }

        [Fact]
        public void MnemonicPreferenceIsSetAndReadBackThroughThePipeService()
        {
            // Called only so that a login has happened; the manager it returns is not used.
            LoggedInManager();
            // The service is built with the context accessor resolved from the service locator and
            // with null for its other two arguments.
            var service = new ServiceGARRALINDatabaseEdx(null, null, ServiceLocator.Current.GetInstance<IMagellanContextAccessor>());
            // DRI is expected as the starting preference, and the finally block restores it for
            // later tests.
            Assert.Equal(Contracts.MnemonicPreference.DRI, service.GetMnemonicPreference().MnemonicPreference);
            try
            {
                Assert.Null(service.SetMnemonicPreference(Contracts.MnemonicPreference.WEFA).Exception);
                Assert.Equal(Contracts.MnemonicPreference.WEFA, service.GetMnemonicPreference().MnemonicPreference);
            }
            finally
            {
                service.SetMnemonicPreference(Contracts.MnemonicPreference.DRI);
            }
        }

        [Fact]
        public void MissingOrBrokenConfigurationFailsWithTheIssues()
        {
            var dir = PathRetriever.GetExeDir();
            var common = Path.Combine(dir, "CommonConfig.xml");
            var environment = Path.Combine(dir, "EnvironmentConfig.Local.xml");
            var environmentText = File.ReadAllText(environment);
            // Moving the common config aside and blanking the service URL breaks both files at
            // once, so the single exception must report both issues.
            File.Move(common, common + ".bak");
            File.WriteAllText(environment, "<EnvironmentConfig><MagellanApiServiceUrl> </MagellanApiServiceUrl><ApplicationName>EViews</ApplicationName></EnvironmentConfig>");
            try
            {
                // A fresh DbMgr loads configuration on this call, and each issue is expected in
                // the message with an "Error:" prefix.
                var ex = Assert.Throws<COMException>(() => new DbMgr().GetAttributes(""));
                Assert.Equal(-2147219389, ex.HResult);
                Assert.Contains("Error: Cannot read CommonConfig.xml", ex.Message);
                Assert.Contains("Error: MagellanApiServiceUrl is blank in EnvironmentConfig.Local.xml", ex.Message);
            }
            finally
            {
                // Restores both files so that later tests that load configuration see the shipped
                // ones.
                File.Move(common + ".bak", common);
                File.WriteAllText(environment, environmentText);
            }
        }
    }
}
