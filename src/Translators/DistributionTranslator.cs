/*
 * Maps a numeric distribution id to the EViews low-to-high conversion name used for the LowFreqCnv
 * attribute. Several ids share one name, and 0, 9 and any id not listed, such as -1 or 12, give
 * "default".
 */
namespace GARRALIN.DataInsight.Database.Edx.Translators
{
    public class DistributionTranslator
    {
        public static string ToEViewsLoHi(int distribution)
        {
            switch (distribution)
            {
                case 5:
                    return "const_a";
                case 4:
                    return "const_s";
                case 7:
                    return "linear";
                case 1:
                case 3:
                    return "quad_a";
                case 2:
                case 6:
                case 8:
                    return "cubic";
                case 0:
                case 9:
                    return "default";
                case 10:
                case 11:
                    return "none";
                default:
                    return "default";
            }
        }

    }
}
