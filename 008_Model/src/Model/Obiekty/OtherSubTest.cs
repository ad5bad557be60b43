using System;
using System.Collections.Generic;
using Model.DostawcyDanych;

namespace Model.Obiekty
{
    /// <summary>
    /// One line of an OtherTest: its values are kept by TreeField.
    /// </summary>
    public class OtherSubTest
    {
        public enum TreeField
        {
            MySTk_1_ID,
            MyST_Name,
            MyST_Value,
            MyST_Limit,
            MyST_Evaluate,
            MyST_Description,
            MyST_OTESTID
        }

        private Dictionary<TreeField, object> _values = new Dictionary<TreeField, object>();

        public OtherSubTest()
        {
        }

        public long ID { get; set; }

        public string Name { get; set; }

        public OtherTest Owner { get; set; }

        public void AddValue(TreeField field, object value)
        {
            _values[field] = value;
        }

        /// <summary>The stored value, or null when the field was never set.</summary>
        public object GetValue(TreeField field)
        {
            object value;
            return _values.TryGetValue(field, out value) ? value : null;
        }

        /// <summary>The stored value as text; absent or DBNull reads as "".</summary>
        public string GetTextValue(TreeField field)
        {
            object value = GetValue(field);
            if (value == null || value is DBNull) return string.Empty;
            return value.ToString();
        }

        /// <summary>
        /// MyST_Evaluate as an Evaluate (stored as its number or its name); SKIP when absent or unreadable.
        /// </summary>
        public Settings.Evaluate TryGetEvaluate()
        {
            object value = GetValue(TreeField.MyST_Evaluate);
            if (value is Settings.Evaluate) return (Settings.Evaluate)value;
            int number;
            if (int.TryParse(GetTextValue(TreeField.MyST_Evaluate), out number))
                return (Settings.Evaluate)number;
            Settings.Evaluate parsed;
            if (Enum.TryParse(GetTextValue(TreeField.MyST_Evaluate), out parsed))
                return parsed;
            return Settings.Evaluate.SKIP;
        }
    }
}
