/*
 * Contract for building an EViews attribute grid from a Magellan series header and optional dates.
 */
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx.Translators
{
    public interface IAttributeTranslator
    {
        object[,] ToEViews(IgiSeriesHeader objectInfo, System.DateTime? syncTime, System.DateTime? startDate, System.DateTime? endDate);
    }
}
