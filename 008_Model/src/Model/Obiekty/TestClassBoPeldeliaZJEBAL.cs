/*
 * Plain holder of five string properties and one long ID, all freely settable, with no behaviour
 * of its own.
 */
using ETCXmlParser;
using System.Windows.Forms;

namespace Model.Obiekty
{
    public class TestClassBoPeldeliaZJEBAL
    {
        public string des { get; set; }
        public string name { get; set; }
        public string limit { get; set; }
        public long ID { get; set; }
        public string TESTNAME { get; set; }
        public string TESTDESC { get; set; }

    }
}
