// Data file model of the Magellan stand-in (see MagellanServer.cs): users with their password,
// subscribed banks and mnemonic preference, and series with attributes and observations.
using System;
using System.IO;
using System.Xml.Serialization;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace MagellanService
{
    public class MagellanData
    {
        public User[] Users { get; set; }
        public StoredSeries[] Series { get; set; }

        public static MagellanData Load(string path)
        {
            using (var stream = File.OpenRead(path))
                return (MagellanData)new XmlSerializer(typeof(MagellanData)).Deserialize(stream);
        }
    }

    public class User
    {
        [XmlAttribute] public string Login { get; set; }
        [XmlAttribute] public string Password { get; set; }
        [XmlAttribute] public string Banks { get; set; }
        [XmlAttribute] public string Preference { get; set; }

        public bool IsSubscribed(string bank)
        {
            return Array.IndexOf(Banks.Split(' '), bank) >= 0;
        }
    }

    /// <summary>
    /// Observations are one per period from Start: ANNL yearly, QUAR quarterly, MONT monthly.
    /// </summary>
    public class StoredSeries
    {
        [XmlAttribute] public string Bank { get; set; }
        [XmlAttribute] public string Mnemonic { get; set; }
        [XmlAttribute] public string Version { get; set; }
        [XmlAttribute] public string SeriesType { get; set; }
        [XmlAttribute] public string Frequency { get; set; }
        [XmlAttribute] public DateTime Start { get; set; }
        [XmlAttribute] public DateTime LastUpdate { get; set; }
        [XmlAttribute] public int Conversion { get; set; }
        [XmlAttribute] public int Distribution { get; set; }
        [XmlAttribute] public string ShortLabel { get; set; }
        [XmlAttribute] public string LongLabel { get; set; }
        [XmlAttribute] public string Unit { get; set; }
        [XmlAttribute] public string Scale { get; set; }
        [XmlAttribute] public string ExplorerLabel { get; set; }
        [XmlAttribute] public string Sources { get; set; }
        [XmlAttribute] public string Values { get; set; }

        public DateTime DateOf(int index)
        {
            var months = Frequency == "ANNL" ? 12 : Frequency == "QUAR" ? 3 : 1;
            return Start.AddMonths(index * months);
        }

        public double[] Observations()
        {
            return Array.ConvertAll(Values.Split(' '), v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
        }

        public IgiSeriesHeader ToHeader()
        {
            return new IgiSeriesHeader
            {
                SeriesId = new IgiSeriesId { Bank = Bank, Mnemonic = Mnemonic, Version = Version, SeriesType = SeriesType },
                Attributes = new IgiSeriesAttributes
                {
                    LastUpdate = LastUpdate,
                    Frequency = Frequency,
                    StartDate = Start,
                    EndDate = DateOf(Observations().Length - 1),
                    Conversion = Conversion,
                    Distribution = Distribution,
                    ShortLabel = ShortLabel,
                    SourceList = Sources == null ? null : Sources.Split(';'),
                    Unit = Unit,
                    Scale = Scale,
                    LongLabel = LongLabel,
                    ExplorerLabel = ExplorerLabel,
                    BankList = new[] { Bank }
                }
            };
        }
    }
}
