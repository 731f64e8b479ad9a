/*
 * Contract for converting between EViews object identifiers and Magellan refresh identifiers, and
 * for mapping EViews frequency information to a Magellan version.
 */
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx.Translators
{
    public interface IIdentityTranslator
    {
        string ToEViews(IgiSeriesIdForRefresh igiId, bool includeRevision);
        IgiSeriesIdForRefresh ToIgi(string objectId, string destFreqInfo);
        string EViewsFreqInfoToIgiVersion(string destFreqInfo);
    }
}
