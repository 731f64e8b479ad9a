/*
 * Looks up a Magellan frequency code in a fixed table and returns the matching EViews frequency
 * string. Input is upper-cased first, so "mont" finds "MONT" and returns "M". A blank or unknown
 * code, such as "xyz", returns null, which the service then stores as the Freq value.
 */
using System.Collections.Generic;
using GARRALIN.DataInsight.Database.Edx.Contracts;

namespace GARRALIN.DataInsight.Database.Edx.Translators
{
    public class FrequencyTranslator
    {
        /// <summary>
        /// Keys must stay upper case, since lookups use the upper-cased input.
        /// </summary>
        private static readonly IDictionary<string, string> IgiFreqTable =
            new Dictionary<string, string>
                {
                    //Magellan frequency - EViews frequency string
                    {"ANNL", "A(JAN)"},
                    {"SANN", "S(JAN)"},
                    {"QUAR", "Q(JAN)"},
                    {"MONT", "M"},
                    {"SMON", "BM"},
                    {"TEND", "T"},
                    {"WMO", "W(TUE)"},
                    {"WTU", "W(WED)"},
                    {"WWE", "W(THU)"},
                    {"WTH", "W(FRI)"},
                    {"WFR", "W(SAT)"},
                    {"WSA", "W(SUN)"},
                    {"WSU", "W(MON)"},
                    {"DWY", "D5"},
                    {"DAY", "D7"},
                    {"B1MO", "F(TUE1)"},
                    {"B1TU", "F(WED1)"},
                    {"B1WE", "F(THU1)"},
                    {"B1TH", "F(FRI1)"},
                    {"B1FR", "F(SAT1)"},
                    {"B1SA", "F(SUN1)"},
                    {"B1SU", "F(MON2)"},
                    {"B2MO", "F(TUE2)"},
                    {"B2TU", "F(WED2)"},
                    {"B2WE", "F(THU2)"},
                    {"B2TH", "F(FRI2)"},
                    {"B2FR", "F(SAT2)"},
                    {"B2SA", "F(SUN2)"},
                    {"B2SU", "F(MON1)"}
                };

        public static string ToEViews(string frequency)
        {
            string eviewsFrequency = null;
            if (frequency.IsNotBlank())
            {
                // ToUpper uses the current culture's casing rules.
                var freq = frequency.ToUpper();
                if (IgiFreqTable.ContainsKey(freq)) 
                    eviewsFrequency = IgiFreqTable[freq];
            }
            return eviewsFrequency;
        }
    }
}
