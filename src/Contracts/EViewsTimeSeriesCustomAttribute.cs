/*
 * Same pattern as EViewsTimeSeriesAttribute: only the static fields exist, and each compares by
 * reference. The names keep their capitals, as in "Banks".
 */
namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    /// <summary>
    /// Custom attribute names, the ones Db.ListObjectAttributes offers. ToString() gives the name.
    /// </summary>
    public sealed class EViewsTimeSeriesCustomAttribute
    {
        public static readonly EViewsTimeSeriesCustomAttribute Banks = new EViewsTimeSeriesCustomAttribute("Banks");
        /// <summary>
        /// Alias of Banks, declared below it so that it isn't null when initialized.
        /// </summary>
        public static readonly EViewsTimeSeriesCustomAttribute Bank = Banks;
        public static readonly EViewsTimeSeriesCustomAttribute Scale = new EViewsTimeSeriesCustomAttribute("Scale");
        /// <summary>
        /// The field name and the text differ: ExplorerName gives "ExplorerLabel".
        /// </summary>
        public static readonly EViewsTimeSeriesCustomAttribute ExplorerName = new EViewsTimeSeriesCustomAttribute("ExplorerLabel");

        private readonly string _name;

        private EViewsTimeSeriesCustomAttribute(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
