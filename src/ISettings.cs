/*
 * Settings for application name, default bank, default series type and revision format.
 */
namespace GARRALIN.DataInsight.Database.Edx
{
    public interface ISettings
    {
        string Application { get; }
        string DefaultBank { get; set; }
        string DefaultSeriesType { get; }
        string RevisionFormat { get; }
    }
}
