using System;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx;
using MagellanService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARRALIN.DataInsight.Database.Edx.Tests
{
    /// <summary>
    /// Runs the Magellan stand-in at the shipped config's URL for the tests of the jobs.
    /// </summary>
    public sealed class MagellanFixture : IDisposable
    {
        public const string User = "alice";
        public const string Password = "secret";

        private readonly MagellanServer _server = Program.Start(null);

        public void Dispose()
        {
            _server.Stop();
        }

        public static IDatabaseManager LoggedInManager()
        {
            IDatabaseManager manager = new DbMgr();
            string prefs;
            manager.ConfigurePreferences("", User, Password, out prefs);
            return manager;
        }

        public static Db OpenDb(IDatabaseManager manager)
        {
            return (Db)manager.OpenDb("", OpenCreateMode.Open, ReadWriteMode.ReadOnly, "", User, Password);
        }

        /// <summary>
        /// The attribute table is a two-column array of name and value. The helper returns the
        /// value of the first row whose name equals the given one, or null when none does.
        /// </summary>
        public static object Row(object attr, string name)
        {
            var rows = (object[,])attr;
            for (var row = 0; row < rows.GetLength(0); row++)
                if (Equals(rows[row, 0], name))
                    return rows[row, 1];
            return null;
        }
    }

    [CollectionDefinition("Magellan")]
    public class MagellanCollection : ICollectionFixture<MagellanFixture>
    {
    }
}
