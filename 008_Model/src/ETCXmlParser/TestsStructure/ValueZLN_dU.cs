/*
 * Stores ZLN_dU results as strings under TableField names in the inherited _results. The display
 * uses dU as the measured value and dU_Max and dU_Min as its bounds. The remaining fields are only
 * kept for GetResult.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueZLN_dU : TestPrototype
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
            dU,
            dU_Max,
            dU_Min,
            ZLN,
            ULN,
            f,
            Offset,
            dU_OFFSET
        }

        public override TestType TestType { get { return TestType.ZLN_dU; } }

        /// <summary>
        /// A second value for the same field replaces the first, because the key is removed before
        /// Add.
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
        /// dU_Max "4" alone gives "MAX 4 " with a trailing space. With no bounds the text is empty.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.dU_Max))) limit += "MAX " + GetResult(TableField.dU_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.dU_Min))) limit += "MIN " + GetResult(TableField.dU_Min);
                return limit;
            }
        }

        /// <summary>
        /// Falls back to "---" when dU is missing or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.dU))) measure += GetResult(TableField.dU); else measure = "---";
                return measure;
            }
        }

        /// <summary>
        /// The DataRow constructor passes the row to TestPrototype. The parameterless one starts
        /// empty, so values are added with SetResult.
        /// </summary>
        public ValueZLN_dU(DataRow row) : base(row) { }
        public ValueZLN_dU() { }
    }
}
