using System;
using System.Collections.Generic;
using System.Data;
using Model.DostawcyDanych;

namespace Model.Obiekty
{
    /// <summary>
    /// One row of the TREE table: its columns are kept by name (TREEFILED) in a dictionary.
    /// </summary>
    public class itemNode
    {
        /// <summary>
        /// Columns of the TREE table in their order (DataBaseManagment.prepareStructure), plus
        /// TRE_CUSTOMERID, which is not a TREE column.
        /// </summary>
        public enum TREEFILED
        {
            TREk_1_ID,
            TRE_ParentID,
            TRE_ShortName,
            TRE_ElementType,
            TRE_Index,
            TRE_Name,
            TRE_State,
            TRE_Value1,
            TRE_Value2,
            TRE_Value3,
            TRE_Value4,
            TRE_Value5,
            TRE_Value6,
            TRE_Value7,
            TRE_Value8,
            TRE_Value9,
            TRE_Value10,
            TRE_Value11,
            TRE_Value12,
            TRE_Value13,
            TRE_Value14,
            TRE_Value15,
            TRE_Value16,
            TRE_CODE,
            TRE_AUTOMAILER,
            TRE_ADD_Date,
            TRE_FOTO,
            TRE_Value17,
            TRE_CUSTOMERID
        }

        /// <summary>
        /// Stored as an int (TRE_ElementType, Tree.Type): the numbers are those of PrivaRen's and
        /// ZenroVel's NodeType and must not change.
        /// </summary>
        public enum NodeType
        {
            Unknown = -1,
            Customer = 0,
            Object = 1,
            Device = 2,
            Room = 3,
            Group = 4,
            Mesuring_Point = 5,
            RCD = 6,
            EL_Circuit = 7,
            Machine = 8,
            Ground = 9,
            Property = 10,
            Plane = 11,
            Cabinet = 12
        }

        /// <summary>
        /// Stored as an int (TRE_State, Tree.State); a new node is written with 0. A device due
        /// for a test whose reminder went out is 2, the number PrivaRen's own reminder writes.
        /// </summary>
        public enum State
        {
            Normal = 0,
            notification_send = 2
        }

        private Dictionary<string, object> _values;

        public itemNode(Dictionary<string, object> columns)
        {
            _values = columns != null ? new Dictionary<string, object>(columns) : new Dictionary<string, object>();
            IsNew = true;
        }

        public itemNode(Dictionary<string, object> columns, IDataSource source)
            : this(columns)
        {
            nodeProvider = source;
            IsNew = false;
        }

        public itemNode(DataRow row)
            : this(new Dictionary<string, object>())
        {
            foreach (DataColumn clm in row.Table.Columns)
                _values[clm.ColumnName] = row[clm];
            IsNew = false;
        }

        public IDataSource nodeProvider { get; set; }

        public bool IsNew { get; set; }

        public DateTime LastTest { get; set; }

        public ContactPerson PERSON { get; set; }

        public itemNode ParentNode { get; set; }

        /// <summary>Device values that have no TREE column of their own.</summary>
        public string Department { get; set; }

        public string Cost { get; set; }

        public Dictionary<string, object> NodeValues
        {
            get { return _values; }
        }

        public IEnumerable<string> keys
        {
            get { return new List<string>(_values.Keys); }
        }

        /// <summary>
        /// The customer's key: the name of the database file the node comes from, behind a
        /// backslash (callers join it to the UserData folder).
        /// </summary>
        public string DBkey
        {
            get
            {
                if (nodeProvider == null) return string.Empty;
                string info = nodeProvider.DBinfo() ?? string.Empty;
                int slash = Math.Max(info.LastIndexOf('\\'), info.LastIndexOf('/'));
                return "\\" + info.Substring(slash + 1);
            }
        }

        public long getID
        {
            get { return toLong(getValue(TREEFILED.TREk_1_ID), -1); }
            set { updateValue(TREEFILED.TREk_1_ID, value, true); }
        }

        public long getParentID
        {
            get { return toLong(getValue(TREEFILED.TRE_ParentID), -1); }
            set { updateValue(TREEFILED.TRE_ParentID, value, true); }
        }

        public string Name
        {
            get { return getTextValue(TREEFILED.TRE_Name); }
            set { updateValue(TREEFILED.TRE_Name, value, true); }
        }

        public string ShortName
        {
            get { return getTextValue(TREEFILED.TRE_ShortName); }
            set { updateValue(TREEFILED.TRE_ShortName, value, true); }
        }

        public NodeType type
        {
            get { return (NodeType)toLong(getValue(TREEFILED.TRE_ElementType), (long)NodeType.Unknown); }
            set { updateValue(TREEFILED.TRE_ElementType, (int)value, true); }
        }

        public State itemState
        {
            get { return (State)toLong(getValue(TREEFILED.TRE_State), 0); }
            set { updateValue(TREEFILED.TRE_State, (int)value, true); }
        }

        public int Index
        {
            get { return (int)toLong(getValue(TREEFILED.TRE_Index), 0); }
            set { updateValue(TREEFILED.TRE_Index, value, true); }
        }

        private static long toLong(object value, long defaultValue)
        {
            if (value == null || value is DBNull) return defaultValue;
            long result;
            if (value is string)
                return long.TryParse((string)value, out result) ? result : defaultValue;
            return Convert.ToInt64(value);
        }

        /// <summary>The stored value, or null when the node has no such key.</summary>
        public object getValue(string key)
        {
            object value;
            return _values.TryGetValue(key, out value) ? value : null;
        }

        public object getValue(TREEFILED field)
        {
            return getValue(field.ToString());
        }

        /// <summary>The stored value as text; an absent or DBNull value reads as "".</summary>
        public string getTextValue(string key)
        {
            object value = getValue(key);
            if (value == null || value is DBNull) return string.Empty;
            return value.ToString();
        }

        public string getTextValue(TREEFILED field)
        {
            return getTextValue(field.ToString());
        }

        /// <summary>
        /// Sets the value of key; a key the node does not hold yet is added only when add is true.
        /// </summary>
        public void updateValue(string key, object value, bool add)
        {
            if (_values.ContainsKey(key) || add)
                _values[key] = value;
        }

        public void updateValue(TREEFILED field, object value, bool add)
        {
            updateValue(field.ToString(), value, add);
        }

        public void updateValue(TREEFILED field, object value)
        {
            updateValue(field.ToString(), value, true);
        }

        /// <summary>True when the node's data source holds children of it.</summary>
        public bool HasChilds
        {
            get
            {
                if (nodeProvider == null) return false;
                List<itemNode> children = nodeProvider.getChildNodes(this);
                return children != null && children.Count > 0;
            }
        }

        public bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public void setDataSource(IDataSource source)
        {
            nodeProvider = source;
        }

        /// <summary>
        /// The retest interval in months (a device's TRE_Value14, "Cycle"); 0 when not set.
        /// </summary>
        public int GetTestsOffset()
        {
            int months;
            return int.TryParse(getTextValue(TREEFILED.TRE_Value14), out months) ? months : 0;
        }

        /// <summary>True when both nodes hold the same keys with the same values.</summary>
        public bool Compare(itemNode other)
        {
            if (other == null || other._values.Count != _values.Count) return false;
            foreach (KeyValuePair<string, object> kv in _values)
            {
                if (!other._values.ContainsKey(kv.Key)) return false;
                if (other.getTextValue(kv.Key) != getTextValue(kv.Key)) return false;
            }
            return true;
        }

        /// <summary>Lets go of the objects the node refers to; its values stay readable.</summary>
        public void Dispose()
        {
            nodeProvider = null;
            ParentNode = null;
            PERSON = null;
        }
    }
}
