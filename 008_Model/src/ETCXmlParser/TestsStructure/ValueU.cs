/*
 * Stores voltage test results as strings under TableField member names in the inherited _results.
 * mainMeasure picks a single voltage to show from several possible readings, in a fixed priority
 * order. mainLimit joins the optional U_Max and U_Min bounds.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueU : TestPrototype
    {
        public enum TableField
        {
            U_TYP, STKR_STECKER, U_Plug, ULN, Polarization,
            ULPE, UNPE, USPE, U, U_AC, U_DC, U_Max, U_Min, f,
            UL3L1, UL1L2, UL2L3
        }

        /// <summary>
        /// U_Max "253" alone gives "MAX 253 ". With both bounds the text is "MAX 253 MIN 207", and
        /// with neither it is empty.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.U_Max))) limit += "MAX " + GetResult(TableField.U_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.U_Min))) limit += "MIN " + GetResult(TableField.U_Min);
                return limit;
            }
        }
        /// <summary>
        /// Uses the first non-empty reading among U, ULN, ULPE, UNPE and USPE. For example, U empty
        /// and ULN "230" gives "230".
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.U)))
                    measure += GetResult(TableField.U);
                else if (!string.IsNullOrEmpty(GetResult(TableField.ULN)))
                    measure += GetResult(TableField.ULN);
                else if (!string.IsNullOrEmpty(GetResult(TableField.ULPE)))
                    measure += GetResult(TableField.ULPE);
                else if (!string.IsNullOrEmpty(GetResult(TableField.UNPE)))
                    measure += GetResult(TableField.UNPE);
                else if (!string.IsNullOrEmpty(GetResult(TableField.USPE)))
                    measure += GetResult(TableField.USPE);
                else
                {
                    // U_DC is the last fallback, tried only when none of the five readings above
                    // has text.
                    if (!string.IsNullOrEmpty(GetResult(TableField.U_DC)))
                    {
                        measure = GetResult(TableField.U_DC);
                    }
                    else
                    {
                        // Reached only when no considered voltage is set.
                        measure = "---";
                    }
                }
                return measure;
            }
        }

        public override TestType TestType { get { return TestType.U; } }

        /// <summary>
        /// A repeated field replaces its value, because the old key is removed before Add.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (_results.ContainsKey(key))
            {
                _results.Remove(key);
            }
            _results.Add(key, value);
        }

        /// <summary>
        /// Returns null for any field that was never stored.
        /// </summary>
        public string GetResult(TableField field)
        {
            string result = string.Empty;
            if (_results.TryGetValue(field.ToString(), out result))
                return result;
            else
                return null;
        }

        public ValueU(DataRow row) : base(row) { }
        public ValueU() { }
    }
}
