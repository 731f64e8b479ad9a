/*
 * Converts series identifiers between the EViews text form bank\mnemonic.version.type#revision and
 * Magellan refresh identifiers, in both directions. Settings supply the default bank and series
 * type, which fill in or leave out parts, and the one revision format used both to write and to
 * parse the sync time suffix.
 */
using System;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx.Translators
{
    public class IdentityTranslator : IIdentityTranslator
    {
        private readonly ISettings _settings;

        public IdentityTranslator(ISettings settings)
        {
            _settings = settings;
        }

        public string ToEViews(IgiSeriesIdForRefresh igiId, bool includeRevision)
        {
            var id = "";
            if (igiId.Bank.IsNotBlank())
                id = igiId.Bank + "\\";
            id += igiId.Mnemonic;
            // A type equal to the default is left out; when a type is written the version slot is
            // written too, even if blank, so bank B, mnemonic M, no version and type X give
            // "B\M..X", keeping the type third for ToIgi.
            var withType = igiId.SeriesType.IsNotBlank() && igiId.SeriesType != _settings.DefaultSeriesType;
            if (igiId.Version.IsNotBlank() || withType)
                id += ("." + igiId.Version);
            if (withType)
                id += ("." + igiId.SeriesType);
            if (includeRevision && igiId.SyncTime != null)
                id += ("#" + igiId.SyncTime.Value.ToString(_settings.RevisionFormat));
            return id;
        }

        /// <summary>
        /// Without a backslash, the default bank is used if not blank. The default type is applied
        /// only when no bank was selected, and the bank is kept only when the final type is blank,
        /// so a given type drops the bank.
        /// </summary>
        public IgiSeriesIdForRefresh ToIgi(string objectId, string destFreqInfo)
        {
            string syncDateString = null;
            var syncTagIndex = objectId.IndexOf('#');
            if (syncTagIndex >= 0)
            {
                syncDateString = objectId.Substring(syncTagIndex + 1, objectId.Length - (syncTagIndex + 1));
                objectId = objectId.Substring(0, syncTagIndex);
            }
            string selectedBank = null;
            var bankTagIndex = objectId.IndexOf('\\');
            if (bankTagIndex >= 0)
            {
                selectedBank = objectId.Substring(0, bankTagIndex);
                objectId = objectId.Substring(bankTagIndex + 1, objectId.Length - (bankTagIndex + 1));
            }
            else if (_settings.DefaultBank.IsNotBlank())
            {
                selectedBank = _settings.DefaultBank;
            }
            var seriesId = ConvertObjectIdIntoSeriesId(objectId, destFreqInfo);
            if (seriesId.SeriesType == null && selectedBank == null)
                seriesId.SeriesType = _settings.DefaultSeriesType;
            if (syncDateString != null)
                seriesId.SyncTime = DateTime.ParseExact(syncDateString, _settings.RevisionFormat, null);

            if (seriesId.SeriesType.IsBlank())
                seriesId.Bank = selectedBank;

            return seriesId;
        }

        /// <summary>
        /// Pieces after the third are ignored; with no dot, the version comes from destFreqInfo
        /// when not blank, otherwise it stays null.
        /// </summary>
        private IgiSeriesIdForRefresh ConvertObjectIdIntoSeriesId(string objectId, string destFreqInfo)
        {
            var objectIdArray = objectId.Split(new[] { '.' });
            var seriesId = new IgiSeriesIdForRefresh
            {
                Mnemonic = objectIdArray[0]
            };
            if (objectIdArray.Length > 1)
            {
                seriesId.Version = objectIdArray[1];
                if (objectIdArray.Length > 2)
                    seriesId.SeriesType = objectIdArray[2];
            }
            else if (destFreqInfo.IsNotBlank())
            {
                seriesId.Version = EViewsFreqInfoToIgiVersion(destFreqInfo);
            }
            return seriesId;
        }

        #region EViews to IGI Version

        /// <summary>
        /// Keeps text before the first space, then before the first '(', maps D5 in any case to D
        /// and upper-cases, so "q 1990" gives "Q".
        /// </summary>
        public string EViewsFreqInfoToIgiVersion(string destFreqInfo)
        {
            if (destFreqInfo.IsBlank())
                return string.Empty;
            var freqInfo = destFreqInfo;
            var i = freqInfo.IndexOf(' ');
            if (i >= 0)
                freqInfo = freqInfo.Substring(0, i);
            i = freqInfo.IndexOf('(');
            if (i >= 0)
                freqInfo = freqInfo.Substring(0, i);
            if (freqInfo.Equals("D5", StringComparison.InvariantCultureIgnoreCase))
                freqInfo = "D";
            return freqInfo.ToUpper();
        }

        #endregion
    }
}
