/*
 * Holds RPEDELTA test values keyed by TableField names in the inherited _results dictionary.
 * SetResult overwrites and GetResult returns null for absent fields. mainLimit combines the min
 * and max limits, and mainMeasure shows the RPEDELTA reading, all as raw stored text.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueRPEDELTA : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.RPEDELTA; }
        }

        public enum TableField
        {
            RPEDELTA,
            RPEDELTA_Min,
            RPEDELTA_Max
        }

        /// <summary>
        /// Removing any existing key before Add makes repeated calls overwrite instead of throwing
        /// on the duplicate.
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
        /// Returns null for a field that was not set.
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
                // Max "0.3" and min "0.1" give "MAX 0.3 MIN 0.1". A max alone keeps a trailing
                // space. Neither gives an empty string.
                if (!string.IsNullOrEmpty(GetResult(TableField.RPEDELTA_Max)))
                    limit += "MAX " + GetResult(TableField.RPEDELTA_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.RPEDELTA_Min)))
                    limit += "MIN " + GetResult(TableField.RPEDELTA_Min);

                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                // An absent or empty RPEDELTA reading displays as "---".
                if (!string.IsNullOrEmpty(GetResult(TableField.RPEDELTA)))
                    measure += GetResult(TableField.RPEDELTA);
                else
                    measure = "---";

                return measure;
            }
        }

        public ValueRPEDELTA(DataRow row)
            : base(row)
        {
        }

        public ValueRPEDELTA()
        { 
        
        }
    }
}
