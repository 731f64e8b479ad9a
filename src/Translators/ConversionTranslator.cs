/*
 * Maps integer conversion codes to lowercase method names, for example 5 to "average_na". Any
 * unlisted code, such as 0 or 9 through 11, returns "default".
 */
namespace GARRALIN.DataInsight.Database.Edx.Translators
{
	public class ConversionTranslator
	{
		public static string ToEViewsHiLo(int conversion)
		{
			switch (conversion)
			{
				case 1:
					return "average";
				case 2:
					return "sum";
				case 3:
					return "last";
				case 4:
					return "first";
				case 5:
					return "average_na";
				case 6:
					return "sum_na";
				case 7:
					return "last_na";
				case 8:
					return "first_na";
				case 12:
					return "max";
				case 13:
					return "min";
				case 14:
					return "max_na";
				case 15:
					return "min_na";
				default:
					return "default";
			}
		}
	}
}
