/*
 * Supplies fixed application, series type and revision format values, with only DefaultBank
 * settable; RevisionFormat gives 14 digits, year to second.
 */
namespace GARRALIN.DataInsight.Database.Edx
{
    public class Settings : ISettings
    {
        public string Application { get { return "EViews"; } }

        public string DefaultBank { get; set; }

        public string DefaultSeriesType { get { return "HIST"; } }

        public string RevisionFormat { get { return "yyyyMMddHHmmss"; } }
    }
}
