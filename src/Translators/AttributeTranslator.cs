using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx.Translators
{
    public class AttributeTranslator : IAttributeTranslator
    {
        private readonly ISettings _settings;

        public AttributeTranslator(ISettings settings)
        {
            _settings = settings;
        }

        public object[,] ToEViews(IgiSeriesHeader objectInfo, System.DateTime? syncTime, System.DateTime? startDate, System.DateTime? endDate)
        {
            var igiAttributes = objectInfo.Attributes;
            // Sixteen rows cover the six fixed attributes, the up to seven optional ones and the
            // description, so every row fits. Rows past the last one filled stay null.
            var eViewsAttributes = new object[16, 2];
            int a = 0;

            eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesLastUpdate.ToString();
            eViewsAttributes[a, 1] = igiAttributes.LastUpdate;
            a++;

            eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesFrequencyInfo.ToString();
            eViewsAttributes[a, 1] = FrequencyTranslator.ToEViews(igiAttributes.Frequency);
            a++;

            eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesStartDate.ToString();
            eViewsAttributes[a, 1] = startDate.HasValue ? startDate.Value : igiAttributes.StartDate;
            a++;

            eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesEndDate.ToString();
            // Unlike the start date, this passes the nullable itself, so the end date stays boxed
            // as a nullable value.
            eViewsAttributes[a, 1] = endDate.HasValue ? endDate : igiAttributes.EndDate;
            a++;

            eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesDataCumulation.ToString();
            eViewsAttributes[a, 1] = ConversionTranslator.ToEViewsHiLo(igiAttributes.Conversion);
            a++;

            eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesPriceObservation.ToString();
            eViewsAttributes[a, 1] = DistributionTranslator.ToEViewsLoHi(igiAttributes.Distribution);
            a++;

            if (igiAttributes.ShortLabel.IsNotBlank())
            {
                eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesShortLabel.ToString();
                eViewsAttributes[a, 1] = igiAttributes.ShortLabel;
                a++;
            }

            if (igiAttributes.SourceList != null)
            {
                eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesSources.ToString();
                // A source list that is present but empty still adds a row, holding an empty
                // string.
                eViewsAttributes[a, 1] = string.Join("; ", igiAttributes.SourceList);
                a++;
            }

            if (igiAttributes.Unit.IsNotBlank())
            {
                eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesUnit.ToString();
                eViewsAttributes[a, 1] = igiAttributes.Unit;
                a++;
            }
            if (igiAttributes.Scale.IsNotBlank())
            {
                eViewsAttributes[a, 0] = EViewsTimeSeriesCustomAttribute.Scale.ToString();
                eViewsAttributes[a, 1] = igiAttributes.Scale;
                a++;
            }

            if (igiAttributes.LongLabel.IsNotBlank())
            {
                eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesLongLabel.ToString();
                eViewsAttributes[a, 1] = igiAttributes.LongLabel;
                a++;
            }

            if (igiAttributes.ExplorerLabel.IsNotBlank())
            {
                eViewsAttributes[a, 0] = EViewsTimeSeriesCustomAttribute.ExplorerName.ToString();
                eViewsAttributes[a, 1] = igiAttributes.ExplorerLabel;
                a++;
            }

            if (igiAttributes.BankList != null)
            {
                eViewsAttributes[a, 0] = EViewsTimeSeriesCustomAttribute.Banks.ToString();
                eViewsAttributes[a, 1] = string.Join("; ", igiAttributes.BankList);
                a++;
            }

            // The description always comes last and carries the identifier as
            // mnemonic.version.type. For example "GDP.Q.HIST" becomes "GDP.Q.HIST#" plus the sync
            // time when a revision is given.
            eViewsAttributes[a, 0] = EViewsTimeSeriesAttribute.TimeSeriesDescription.ToString();
            string tag = objectInfo.SeriesId.Mnemonic + "." + objectInfo.SeriesId.Version + "." + objectInfo.SeriesId.SeriesType;
            if (syncTime.HasValue)
                tag += "#" + syncTime.Value.ToString(_settings.RevisionFormat);
            eViewsAttributes[a, 1] = tag;
            a++;

            return eViewsAttributes;
        }
    }
}
