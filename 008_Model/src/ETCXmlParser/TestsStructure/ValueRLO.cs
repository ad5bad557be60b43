/*
 * Keeps RLO results as strings keyed by TableField names in the inherited _results. The measured
 * resistance can come in three readings, main, N and P, each with its own bounds. The display
 * properties lay these out over several lines.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueRLO : TestPrototype
    {
        public enum TableField
        {
            RLO_OFFSET_MODE,
            RLO_POLUNG, 
            RLO, 
            RLO_Max, 
            RLO_Min, 
            RLO_P, 
            RLO_P_Max, 
            RLO_P_Min, 
            RLO_N, 
            RLO_N_Max, 
            RLO_N_Min, 
            Offset
        }

        public override TestType TestType { get { return TestType.RLO; } }

        /// <summary>
        /// Replaces any earlier value stored under the same field name.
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
        /// Returns null for a field that was never set.
        /// </summary>
        public string GetResult(TableField field)
        {
            string result = string.Empty;
            if (_results.TryGetValue(field.ToString(), out result))
                return result;
            else
                return null;
        }

        /// <summary>
        /// Each of the N and P groups starts a new line only when its Max is present. A group that
        /// has only a Min is joined to the previous line. Example: RLO_Max "2", RLO_N_Max "3" and
        /// RLO_N_Min "0.1" give "MAX 2 \nMAX_N 3 MIN_N 0.1".
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_Max))) limit += "MAX " + GetResult(TableField.RLO_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_Min))) limit += "MIN " + GetResult(TableField.RLO_Min);
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_N_Max))) { limit += "\n"; limit += "MAX_N " + GetResult(TableField.RLO_N_Max) + " "; }
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_N_Min))) { limit += "MIN_N " + GetResult(TableField.RLO_N_Min); }
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_P_Max))) { limit += "\n"; limit += "MAX_P " + GetResult(TableField.RLO_P_Max) + " "; }
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_P_Min))) { limit += "MIN_P " + GetResult(TableField.RLO_P_Min); }
                return limit;
            }
        }

        /// <summary>
        /// Always places RLO, RLO_N and RLO_P on lines one to three. A missing reading leaves its
        /// line empty, so only RLO_P "0.3" gives "\n\n0.3". No "---" placeholder is used here.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO))) measure += GetResult(TableField.RLO) + "\n"; else measure += "\n";
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_N))) measure += GetResult(TableField.RLO_N) + "\n"; else measure += "\n";
                if (!string.IsNullOrEmpty(GetResult(TableField.RLO_P))) measure += GetResult(TableField.RLO_P);
                return measure;
            }
        }

        public ValueRLO(DataRow row) : base(row) { }
        public ValueRLO() { }
    }
}
