/*
 * Builds the EViews attribute grid for a Magellan series header, a two-column table of attribute
 * name and value filled row by row. Six rows are always written, seven more appear only when the
 * matching Magellan field is present, and a description row holding the series tag always comes
 * last. Frequency, conversion and distribution are mapped by separate translators, and the
 * revision suffix is formatted with the settings' revision format.
 */
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx.Translators
{
    public class AttributeTranslator : IAttributeTranslator
    {
        /// <summary>
        /// Supplies RevisionFormat for the sync time suffix in the description row.
        /// </summary>
        private readonly ISettings _settings;

        public AttributeTranslator(ISettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// objectInfo, its Attributes and its SeriesId must be non-null, or a
        /// NullReferenceException is thrown; explicit start and end dates override the series' own
        /// dates.
        /// </summary>
        public object[,] ToEViews(IgiSeriesHeader objectInfo, System.DateTime? syncTime, System.DateTime? startDate, System.DateTime? endDate)
        {
            var igiAttributes = objectInfo.Attributes;
            // Sixteen rows cover the at most fourteen that can be written (six fixed, seven
            // optional, one description), so the grid always ends in null rows.
            var eViewsAttributes = new object[16, 2];
            // row is the next free row, so optional attributes pack together without gaps.
            int row = 0;

            eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesLastUpdate.ToString();
            eViewsAttributes[row, 1] = igiAttributes.LastUpdate;
            row++;

            eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesFrequencyInfo.ToString();
            eViewsAttributes[row, 1] = FrequencyTranslator.ToEViews(igiAttributes.Frequency);
            row++;

            eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesStartDate.ToString();
            eViewsAttributes[row, 1] = startDate.HasValue ? startDate.Value : igiAttributes.StartDate;
            row++;

            eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesEndDate.ToString();
            eViewsAttributes[row, 1] = endDate.HasValue ? endDate : igiAttributes.EndDate;
            row++;

            eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesDataCumulation.ToString();
            eViewsAttributes[row, 1] = ConversionTranslator.ToEViewsHiLo(igiAttributes.Conversion);
            row++;

            eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesPriceObservation.ToString();
            eViewsAttributes[row, 1] = DistributionTranslator.ToEViewsLoHi(igiAttributes.Distribution);
            row++;

            if (igiAttributes.ShortLabel.IsNotBlank())
            {
                eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesShortLabel.ToString();
                eViewsAttributes[row, 1] = igiAttributes.ShortLabel;
                row++;
            }

            // A non-null but empty list still writes a row, with an empty string; sources "A" and
            // "B" become "A; B".
            if (igiAttributes.SourceList != null)
            {
                eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesSources.ToString();
                eViewsAttributes[row, 1] = string.Join("; ", igiAttributes.SourceList);
                row++;
            }

            if (igiAttributes.Unit.IsNotBlank())
            {
                eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesUnit.ToString();
                eViewsAttributes[row, 1] = igiAttributes.Unit;
                row++;
            }
            // Scale, explorer label and bank list use custom attribute names rather than standard
            // ones.
            if (igiAttributes.Scale.IsNotBlank())
            {
                eViewsAttributes[row, 0] = EViewsTimeSeriesCustomAttribute.Scale.ToString();
                eViewsAttributes[row, 1] = igiAttributes.Scale;
                row++;
            }

            if (igiAttributes.LongLabel.IsNotBlank())
            {
                eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesLongLabel.ToString();
                eViewsAttributes[row, 1] = igiAttributes.LongLabel;
                row++;
            }

            if (igiAttributes.ExplorerLabel.IsNotBlank())
            {
                eViewsAttributes[row, 0] = EViewsTimeSeriesCustomAttribute.ExplorerName.ToString();
                eViewsAttributes[row, 1] = igiAttributes.ExplorerLabel;
                row++;
            }

            if (igiAttributes.BankList != null)
            {
                eViewsAttributes[row, 0] = EViewsTimeSeriesCustomAttribute.Banks.ToString();
                eViewsAttributes[row, 1] = string.Join("; ", igiAttributes.BankList);
                row++;
            }

            // The tag always holds mnemonic, version and type but never the bank: mnemonic GDP,
            // version Q and type S give "GDP.Q.S", then "#" and the sync time in RevisionFormat
            // when one is given.
            eViewsAttributes[row, 0] = EViewsTimeSeriesAttribute.TimeSeriesDescription.ToString();
            string tag = objectInfo.SeriesId.Mnemonic + "." + objectInfo.SeriesId.Version + "." + objectInfo.SeriesId.SeriesType;
            if (syncTime.HasValue)
                tag += "#" + syncTime.Value.ToString(_settings.RevisionFormat);
            eViewsAttributes[row, 1] = tag;
            row++;

            return eViewsAttributes;
        }
    }
}
