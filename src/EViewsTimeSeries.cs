/*
 * Data holder for one EViews series: identifier, series type, attribute grid and values.
 */
namespace GARRALIN.DataInsight.Database.Edx
{
    public class EViewsTimeSeries
    {
        public string ObjectId { set; get; }
        public string SeriesType { set; get; }
        public object[,] Attributes { set; get; }
        public double[] Values { set; get; }
    }
}
