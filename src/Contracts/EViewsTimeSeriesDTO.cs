/*
 * Data-contract record in which every property is a DataMember, so all of them cross the pipe.
 * Sources and SeriesBanks are arrays. Attributes holds name-to-value pairs of any type, the shape
 * that Extensions.ToBiArray flattens into two columns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    /// <summary>
    /// One series picked in the browser, as it crosses the pipe.
    /// </summary>
    [DataContract]
    public class EViewsTimeSeriesDTO
    {
        [DataMember]
        public string EViewsId { get; set; }

        [DataMember]
        public string SeriesType { get; set; }

        [DataMember]
        public string FrequencyCode { get; set; }

        [DataMember]
        public int ConversionId { get; set; }

        [DataMember]
        public int DistributionId { get; set; }

        [DataMember]
        public string[] Sources { get; set; }

        [DataMember]
        public string[] SeriesBanks { get; set; }

        [DataMember]
        public IDictionary<string, object> Attributes { get; set; }
    }
}
