/*
 * Stores RPE results as strings under TableField member names in the inherited _results. It builds
 * display texts for the limit and the measured value from those entries. The remaining fields are
 * only kept for GetResult.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueRPE : TestPrototype
    {
        public enum TableField 
        { 
            IP, IP_Set, Mode, ROffset, Time, RPE, RPE_Min, RPE_Max, RPE_f, UP
        }

        public override TestType TestType { get { return TestType.RPE; } }

        /// <summary>
        /// Removing the old key first means a repeated field overwrites its value.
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
        /// Missing fields come back as null.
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
        /// Builds "MAX x MIN y" from whichever bounds exist.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RPE_Max))) limit += "MAX " + GetResult(TableField.RPE_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.RPE_Min))) limit += "MIN " + GetResult(TableField.RPE_Min);
                // Unlike most sibling test classes, an empty limit text is shown as "---" here.
                if (!string.IsNullOrEmpty(limit)) return limit; else return "---";
            }
        }

        /// <summary>
        /// The measured text is RPE alone, or "---" when RPE is absent or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RPE))) measure += GetResult(TableField.RPE); else measure = "---";
                return measure;
            }
        }

        public ValueRPE(DataRow row) : base(row) { }
        public ValueRPE() { }
    }
}
