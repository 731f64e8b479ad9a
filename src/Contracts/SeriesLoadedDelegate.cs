/*
 * Callback that receives a loaded series collection and returns an exception object.
 */
namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    public delegate System.Exception SeriesLoadedDelegate(ITimeSeriesCollection series);
}
