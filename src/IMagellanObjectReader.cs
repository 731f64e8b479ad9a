/*
 * Contract for reading Magellan series by refresh identifier, one at a time, in batches, or as
 * imported series, within optional start and end dates; attributes, values and identifiers come
 * back as untyped out parameters alongside a boolean result.
 */
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx
{
    public interface IMagellanObjectReader
    {
        bool GetOneSeries(IgiSeriesIdForRefresh seriesId, System.DateTime? startDate, System.DateTime? endDate, out object attr, out object vals, out object ids, bool readValues);
        bool GetManySeries(IgiSeriesIdForRefresh[] seriesIds, System.DateTime? startDate, System.DateTime? endDate, out object[] attr, out object[] vals, out object[] ids, bool readValues);
        bool GetImportedSeries(IgiSeriesIdForRefresh[] seriesIds, System.DateTime? startDate, System.DateTime? endDate, out object[] attr, out object[] vals, out object[] ids, bool readValues);
    }
}
