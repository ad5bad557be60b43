/*
 * Builds report content from the controller's current tree node for several kinds of printout.
 * Each static factory creates a PrintSettings, fills Controler, RootNode and a fresh
 * PrintableList, appends tables or item nodes in print order, and returns the settings. Every
 * factory except the protocol one first calls waitForRegistration before reading node data. The
 * device-based factories collect the current node when it is a device, plus all of its device
 * descendants, and then add one printable entry per selected test. The remaining properties (type,
 * dates, evaluation filter, images) are plain holders that callers set afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Controler;
using System.Drawing;
using System.Reflection;
using Model.DostawcyDanych;

namespace Dranelor.Printing
{
    public class PrintSettings
    {
        /// <summary>
        /// Backing field for Controler. The factories use the same instance to build items and hand
        /// it to every PATItemNode, so later printing reads from the same controller.
        /// </summary>
        private Controler.Controler controler;
        /// <summary>
        /// Backing field for PrintableList. The order of its entries is the order in which the
        /// factories add them.
        /// </summary>
        private List<PrintableObject> obj;

        private frmPrintAsist.PrintType _type;
        private DateTime d_from;
        private DateTime d_to;
        /// <summary>
        /// The evaluation filter starts at Evaluate.OTHER until a caller assigns the Evaluate
        /// property.
        /// </summary>
        private Evaluate _eval = Evaluate.OTHER;
        /// <summary>
        /// Backing field for RootNode. Each factory sets it to controler.CurrentNode at the moment
        /// it runs.
        /// </summary>
        private itemNode parentNode;
        private List<Image> _imgList;

        /// <summary>
        /// Returns null when testList is null or empty. Otherwise it adds one header item for the
        /// current node, followed by one results table per OtherTest in list order.
        /// </summary>
        public static PrintSettings settingsForOtherTests(List<OtherTest> testList, Controler.Controler controler)
        {
            if ((testList != null) && (testList.Count > 0))
            {
                controler.waitForRegistration();
                PrintSettings sett = new PrintSettings();
                //Parametry wspólne
                sett.Controler = controler;
                sett.RootNode = controler.CurrentNode;
                sett.PrintableList = new List<PrintableObject>();

                itemNode parentNode = controler.CurrentNode;

                //objekt informacji
                if (parentNode.type != itemNode.NodeType.Device)
                {
                    // For a non-device node the header is a borderless three-column table without
                    // column headers. Each row holds a label, a short value and a full value.
                    PrintableTable table = new PrintableTable("Info");
                    table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.PrintColumnHeaders = false;
                    table.PrintHeadersOnResume = false;
                    table.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
                    //generowanie danych kontaktowych instytucji

                    ContactPerson cp = controler.asociatedPerson(parentNode);

                    // Builds the contact text with a trailing space after each present part, e.g.
                    // Name "X" and Surrname "Y" give "X Y ". It stays empty when there is no
                    // contact person or both parts are empty.
                    string cpinfo = string.Empty;
                    if (cp != null)
                    {
                        if (!string.IsNullOrEmpty(cp.Name)) cpinfo += cp.Name + " ";
                        if (!string.IsNullOrEmpty(cp.Surrname)) cpinfo += cp.Surrname + " ";

                    }

                    List<PrintableCell> cells;
                    // The first row is labelled by looking up the node type's name, which is also
                    // passed as the third argument. The contact-person and path rows leave the
                    // middle cell empty, so their detail sits in the third column.
                    table.AddRow(new object[] { controler.readString("DefaultValues", parentNode.type.ToString(),parentNode.type.ToString()), parentNode.ShortName , parentNode.Name }, out cells);
                    table.AddRow(new object[] { controler.readString("CustomerNode", "lblContactPerson", "Contact person"), "", cpinfo }, out cells);
                    table.AddRow(new object[] { controler.readString("Printing", "PAT_Path", "Localisation"), "", controler.GenerateNodePath(parentNode) }, out cells);

                    sett.PrintableList.Add(table);
                }
                else
                {
                    // A device node gets a PATItemNode with an empty test dictionary as its header
                    // instead of the info table.
                    PATItemNode patNode = new PATItemNode(parentNode, new Dictionary<Test, List<TestPrototype>>(), controler);
                    sett.PrintableList.Add(patNode);
                }

                for (int x = 0; x < testList.Count; x++)
                {
                    OtherTest ot = testList[x];
                    // The caption joins the test name, its short date and the freshly recalculated
                    // evaluation with " | ". It is printed because PrintTableDescription is set
                    // below.
                    PrintableTable table = new PrintableTable(ot.Name + " | " + ot.Date.ToShortDateString() + " | " +ot.RecalculateEvaluate().ToString());
                    table.AddColumn("Nazwa", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.AddColumn("Opis", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.AddColumn("Wartość", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.AddColumn("Limit", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.AddColumn("Wynik", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                    table.PrintColumnHeaders = true;
                    // Column headers are printed at the top of the table and repeated when the
                    // table resumes on a new page.
                    table.PrintHeadersOnResume = true;
                    table.PrintTableDescription = true;


                    for (int i = 0; i < ot.TestList.Count; i++)
                    {
                        OtherSubTest ost = ot.TestList[i];
                        List<PrintableCell> cells;
                        // The Eval object carries the sub-test's evaluation and is attached to the
                        // result cell as its TAG.
                        Eval result = new Eval();
                        result.Evaluate = ost.TryGetEvaluate();
                        //Generowanie tabeli informacji o testachte
                        table.AddRow(new object[] { ost.Name, ost.GetValue(OtherSubTest.TreeField.MyST_Description), ost.GetValue(OtherSubTest.TreeField.MyST_Value), ost.GetValue(OtherSubTest.TreeField.MyST_Limit), result.Evaluate }, out cells);
                        // The last cell is the fifth, "Wynik" column. It is retyped as an Evaluate
                        // cell and its content becomes localized text looked up with the key
                        // "eval" plus the enum's integer value, e.g. an evaluation with value 3
                        // uses key "eval3", with the enum name as the third argument.
                        PrintableCell cell = cells[cells.Count - 1];
                        cell.ValueType = PrintableTable.ElementType.Evaluate;
                        result.Text = "PASS";
                        cell.Content = controler.readString("Evaluate", "eval" + (int)result.Evaluate, result.Evaluate.ToString());
                        cell.TAG = result;
                    }

                    sett.PrintableList.Add(table);

                }//end print table for test
                return sett;
            }//end test
            else
                return null;
        }

        /// <summary>
        /// Generuje wszystkie protokoły Bortera, do wydruku
        /// </summary>
        /// <param name="controler"></param>
        /// <returns></returns>
        public static PrintSettings settingsForBrotherProtocols(Controler.Controler controler)
        {
            // Unlike the other factories this one does not wait for registration. It prints only
            // the latest test of each device and skips devices that have none.
            PrintSettings sett = new PrintSettings();

            sett.Controler = controler;
            sett.RootNode = controler.CurrentNode;
            sett.PrintableList = new List<PrintableObject>();

            itemNode parentNode = controler.CurrentNode;
            List<itemNode> nodeList = new List<itemNode>();
            // The current node is listed first only when it is itself a device. Its device
            // descendants follow, and a null or empty result from getAllChilds leaves the list
            // unchanged.
            if (parentNode.type == itemNode.NodeType.Device) nodeList.Add(parentNode);
            //pobranie wszystkich obiektów typu przyrząd
            List<itemNode> buffer = controler.getAllChilds(parentNode, itemNode.NodeType.Device);
            if (buffer != null && buffer.Count > 0)
                nodeList.AddRange(buffer);


            foreach (itemNode node in nodeList)
            {
                // The type is checked again, so only device nodes produce protocols even if the
                // collected list contains other types.
                if (node.type == itemNode.NodeType.Device)
                {
                    Dictionary<Test, List<TestPrototype>> testsInformations = new Dictionary<Test, List<TestPrototype>>();
                    //pobiera ostatni pomiar dla danego obiektu
                    Test test = controler.getLastTestForNode(node);

                    if (test != null)
                    {
                        // Each dictionary holds exactly one test, keyed to the prototypes that
                        // getTests returns for it.
                        testsInformations.Add(test, controler.getTests(test));
                        BrotherProtocolItemNode pat = new BrotherProtocolItemNode(node, testsInformations, controler);
                        sett.PrintableList.Add(pat);
                    }
                }
            }
            return sett;
        }

        /// <summary>
        /// Generuje protokół na podstawie przekazanej listy testów TESTÓW BADANIA !!!
        /// </summary>
        /// <param name="controler"></param>
        /// <param name="testList"></param>
        /// <returns></returns>
        public static PrintSettings settingsForSpecyfiedTest(Controler.Controler controler, List<Test> testList)
        {
            // Every item is built on the current node, whichever node the test came from. Each
            // test gets its own dictionary and PATItemNode, so a test listed twice prints twice,
            // in list order.
            controler.waitForRegistration();

            PrintSettings sett = new PrintSettings();
            sett.Controler = controler;
            sett.RootNode = controler.CurrentNode;
            sett.PrintableList = new List<PrintableObject>();

            itemNode parentNode = controler.CurrentNode;

            foreach (Test tmp in testList)
            {
                Dictionary<Test, List<TestPrototype>> testsInformations = new Dictionary<Test, List<TestPrototype>>();
                //pobranie danych ze ścieżki badania
                testsInformations.Add(tmp, controler.getTests(tmp));

                PATItemNode pat = new PATItemNode(parentNode, testsInformations, controler);
                sett.PrintableList.Add(pat);

            }
            return sett;
        }

        /// <summary>
        /// Generuje protokół na podstawie wyszukanych testów po dacie badania
        /// </summary>
        /// <param name="controler"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public static PrintSettings settingsPATbyDate(Controler.Controler controler, DateTime from, DateTime to)
        {
            controler.waitForRegistration();
            // The date search is restricted to these five tester models and passed with the range
            // to getTestForNode.
            List<TesterModel> testers = new List<TesterModel>();

            testers.Add(TesterModel.Combined_Analyser_MPI_520);
            testers.Add(TesterModel.Megger_S1_543);
            testers.Add(TesterModel.Kyoritsu_6201B);
            testers.Add(TesterModel.Kyoritsu_6202);
            testers.Add(TesterModel.Kyoritsu_6203);


            PrintSettings sett = new PrintSettings();
            sett.Controler = controler;
            sett.RootNode = controler.CurrentNode;
            sett.PrintableList = new List<PrintableObject>();

            itemNode parentNode = controler.CurrentNode;
            List<itemNode> nodeList = new List<itemNode>();
            // Same device collection as in settingsForLastTest: the current node when it is a
            // device, then its device descendants.
            if (parentNode.type == itemNode.NodeType.Device) nodeList.Add(parentNode);
            //pobranie wszystkich obiektów typu przyrząd
            List<itemNode> buffer = controler.getAllChilds(parentNode, itemNode.NodeType.Device);
            if (buffer != null && buffer.Count > 0)
                nodeList.AddRange(buffer);


            foreach (itemNode node in nodeList)
            {
                if (node.type == itemNode.NodeType.Device)
                {
                    List<Test> testList = controler.getTestForNode(node, from, to, testers);
                    // A device with no matching tests adds nothing, so it is absent from this
                    // printout.
                    if (testList != null && testList.Count > 0)
                    {
                        foreach (Test test in testList)
                        {
                            // Null entries in the returned list are skipped. Every other test
                            // becomes its own PATItemNode attached to the device it was found
                            // under.
                            if (test != null)
                            {
                                Dictionary<Test, List<TestPrototype>> testsInformations = new Dictionary<Test, List<TestPrototype>>();
                                testsInformations.Add(test, controler.getTests(test));

                                PATItemNode pat = new PATItemNode(node, testsInformations, controler);
                                sett.PrintableList.Add(pat);
                            }
                        }
                    }
                }
            }
            return sett;
        }

        /// <summary>
        /// Pobiera ostatnie pomiary dla wszytskich obiektów dla węzła nadrzędnego
        /// </summary>
        /// <param name="controler"></param>
        /// <returns></returns>
        public static PrintSettings settingsForLastTest(Controler.Controler controler)
        {
            // Produces one entry per device: its latest test, or a placeholder when none exists,
            // so every device appears in the report.
            controler.waitForRegistration();

            PrintSettings sett = new PrintSettings();
            sett.Controler = controler;
            sett.RootNode = controler.CurrentNode;
            sett.PrintableList = new List<PrintableObject>();

            itemNode parentNode = controler.CurrentNode;
            List<itemNode> nodeList = new List<itemNode>();
            if (parentNode.type == itemNode.NodeType.Device) nodeList.Add(parentNode);
            //pobranie wszystkich obiektów typu przyrząd
            List<itemNode> buffer = controler.getAllChilds(parentNode, itemNode.NodeType.Device);
            if (buffer != null && buffer.Count > 0)
                nodeList.AddRange(buffer);


            foreach (itemNode node in nodeList)
            {
                if (node.type == itemNode.NodeType.Device)
                {
                    Dictionary<Test, List<TestPrototype>> testsInformations = new Dictionary<Test, List<TestPrototype>>();
                    //pobiera ostatni pomiar dla danego obiektu
                    Test test = controler.getLastTestForNode(node);

                    if (test != null)
                    {
                        testsInformations.Add(test, controler.getTests(test));
                        PATItemNode pat = new PATItemNode(node, testsInformations, controler);
                        sett.PrintableList.Add(pat);
                    }
                    else
                    {
                        //jezeli brak pomiaru dla danego ibeikryu
                        testsInformations.Add(new Test(), new List<TestPrototype>());
                        // The blank Test paired with an empty prototype list keeps a device
                        // without any measurement in the printout.
                        PATItemNode pat = new PATItemNode(node, testsInformations, controler);
                        sett.PrintableList.Add(pat);
                    }
                }
            }
            return sett;

        }

        /// <summary>
        /// Generuje plan aktualnego wezla drzewa - lista przyrządów do kalibracji i wzorcowania
        /// </summary>
        /// <param name="controler"></param>
        /// <param name="isExtended">Długa, jezei true krótka jeżeli false</param>
        /// <returns></returns>
        public static PrintSettings settingsForList(Controler.Controler controler,bool isExtended)
        {
            // Groups the current node and all its descendants by node type and builds one table
            // per type, which is filled through reflection. isExtended is passed through to the
            // table-building method.
            controler.waitForRegistration();
            PrintSettings sett = new PrintSettings();
            sett.Controler = controler;
            sett.RootNode = controler.CurrentNode;
            sett.PrintableList = new List<PrintableObject>();



            itemNode parentNode = controler.CurrentNode;
            List<itemNode> nodeList = new List<itemNode>();
            // The Customer (root) node is left out, so only real tree nodes are listed. Any other current
            // node appears in the table for its own type.
            if (parentNode.type != itemNode.NodeType.Customer) nodeList.Add(parentNode);
            nodeList.AddRange(controler.getAllChilds(parentNode));

            // Tables are added in the order the dictionary enumerates its type keys. Within a
            // type, nodes keep the order in which they were collected.
            Dictionary<itemNode.NodeType, List<itemNode>> lists = generateTypedList(nodeList);

            foreach (itemNode.NodeType key in lists.Keys)
            {
                try
                {
                    // A fresh empty table is created for each node type and filled by the method
                    // invoked on it below.
                    PrintableTable table = new PrintableTable();
                    Type type = typeof(PrintableTable);
                    // The method name is built from the enum member name, e.g. NodeType.Device
                    // calls "prepareTableDevice". Renaming an enum member or changing the
                    // parameter order (list, controler, isExtended) makes that type silently drop
                    // out of the printout.
                    type.InvokeMember("prepareTable" + key.ToString(),
                       BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance,
                       null,
                       table,
                       new object[] { lists[key], controler,isExtended }
                       );
                    // The table is added only when the invoked method returns normally, so a type
                    // whose call throws adds no table.
                    sett.PrintableList.Add(table);
                }
                catch (Exception)
                {

                }
            }


            return sett;

        }

        /// <summary>
        /// Buckets nodes by their type, keeping input order inside each bucket. For example, types
        /// Device, Customer, Device give Device -&gt; [first, third] and Customer -&gt; [second].
        /// An empty input gives an empty dictionary.
        /// </summary>
        private static Dictionary<itemNode.NodeType, List<itemNode>> generateTypedList(List<itemNode> nodeList)
        {
            Dictionary<itemNode.NodeType, List<itemNode>> result = new Dictionary<itemNode.NodeType, List<itemNode>>();
            foreach (itemNode node in nodeList)
            {
                if (result.ContainsKey(node.type))
                {
                    result[node.type].Add(node);
                }
                else
                {
                    List<itemNode> nlist = new List<itemNode>();
                    nlist.Add(node);
                    result.Add(node.type, nlist);
                }
            }

            return result;
        }


        /// <summary>
        /// obiekt kontrolera
        /// </summary>
        public Controler.Controler Controler
        {
            // Any value is accepted, and the setter does not check for null.
            get { return controler; }
            set { controler = value; }
        }

        /// <summary>
        /// obiekty do wydruku
        /// </summary>
        public List<PrintableObject> PrintableList
        {
            // Returns the list instance itself, so callers can append to or reorder the printout
            // after a factory returns.
            get { return obj; }
            set { obj = value; }
        }

        /// <summary>
        /// typ wydruku pomola
        /// </summary>
        public frmPrintAsist.PrintType type
        {
            // Set only by callers. None of the factories here assigns it.
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// data od której generowany jaest raport
        /// </summary>
        public DateTime DateFrom
        {
            // No factory fills this, and settingsPATbyDate uses its from argument without storing
            // it here.
            get { return d_from; }
            set { d_from = value; }
        }

        /// <summary>
        /// data do kotrej generwoany jest raport
        /// </summary>
        public DateTime DateTo
        {
            // Like DateFrom, this holds a value only when a caller assigns it.
            get { return d_to; }
            set { d_to = value; }
        }

        /// <summary>
        /// Filtr dla ocen pommiarów ..., domyślnie wyświetl pomiary gdy konieczna jest akcja
        /// </summary>
        public Evaluate Evaluate
        {
            // Returns Evaluate.OTHER until the caller sets another filter.
            get { return _eval; }
            set { _eval = value; }
        }

        /// <summary>
        /// Odniesienie do bierzącego wezła drzewa
        /// </summary>
        public itemNode RootNode
        {
            // The node the printout was generated from, set by each factory to
            // controler.CurrentNode.
            get { return parentNode; }
            set { parentNode = value; }
        }

        /// <summary>
        /// Lista obrazów używanych w wydruku
        /// </summary>
        public List<Image> imgList
        {
            // Stays null until a caller assigns a list, since no factory here fills it.
            get { return _imgList; }
            set { _imgList = value; }
        }
    }
}
