using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using DbExt;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Configuration;
using Xunit;
using static GARRALIN.DataInsight.Database.Edx.Tests.MagellanFixture;

namespace GARRALIN.DataInsight.Database.Edx.Tests
{
    [Collection("Magellan")]
    public sealed class DbTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the manager is already logged in
        /// when the constructor opens the database with it.
        /// </summary>
        private readonly IDatabaseManager _manager = LoggedInManager();
        private readonly Db _db;

        public DbTests()
        {
            _db = OpenDb(_manager);
        }

        public void Dispose()
        {
            _db.Close();
        }

        [Fact]
        public void ReadObjectGivesTheAttributesAndTheValuesOfTheWindow()
        {
            object attr, vals, ids;
            // The window spans four quarters, so four values come back, and the start and end rows
            // report the window rather than the whole series, which the ReadObjectAttributes test
            // shows.
            _db.ReadObject("GDP.Q", "Q 2000-01-01 2000-12-31", out attr, out vals, out ids);
            Assert.Equal(new[] { 10002.2, 10247.7, 10318.2, 10435.7 }, vals);
            Assert.Equal("Q(JAN)", Row(attr, "freq"));
            Assert.Equal(new DateTime(2000, 1, 1), Row(attr, "start"));
            Assert.Equal(new DateTime(2000, 12, 31), Row(attr, "end"));
            Assert.Equal(new DateTime(2026, 11, 27, 14, 30, 0), Row(attr, "last_update"));
            Assert.Equal("sum", Row(attr, "hilo"));
            Assert.Equal("const_a", Row(attr, "lohi"));
            Assert.Equal("Billions", Row(attr, "Scale"));
            Assert.Equal("US GDP", Row(attr, "ExplorerLabel"));
            Assert.Equal("USECON", Row(attr, "Banks"));
            // The description joins mnemonic, version and series type with dots and appends the
            // revision after #.
            Assert.Equal("GDP.Q.HIST#20261127143000", Row(attr, "description"));

            _db.ReadObject("CPI.M", "M", out attr, out vals, out ids);
            // No dates are given in the frequency info, and all 24 values are expected, so no
            // window is applied.
            Assert.Equal(24, ((double[])vals).Length);
            // Several sources are expected, joined by "; " into one value.
            Assert.Equal("Bureau of Labor Statistics; Survey of prices", Row(attr, "source"));
        }

        /// <summary>
        /// Each id aims at one refresh status: no matching mnemonic, a bank or series type that no
        /// series has, a match of more than one series, a bank the user is not subscribed to, and a
        /// revision at the last update. An unknown bank or series type surfaces as UnknownObj, just
        /// like a missing series.
        /// </summary>
        [Theory]
        [InlineData("NOPE", EViewsDbError.UnknownObj)]
        [InlineData("NOBANK\\GDP.Q", EViewsDbError.UnknownObj)]
        [InlineData("GDP.Q.NOTYPE", EViewsDbError.UnknownObj)]
        [InlineData("TRADE.M", EViewsDbError.AmbiguousAltId)]
        [InlineData("RATE.M", EViewsDbError.UnSubscribeToSeries)]
        [InlineData("GDP.Q#20261127143000", EViewsDbError.ObsUpToDate)]
        public void ReadObjectReportsEachStatusAsItsError(string objectId, int error)
        {
            object attr, vals, ids;
            Assert.Equal(error, Assert.Throws<COMException>(() => _db.ReadObject(objectId, "Q", out attr, out vals, out ids)).HResult);
        }

        [Fact]
        public void ReadObjectsWrapsTheErrorOfABadIdInPlace()
        {
            object attr, vals, ids;
            // A good id, an unknown one and an up-to-date one go in one call, and bad items do not
            // throw: each leaves an ErrorWrapper with its code in its own slot of the attributes
            // array.
            _db.ReadObjects(new[] { "POP.A", "NOPE", "GDP.Q#20261127143000" }, new[] { "A", "A", "Q" }, out attr, out vals, out ids);
            var attrs = (object[])attr;
            Assert.Equal(10, ((double[])((object[])vals)[0]).Length);
            Assert.Equal(EViewsDbError.UnknownObj, ((ErrorWrapper)attrs[1]).ErrorCode);
            Assert.Equal(EViewsDbError.ObsUpToDate, ((ErrorWrapper)attrs[2]).ErrorCode);
        }

        [Fact]
        public void ReadObjectAttributesGivesTheWholeSeriesAttributes()
        {
            object attr;
            // Unlike ReadObject, the window in the frequency info does not narrow start and end
            // here; the whole range of the series is expected.
            _db.ReadObjectAttributes("GDP.Q", "Q 2000-01-01 2000-12-31", out attr);
            Assert.Equal(new DateTime(1999, 1, 1), Row(attr, "start"));
            Assert.Equal(new DateTime(2002, 10, 1), Row(attr, "end"));
        }

        [Fact]
        public void ListObjectAttributesAddsTheCustomNamesOnlyWhenScanning()
        {
            var list = "name";
            var scan = false;
            // Without scanning, the list is returned as given.
            _db.ListObjectAttributes(ref list, ",", ref scan);
            Assert.Equal("name", list);
            scan = true;
            // With scanning, the custom attribute names are appended after the existing list,
            // using the separator passed in.
            _db.ListObjectAttributes(ref list, ";", ref scan);
            Assert.Equal("name;Banks;Scale;ExplorerLabel", list);
        }

        [Fact]
        public void BrowserStartsForTheUserAndIsToldToClose()
        {
            // The browser side writes its messages to this log, and the test reads it back to see
            // that the browser was opened for the user and then told to close.
            var log = Path.Combine(PathRetriever.GetExeDir(), "EViewsDataNavigation.log");
            do
            {
                // Waits out the close messages of earlier tests' databases.
                File.Delete(log);
                // The loop repeats until a full second passes with no new log written.
                Thread.Sleep(1000);
            } while (File.Exists(log));
            IDatabase db = _db;
            var names = "";
            // SearchByBrowser returns the browser and fills names with the attribute columns it
            // shows.
            var browser = (DbBrowser)db.SearchByBrowser(null, ref names);
            Assert.Equal("freq,start,end,last_update,description,source", names);
            Assert.Equal("Activate", browser.Callback(MessageId.Activate, null));
            Assert.Equal("Add", browser.Callback(MessageId.AddSelectedRequest, null));
            _db.Close();
            _manager.Close();
            // After both closes the log is expected to hold the open line and two close lines.
            var expected = new[] { "opened for " + User, "close", "close" };
            // Polls at most 100 times at 100 ms, about ten seconds, until the log has at least the
            // three expected lines.
            for (var i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < expected.Length); i++)
                Thread.Sleep(100);
            // Both sides are sorted, so the order in which the lines arrive is not checked.
            Assert.Equal(expected.OrderBy(l => l), File.ReadAllLines(log).OrderBy(l => l));
        }

        [Fact]
        public void SeriesLoadedFeedsSearchNextAndTheCache()
        {
            object attr;
            var browser = (DbBrowser)_db.SearchByBrowser(null, out _);
            var picked = new List<EViewsTimeSeries>
            {
                new EViewsTimeSeries { ObjectId = "USECON\\GDP.Q", SeriesType = "FCST", Attributes = new object[,] { { "freq", "Q" } } },
                new EViewsTimeSeries { ObjectId = "PICKED.M", Attributes = new object[,] { { "freq", "M" } } }
            };
            // SeriesLoaded returns null for the picked series and is expected to send Activate and
            // then AddSelectedRequest to the browser.
            Assert.Null(_db.SeriesLoaded(new TimeSeriesCollection(picked)));
            Assert.Equal(new[] { MessageId.Activate, MessageId.AddSelectedRequest }, browser.SentMessages.ToArray());

            string objectId;
            // SearchNext walks the picked series in order. It gives the first one's ObjectId and
            // the second one's very Attributes array (Assert.Same checks identity), then false
            // after the last.
            Assert.True(_db.SearchNext(out objectId, out attr));
            Assert.Equal("USECON\\GDP.Q", objectId);
            Assert.True(_db.SearchNext(out objectId, out attr));
            Assert.Same(picked[1].Attributes, attr);
            Assert.False(_db.SearchNext(out objectId, out attr));
            // After SearchAbort the search state is gone, so another SearchNext is expected to
            // throw NullReferenceException.
            _db.SearchAbort();
            Assert.Throws<NullReferenceException>(() => _db.SearchNext(out objectId, out attr));

            // The picked series' attributes are also kept by ObjectId, so this read returns the
            // same array object.
            _db.ReadObjectAttributes("PICKED.M", "M", out attr);
            Assert.Same(picked[1].Attributes, attr);
            object vals, ids;
            // The picked GDP.Q carried series type FCST, and this later read is expected to use
            // it: the description starts GDP.Q.FCST, not with the default HIST.
            _db.ReadObject("USECON\\GDP.Q", "Q", out attr, out vals, out ids);
            Assert.StartsWith("GDP.Q.FCST#", (string)Row(attr, "description"));
        }
    }
}
