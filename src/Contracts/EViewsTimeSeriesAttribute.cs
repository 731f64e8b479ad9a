/*
 * A closed set of string-valued constants: the private constructor lets only the static fields
 * create instances. Equals is not overridden, so instances compare by reference. That works
 * because each name has exactly one instance, and each alias field points to the same object, so
 * Freq == TimeSeriesFrequencyInfo is true.
 */
namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    /// <summary>
    /// EViews attribute names. ToString() gives the name EViews receives; members that hold the
    /// same thing share one name.
    /// </summary>
    public sealed class EViewsTimeSeriesAttribute
    {
        public static readonly EViewsTimeSeriesAttribute Freq = new EViewsTimeSeriesAttribute("freq");
        /// <summary>
        /// Static initializers run in the order they are written, so an alias must stay below the
        /// field it copies. Moved above it, the alias would be null.
        /// </summary>
        public static readonly EViewsTimeSeriesAttribute TimeSeriesFrequencyInfo = Freq;
        public static readonly EViewsTimeSeriesAttribute TimeSeriesStartDate = new EViewsTimeSeriesAttribute("start");
        public static readonly EViewsTimeSeriesAttribute TimeSeriesEndDate = new EViewsTimeSeriesAttribute("end");
        public static readonly EViewsTimeSeriesAttribute TimeSeriesLastUpdate = new EViewsTimeSeriesAttribute("last_update");
        public static readonly EViewsTimeSeriesAttribute TimeSeriesDescription = new EViewsTimeSeriesAttribute("description");
        public static readonly EViewsTimeSeriesAttribute TimeSeriesSources = new EViewsTimeSeriesAttribute("source");
        /// <summary>
        /// Same object as TimeSeriesSources, so both give "source".
        /// </summary>
        public static readonly EViewsTimeSeriesAttribute SourceNotes = TimeSeriesSources;
        public static readonly EViewsTimeSeriesAttribute TimeSeriesUnit = new EViewsTimeSeriesAttribute("units");
        public static readonly EViewsTimeSeriesAttribute TimeSeriesShortLabel = new EViewsTimeSeriesAttribute("display_name");
        public static readonly EViewsTimeSeriesAttribute TimeSeriesLongLabel = new EViewsTimeSeriesAttribute("remarks");
        public static readonly EViewsTimeSeriesAttribute HighFreqCnv = new EViewsTimeSeriesAttribute("hilo");
        /// <summary>
        /// Alias of HighFreqCnv; both give "hilo".
        /// </summary>
        public static readonly EViewsTimeSeriesAttribute TimeSeriesDataCumulation = HighFreqCnv;
        public static readonly EViewsTimeSeriesAttribute LowFreqCnv = new EViewsTimeSeriesAttribute("lohi");
        /// <summary>
        /// Alias of LowFreqCnv; both give "lohi".
        /// </summary>
        public static readonly EViewsTimeSeriesAttribute TimeSeriesPriceObservation = LowFreqCnv;

        private readonly string _name;

        private EViewsTimeSeriesAttribute(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
