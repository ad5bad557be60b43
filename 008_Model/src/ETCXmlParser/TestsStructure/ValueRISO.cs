/*
 * Holds insulation-resistance test values keyed by TableField names in the inherited _results
 * dictionary. SetResult overwrites entries and GetResult returns null for missing ones. mainLimit
 * combines RISO_Max and RISO_Min, and mainMeasure shows RISO. Both show raw stored text, and the
 * UISO, IISO and other fields are stored only.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueRISO : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.RISO; }
        }

        public enum TableField
        {
            RISO_UN,
            RISO_METHODE,
            RISO_LEITER,
            RISO,
            RISO_Max,
            RISO_Min,
            UISO,
            UISO_Min,
            UISO_Max,
            IISO,
            Time,
            I_Limit
        }

        /// <summary>
        /// The existing key is removed before Add so that a repeated field replaces its value
        /// instead of throwing.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string fieldString = field.ToString();
            if (_results.ContainsKey(fieldString))
            {
                _results.Remove(fieldString);
            }
            _results.Add(fieldString, value);
        }

        /// <summary>
        /// Returns null when the field was never stored.
        /// </summary>
        public string GetResult(TableField field)
        {
            string result = string.Empty;
            if (_results.TryGetValue(field.ToString(), out result))
            {
                return result;
            }
            else
            { return null; }
        }


        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                // RISO_Max "500" and RISO_Min "1" give "MAX 500 MIN 1". A max alone leaves a
                // trailing space. No limits give an empty string.
                if (!string.IsNullOrEmpty(GetResult(TableField.RISO_Max)))
                    limit += "MAX " + GetResult(TableField.RISO_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.RISO_Min)))
                    limit += "MIN " + GetResult(TableField.RISO_Min);

                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                // Shows the raw RISO value, or "---" when it is null or empty.
                if (!string.IsNullOrEmpty(GetResult(TableField.RISO)))
                    measure += GetResult(TableField.RISO);
                else
                    measure = "---";

                return measure;
            }
        }

        public ValueRISO(DataRow row)
            : base(row)
        {
        }

        public ValueRISO()
        {

        }
    }
}
