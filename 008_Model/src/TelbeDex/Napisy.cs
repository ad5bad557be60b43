using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TelbeDex
{
    /// <summary>
    /// A settings/texts file in XML, read like an ini file: sections hold named fields, a field
    /// holds a value and optionally keyed values ("slots").
    /// &lt;Napisy&gt;&lt;Section name="s"&gt;&lt;Field name="n" value="v"&gt;&lt;Slot key="k" value="x"/&gt;&lt;/Field&gt;&lt;/Section&gt;&lt;/Napisy&gt;
    /// </summary>
    public class Napisy
    {
        private const string DefaultSection = "default";
        private readonly string _file;
        private readonly bool _create;
        private readonly XmlDocument _doc = new XmlDocument();

        /// <summary>
        /// Loads the file when it exists; create says whether Save may write a file that did not exist.
        /// </summary>
        public Napisy(string file, bool create)
        {
            _file = file;
            _create = create;
            if (File.Exists(file))
                _doc.Load(file);
            else
                _doc.AppendChild(_doc.CreateElement("Napisy"));
        }

        private XmlElement section(string name, bool add)
        {
            foreach (XmlElement s in _doc.DocumentElement.SelectNodes("Section"))
                if (s.GetAttribute("name") == name) return s;
            if (!add) return null;
            XmlElement e = _doc.CreateElement("Section");
            e.SetAttribute("name", name);
            _doc.DocumentElement.AppendChild(e);
            return e;
        }

        private XmlElement field(string sectionName, string name, bool add)
        {
            XmlElement s = section(sectionName, add);
            if (s == null) return null;
            foreach (XmlElement f in s.SelectNodes("Field"))
                if (f.GetAttribute("name") == name) return f;
            if (!add) return null;
            XmlElement e = _doc.CreateElement("Field");
            e.SetAttribute("name", name);
            s.AppendChild(e);
            return e;
        }

        private XmlElement slot(XmlElement f, string key, bool add)
        {
            foreach (XmlElement k in f.SelectNodes("Slot"))
                if (k.GetAttribute("key") == key) return k;
            if (!add) return null;
            XmlElement e = _doc.CreateElement("Slot");
            e.SetAttribute("key", key);
            f.AppendChild(e);
            return e;
        }

        public void WriteString(string sectionName, string name, string value)
        {
            field(sectionName, name, true).SetAttribute("value", value);
        }

        /// <summary>
        /// The field's value, or defaultValue when it is absent; with format, "\n" in the text
        /// becomes a line break.
        /// </summary>
        public string ReadString(string sectionName, string name, string defaultValue, bool format)
        {
            XmlElement f = field(sectionName, name, false);
            string value = (f != null && f.HasAttribute("value")) ? f.GetAttribute("value") : defaultValue;
            if (format && value != null) value = value.Replace("\\n", Environment.NewLine);
            return value;
        }

        public void WriteExString(string sectionName, string name, string key, string value)
        {
            slot(field(sectionName, name, true), key, true).SetAttribute("value", value);
        }

        public string ReadStringExactValue(string sectionName, string name, string key, string defaultValue)
        {
            XmlElement f = field(sectionName, name, false);
            XmlElement k = f != null ? slot(f, key, false) : null;
            return k != null ? k.GetAttribute("value") : defaultValue;
        }

        public void DeletePoleWSekcji(string sectionName, string name)
        {
            XmlElement f = field(sectionName, name, false);
            if (f != null) f.ParentNode.RemoveChild(f);
        }

        /// <summary>All slots of a field, key to value (empty when the field is absent).</summary>
        public Dictionary<string, string> ReadeAllValues(string sectionName, string name)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            XmlElement f = field(sectionName, name, false);
            if (f != null)
                foreach (XmlElement k in f.SelectNodes("Slot"))
                    values[k.GetAttribute("key")] = k.GetAttribute("value");
            return values;
        }

        public Dictionary<string, string> ReadeAllValues(string name)
        {
            return ReadeAllValues(DefaultSection, name);
        }

        /// <summary>Replaces the slots of a field with the values, keyed 0, 1, 2 …</summary>
        public void WriteAllValues(string sectionName, string name, List<string> values)
        {
            XmlElement f = field(sectionName, name, true);
            foreach (XmlNode k in f.SelectNodes("Slot")) f.RemoveChild(k);
            for (int i = 0; i < values.Count; i++)
                slot(f, i.ToString(), true).SetAttribute("value", values[i]);
        }

        /// <summary>
        /// Writes the values as slots of a field of the default section; with replace false they
        /// are added after the slots already there.
        /// </summary>
        public void WriteAllValues(string name, List<string> values, bool replace)
        {
            if (replace)
            {
                WriteAllValues(DefaultSection, name, values);
                return;
            }
            XmlElement f = field(DefaultSection, name, true);
            int start = f.SelectNodes("Slot").Count;
            for (int i = 0; i < values.Count; i++)
                slot(f, (start + i).ToString(), true).SetAttribute("value", values[i]);
        }

        /// <summary>The names of all fields of a section (empty when the section is absent).</summary>
        public List<string> ReadAllSectionName(string sectionName)
        {
            List<string> names = new List<string>();
            XmlElement s = section(sectionName, false);
            if (s != null)
                foreach (XmlElement f in s.SelectNodes("Field"))
                    names.Add(f.GetAttribute("name"));
            return names;
        }

        public void Save()
        {
            if (!_create && !File.Exists(_file)) return;
            _doc.Save(_file);
        }
    }
}
