// EViews' part, and no more: creates the extension's DbMgr as EViews does through COM and calls
// it with the user, password, frequency info and object ids given on the command line.
// Usage: Example.exe user password "Q 2000-01-01 2001-12-31" id [id ...]
using System;
using System.Linq;
using System.Runtime.InteropServices;
using DbExt;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Fewer than three arguments makes this throw IndexOutOfRangeException before anything
            // else runs.
            string user = args[0], password = args[1], freqInfo = args[2];
            // With exactly three arguments, ids is empty: both loops do nothing, ReadObjects gets
            // empty arrays, and the ids.Length check skips ReadObjectAttributes.
            var ids = args.Skip(3).ToArray();

            IDatabaseManager manager = new DbMgr();
            Console.WriteLine("GetAttributes: " + manager.GetAttributes(""));
            string prefs;
            // Uses the same user and password as OpenDb below.
            manager.ConfigurePreferences("", user, password, out prefs);
            Console.WriteLine("ConfigurePreferences: " + prefs);
            var db = manager.OpenDb("", OpenCreateMode.Open, ReadWriteMode.ReadOnly, "", user, password);

            foreach (var id in ids)
            {
                var name = id;
                // name starts as the id and may come back changed through ref; the result is
                // printed either way.
                manager.ProposeName(ref name, DbFormat.Igi, freqInfo);
                Console.WriteLine("ProposeName " + id + ": " + name);
            }

            foreach (var id in ids)
            {
                Console.WriteLine("ReadObject " + id + ":");
                try
                {
                    object attr, vals, objIds;
                    // Each id is read separately, and its COMException is caught inside the loop,
                    // so one failing id doesn't stop the rest. HResult is printed as eight hex
                    // digits.
                    db.ReadObject(id, freqInfo, out attr, out vals, out objIds);
                    // Expects a two-column name/value array, the shape that ToBiArray builds.
                    PrintAttributes((object[,])attr);
                    PrintValues(vals);
                }
                catch (COMException ex)
                {
                    Console.WriteLine("  COMException 0x{0:X8}: {1}", ex.HResult, ex.Message);
                }
            }

            object attrs, values, readIds;
            // The frequency array runs parallel to ids: the same freqInfo repeated once per id.
            db.ReadObjects(ids, ids.Select(id => freqInfo).ToArray(), out attrs, out values, out readIds);
            Console.WriteLine("ReadObjects:");
            for (var i = 0; i < ids.Length; i++)
            {
                // Results are matched to ids by position, and an ErrorWrapper at position i marks
                // that id as failed. The code assumes attrs and values are object arrays at least
                // ids.Length long.
                var error = ((object[])attrs)[i] as ErrorWrapper;
                Console.Write("  " + ids[i] + ": ");
                if (error != null)
                    Console.WriteLine("error 0x{0:X8}", error.ErrorCode);
                else
                    PrintValues(((object[])values)[i]);
            }

            // Guards ids[0] against an empty id list.
            if (ids.Length > 0)
            {
                object attributesOnly;
                Console.WriteLine("ReadObjectAttributes " + ids[0] + ":");
                try
                {
                    db.ReadObjectAttributes(ids[0], freqInfo, out attributesOnly);
                    PrintAttributes((object[,])attributesOnly);
                }
                catch (COMException ex)
                {
                    Console.WriteLine("  COMException 0x{0:X8}: {1}", ex.HResult, ex.Message);
                }
            }

            var attributeList = "name";
            var scanForCustom = true;
            // attributeList goes in as "name" and may come back replaced through ref, joined with
            // ",".
            db.ListObjectAttributes(ref attributeList, ",", ref scanForCustom);
            Console.WriteLine("ListObjectAttributes: " + attributeList);

            var attrNames = "";
            // The cast throws InvalidCastException if the returned object is not a DbBrowser.
            var browser = (DbBrowser)db.SearchByBrowser(null, ref attrNames);
            Console.WriteLine("SearchByBrowser: " + attrNames);
            // Calls the browser's callback directly, so a null Callback throws
            // NullReferenceException here.
            Console.WriteLine("Browser Activate: " + browser.Callback(MessageId.Activate, null));

            // The database is closed before its manager.
            db.Close();
            manager.Close();
            Console.WriteLine("Closed");
        }

        private static void PrintAttributes(object[,] attr)
        {
            // Stops at the first row whose name is null, so rows after it are never printed. For
            // example, a three-row array with null at row 1 prints only row 0.
            for (var row = 0; row < attr.GetLength(0) && attr[row, 0] != null; row++)
                Console.WriteLine("  " + attr[row, 0] + "=" + attr[row, 1]);
        }

        private static void PrintValues(object vals)
        {
            // Anything other than double[], including null, prints "(none)".
            var values = vals as double[];
            Console.WriteLine("  values: " + (values == null ? "(none)" : string.Join(" ", values)));
        }
    }
}
