// Stand-in for the ADO COM type library (ADODB: Field, Field20, Fields, Fields20, _ADO) as CDO's
// Configuration.Fields uses it: a plain managed collection of named values.
using System.Collections.Generic;

namespace ADODB
{
    public interface _ADO
    {
    }

    public interface Field20 : _ADO
    {
        object Value { get; set; }
    }

    public interface Field : Field20
    {
    }

    public interface Fields20 : _ADO
    {
    }

    public interface Fields : Fields20
    {
        Field this[object Index] { get; }

        void Update();
    }

    internal class FieldValue : Field
    {
        public object Value { get; set; }
    }

    internal class FieldCollection : Fields
    {
        private readonly Dictionary<string, FieldValue> _fields = new Dictionary<string, FieldValue>();

        public Field this[object Index]
        {
            get
            {
                string name = Index.ToString();
                if (!_fields.TryGetValue(name, out FieldValue field))
                {
                    field = new FieldValue();
                    _fields.Add(name, field);
                }
                return field;
            }
        }

        public void Update()
        {
        }

        internal object GetValue(string name)
        {
            return _fields.TryGetValue(name, out FieldValue field) ? field.Value : null;
        }
    }
}
