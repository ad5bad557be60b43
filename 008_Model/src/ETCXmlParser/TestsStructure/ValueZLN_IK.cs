/*
 * Stores ZLN_IK results as strings keyed by TableField names in the inherited _results. The
 * measured value shown is IK, and its bounds come from IK_Max and IK_Min. The other fields, such
 * as ZLN and ULN, are kept only for GetResult.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueZLN_IK : TestPrototype
    {
        public enum TableField
        {
            STKR_OFFSET_MODE, 
            STKR_I_N, 
            STKR_CHARAKTERISTIK, 
            STKR_LEITERART, 
            STKR_QUERSCHNITT,
            STKR_LEITERANZAHL,
            STKR_WELLE,
            STKR_STECKER, 
            IK, 
            IK_Max, 
            IK_Min, 
            ZLN, 
            ULN, 
            f
        }

        public override TestType TestType { get { return TestType.ZLN_IK; } }

        /// <summary>
        /// Stores under the member name, for example TableField.IK_Max becomes "IK_Max". Any
        /// previous value for that field is replaced.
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
        /// Returns null for an unset field.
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
        /// IK_Max "500" and IK_Min "100" give "MAX 500 MIN 100". Neither bound gives an empty
        /// string.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.IK_Max))) limit += "MAX " + GetResult(TableField.IK_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.IK_Min))) limit += "MIN " + GetResult(TableField.IK_Min);
                return limit;
            }
        }

        /// <summary>
        /// Shows the IK value, or "---" when it is absent or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.IK))) measure += GetResult(TableField.IK); else measure = "---";
                return measure;
            }
        }

        public ValueZLN_IK(DataRow row) : base(row) { }
        public ValueZLN_IK() { }
    }
}
