using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx
{
    /// <summary>
    /// Forward cursor over the series the browser delivered, read by Db.SearchNext.
    /// </summary>
    public interface ITimeSeriesCollection : IEnumerator<EViewsTimeSeries>
    {
    }
}
