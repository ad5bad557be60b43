/*
 * Links a measuring meter to the program's data store, in both directions. The constructor loads
 * an embedded XML table that maps meter parameter and result names to field or class names. A
 * Fetcher created by PrepareCommunicationHandler finds meters, and the attached view is filled
 * from its list. After SelectMeter and BeginReadFromMeter, the meter's events deliver a MemoryNode
 * tree into RecivedList. BeginParse walks such a tree into itemNodes, Tests and sub-tests in an
 * IDataSource, reusing stored nodes that match by name, type and short name. SendStructure goes
 * the other way: it turns stored itemNodes into a MemoryStructure and hands it to the meter,
 * guarded by AllowSendStructure, and every access to the shared view is serialized by one static
 * lock.
 */
namespace Contrtoler.Parsers
{
    using ETCXmlParser.TestsStructure;
    using DranelorFetcher.DataProviders;
    using DranelorFetcher.Meters;
    using DranelorFetcher.Structures.Base;
    using Model.DostawcyDanych;
    using Model.DostawcyDanych.Parsers;
    using Model.Obiekty;
    using Model.Pomocnicze;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Xml;

    /// <summary>
    /// Implements IFetcherMeterDetector so the Fetcher built in PrepareCommunicationHandler can
    /// call back into this object. An instance is used as a sequence: create,
    /// PrepareCommunicationHandler, search, select, read or send, then Dispose.
    /// </summary>
    public class GFManager : IFetcherMeterDetector, IDisposable
    {
        #region Attributes

        /// <summary>
        /// Static, so one lock is shared by every GFManager instance. It guards _view in SetView,
        /// ClearView, UpdateMeterList, FinalizeMeterSearch and the meter event handlers. C# lock is
        /// reentrant on the same thread, which lets SetView and FinalizeMeterSearch call
        /// UpdateMeterList while already holding it.
        /// </summary>
        private static object _semaphore = new object();
        private Controler.Controler _controler;
        /// <summary>
        /// Loaded once in the constructor and only read afterwards, through GetLinkedValue and
        /// SubTestFromMemory.
        /// </summary>
        private XmlDocument _linksDoc;
        /// <summary>
        /// Null until PrepareCommunicationHandler runs and again after Dispose. AvailableCount,
        /// SelectMeter, AbortSearch, SearchMeters and ClearView dereference it directly, so they
        /// need PrepareCommunicationHandler to have run first.
        /// </summary>
        private Fetcher _fetcher;
        private Controler.IMeterView _view;
        /// <summary>
        /// Read by CreateCustomer for the short name and by getTester for the tester model, and
        /// used as the target of reads and sends. The event handlers unsubscribe from this field
        /// rather than from the event sender.
        /// </summary>
        private Meter _selectedMeter;
        /// <summary>
        /// Reset to 0 before each node is descended into in Parse and for each key of the TestMap
        /// overload. Incremented once per ParseTestSequence call.
        /// </summary>
        private int currentTestIterator = 0;

        #endregion

        /// <summary>
        /// Signature of the AllowSendStructure gate; returning false makes a send report
        /// SendingFinished with false instead of sending.
        /// </summary>
        public delegate bool CanMemmoryErase();

        #region Events

        /// <summary>
        /// Raised by CheckForStructureSendingStatus with true when at least one available meter
        /// supports receiving structures, otherwise with false.
        /// </summary>
        public event EventHandler<BoolEventArgs> StructureSendingAvability;

        #endregion

        #region Attributes

        /// <summary>
        /// Consulted by the SendStructure(itemNode) and SendStructure(List) overloads before
        /// anything is built; leaving it null is treated the same as a refusal.
        /// </summary>
        public CanMemmoryErase AllowSendStructure;

        #endregion

        #region Properties

        /// <summary>
        /// Set by SelectMeter. When it carries a non-empty SerialNumber, ParseTestSequence uses its
        /// Model as the tester model of every parsed test, overriding the meter-based detection.
        /// </summary>
        public Model.Obiekty.TestingDevice Device { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Fetcher.PathToErrorLog is static, so this setting applies to every Fetcher in the
        /// process. GetManifestResourceStream returns null for a missing resource and
        /// XmlDocument.Load then throws, so construction needs the embedded link file.
        /// </summary>
        public GFManager(Controler.Controler controler)
        {
            Fetcher.PathToErrorLog = Model.ProgramData.SettingsDirectory;
            _controler = controler;
            _linksDoc = new XmlDocument();
            _linksDoc.Load(this.GetType().Module.Assembly.GetManifestResourceStream("Controler.DranelorLinks.xml"));
        }

        #endregion

        #region IFetcherMeterDetector Members

        /// <summary>
        /// Przygotowuje do zbierania danych wskaźników
        /// </summary>
        public void PrepareCommunicationHandler()
        {
            // Passes this instance as the detector callback; nothing else in the class creates the
            // fetcher.
            _fetcher = new Fetcher(this);
        }

        /// <summary>
        /// Ustawia aktywny widok kontrolki do wykrywania wskaźników
        /// </summary>
        /// <param name="view"></param>
        public void SetView(Controler.IMeterView view)
        {
            // Holding the lock while assigning and refilling means a meter event arriving
            // meanwhile either sees the old view or the fully populated new one. UpdateMeterList
            // also raises StructureSendingAvability while this lock is still held.
            lock (_semaphore)
            {
                _view = view;
                UpdateMeterList();
            }
        }

        /// <summary>
        /// Lista obiektów zwrócona przez parser
        /// </summary>
        public List<MemoryNode> RecivedList { get; set; }

        /// <summary>
        /// Obecnie zaznaczony miernik
        /// </summary>
        public Meter SelectedMeter
        {
            get { return _selectedMeter; }
            set { _selectedMeter = value; }
        }

        /// <summary>
        /// Ilość wykrytych wskaźników
        /// </summary>
        public int AvailableCount
        {
            // Counts the fetcher's current list, so it changes as searches run and throws if the
            // fetcher has not been prepared or has been disposed.
            get { return _fetcher.AvailableMeters.Count; }
        }

        /// <summary>
        /// Zwraca nazwę znaczenia
        /// </summary>
        /// <param name="key">Identyfikator wartości</param>
        /// <returns>Nazwa w Firebird</returns>
        private string GetLinkedValue(string key)
        {
            // The XPath is relative to the document node, so key "X" selects element X directly
            // under the Settings root. For example, a TestType of Y is looked up as
            // Settings/TestType_Y.
            XmlNode node = _linksDoc.SelectSingleNode(String.Format("./Settings/{0}", key));
            if (node != null)
            {
                // Returns the first attribute whatever its name, so each mapping element must
                // carry at least one attribute; a missing element yields null, which every caller
                // treats as "no mapping".
                return node.Attributes[0].Value;
            }
            return null;
        }

        /// <summary>
        /// Tworzy nowy obiekt klienta
        /// </summary>
        /// <param name="node">Węzeł który będzie użyty do stworzenia obiektu klienta</param>
        /// <returns></returns>
        public IDataSource CreateCustomer(MemoryNode node)
        {
            // Builds an unsaved root customer itemNode from a meter root node and returns the data
            // source the controller supplies for it. The short name is derived from the selected
            // meter, the name from the node's parameters, and linked parameters are applied
            // afterwards.
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // The cast to object forces a reference null check, bypassing any equality operator
            // Meter might define. The final else further down pairs with this if, not with the
            // model checks, so the four-character random short name is used only when no meter is
            // selected.
            if ((object)_selectedMeter != null)
                if (_selectedMeter.Model.ToString().Contains("MRU200"))
                {
                    // Model names are matched with Contains, so any model whose name includes this
                    // text takes this branch. Each branch appends three random characters, for
                    // example a prefix of "GMG" gives a six-character short name.
                    parameters.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), "GMG" + StringOperations.RandomString(3));
                }
                else if (_selectedMeter.Model.ToString().Contains("MIC10k1"))
                {
                    parameters.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), "GMC_MP10" + StringOperations.RandomString(3));
                }
                else
                {
                    // Models matching neither text use their own enum name plus three random
                    // characters as the short name.
                    parameters.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), (_selectedMeter.Model.ToString() + StringOperations.RandomString(3)));
                }
            else
                parameters.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), StringOperations.RandomString(4));

            // Name priority: ComponentManufacture if present and non-empty, else MetricalCustomer,
            // else the literal "DefaultCustomer". ContainsKey is checked before indexing, so a
            // missing key never throws here.
            if (node.NodeParameters.ContainsKey(MemoryStructure.NodeParameter.ComponentManufacture) &&
                !String.IsNullOrEmpty(node.NodeParameters[MemoryStructure.NodeParameter.ComponentManufacture]))
            {
                parameters.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.NodeParameters[MemoryStructure.NodeParameter.ComponentManufacture]);
            }
            else if (node.NodeParameters.ContainsKey(MemoryStructure.NodeParameter.MetricalCustomer) &&
               !String.IsNullOrEmpty(node.NodeParameters[MemoryStructure.NodeParameter.MetricalCustomer]))
            {
                parameters.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.NodeParameters[MemoryStructure.NodeParameter.MetricalCustomer]);
            }
            else
            {
                parameters.Add(itemNode.TREEFILED.TRE_Name.ToString(), "DefaultCustomer");
            }

            // ElementType, AUTOMAILER and State start at 0. ParentID is a long -1, which marks
            // this node as a root with no parent.
            parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), 0);
            parameters.Add(itemNode.TREEFILED.TRE_AUTOMAILER.ToString(), 0);
            parameters.Add(itemNode.TREEFILED.TRE_State.ToString(), 0);
            parameters.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), -1L);

            itemNode nodeObject = new itemNode(parameters);

            // Runs after all defaults are in place. Only keys with a mapping in the link file and
            // a non-empty value are written, with the third updateValue argument set to true.
            foreach (MemoryStructure.NodeParameter key in node.NodeParameters.Keys)
            {
                String linkedValue = GetLinkedValue(key.ToString());

                if (!String.IsNullOrEmpty(linkedValue) &&
                    !String.IsNullOrEmpty(node.NodeParameters[key]))
                {
                    nodeObject.updateValue(linkedValue, node.NodeParameters[key], true);
                }
            }

            // The controller decides which IDataSource serves this customer;
            // BeginParse(MemoryNode) opens it if it is not already open.
            return _controler.GetCustomerSource(nodeObject);
        }

        /// <summary>
        /// Rozpoczyna Parsowanie zadanego korzenia
        /// </summary>
        /// <param name="node">Korzeń drzewa</param>
        public void BeginParse(MemoryNode node)
        {
            // Only Root nodes are handled; any other node type is ignored without logging.
            if (node.NodeType == MemoryStructure.NodeType.Root) // tylko korzenie
            {
                IDataSource target = CreateCustomer(node);
                // The source is opened only when it is not already open. It is closed only for the
                // LocalDatabase provider, and only when Parse returns normally, because an
                // exception skips straight to the logging catch.
                if (target.ConnState != ConnectionState.Open) target.Open();
                try
                {
                    // The customer returned by the source becomes the parent of the root's
                    // top-level children.
                    Parse(target, node, target.getCustomer(), null);
                    if (_controler.providerType == Model.ProgramData.DataProviderType.LocalDatabase) target.Close();
                }
                catch (Exception ex)
                {
                    Model.ProgramData.LogError(String.Format("Parser fail\n{0}\nSource\n{1}", ex.Message, ex.Source));
                }
            }
        }

        /// <summary>
        /// Unlike the root overload, this one neither checks the node type nor opens or closes the
        /// source, so the caller must supply a ready source. Errors are logged and not rethrown.
        /// </summary>
        public void BeginParse(MemoryNode node, IDataSource source, string tmp = null)
        {
            try
            {
                Parse(source, node, source.getCustomer(), tmp);
            }
            catch (Exception ex)
            {
                Model.ProgramData.LogError(String.Format("Parser fail\n{0}\nSource\n{1}", ex.Message, ex.Source));
            }
        }

        /// <summary>
        /// Turns each group of test nodes, keyed by the itemNode they belong to, into one synthetic
        /// TestSequence and passes it to ParseTestSequence with that itemNode as parent. The try
        /// encloses the whole loop, so one failing key stops the remaining keys as well.
        /// </summary>
        public void BeginParse(Dictionary<itemNode, List<TestMemoryNode>> TestMap, IDataSource source)
        {
            try
            {
                foreach (var key in TestMap.Keys)
                {
                    currentTestIterator = 0;
                    MemoryNode fakeNode = new MemoryNode();
                    fakeNode.ChildNodes = new List<MemoryNode>();
                    // The evaluation starts as "PASS" and is overwritten by every child whose
                    // evaluation is not Pass, so the last such child decides. For children Pass,
                    // X, Pass the sequence gets X's enum name, which ParseTestSequence upper-cases
                    // before parsing.
                    fakeNode.NodeParameters.Add(MemoryStructure.NodeParameter.Evaluation, "PASS");

                    foreach (var item in TestMap[key])
                    {
                        fakeNode.ChildNodes.Add(item);
                        if (item.Evaluation != MemoryStructure.Evaluate.Pass)
                        {
                            fakeNode.NodeParameters[MemoryStructure.NodeParameter.Evaluation] = item.Evaluation.ToString();
                        }
                    }

                    fakeNode.NodeType = MemoryStructure.NodeType.TestSequence;
                    // The current time is stored as text in the current culture and turned back
                    // into a DateTime by ParseMeterDate inside ParseTestSequence.
                    fakeNode.NodeParameters.Add(MemoryStructure.NodeParameter.MeasurementDate, DateTime.Now.ToString());

                    Test dtst;
                    // The created Test is not needed here; the out parameter is only required by
                    // the overload's signature.
                    ParseTestSequence(source, fakeNode, key, out dtst);
                }
            }
            catch (Exception ex)
            {
                Model.ProgramData.LogError(String.Format("Parser fail\n{0}\nSource\n{1}", ex.Message, ex.Source));
            }
        }

        /// <summary>
        /// Tworzy obiekt węzła na podstawie węzła odczytanego ze wskaźnika
        /// </summary>
        /// <param name="node">Przesyłany węzeł</param>
        private itemNode PrasedNode(MemoryNode node)
        {
            // Builds an unsaved itemNode from one meter node. State and AUTOMAILER start at 0, and
            // ShortName and Name get five random characters each unless a linked parameter
            // overwrites them. Because Parse matches stored nodes by name and short name, these
            // placeholders make a node without such parameters come out as a new node.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            //inicjalizujemy podstawowe parametry
            parameters.Add(itemNode.TREEFILED.TRE_State.ToString(), 0);
            parameters.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), StringOperations.RandomString(5));
            parameters.Add(itemNode.TREEFILED.TRE_Name.ToString(), StringOperations.RandomString(5));
            parameters.Add(itemNode.TREEFILED.TRE_AUTOMAILER.ToString(), 0);
            itemNode nodeObject = null;

            // Maps meter node kinds to element types. Building becomes Object; Card and Equipment
            // become Device; CardContent becomes Mesuring_Point; Folder and HolderGroup become
            // Group; and the remaining listed kinds become Unknown. Kinds without a case, such as
            // Root, get no ElementType entry at all.
            switch (node.NodeType)
            {
                case MemoryStructure.NodeType.Building:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Object);
                    break;
                case MemoryStructure.NodeType.Card:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Device);
                    break;
                case MemoryStructure.NodeType.CardContent:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Mesuring_Point);
                    break;
                case MemoryStructure.NodeType.DeviceProtocol:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Unknown);
                    break;
                case MemoryStructure.NodeType.Equipment:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Device);
                    break;
                case MemoryStructure.NodeType.Folder:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Group);
                    break;
                case MemoryStructure.NodeType.HolderGroup:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Group);
                    break;
                case MemoryStructure.NodeType.Holider:
                    // The meter enum spells this member Holider; a holder is kept as a Machine node here.
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Machine);
                    break;
                case MemoryStructure.NodeType.MeasurementHardware:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Unknown);
                    break;
                case MemoryStructure.NodeType.MinimalConfiguration:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Unknown);
                    break;
                case MemoryStructure.NodeType.ModificationEntry:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Unknown);
                    break;
                case MemoryStructure.NodeType.Parameter:
                    parameters.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Unknown);
                    break;
            }
            // Never returns null, so the null check in Parse always passes for a constructed node.
            nodeObject = new itemNode(parameters);

            // PurchaseCost and CostCenter bypass the link table and go straight into Cost and
            // Department, which UpdateNode compares separately for devices. All other keys are
            // applied only when they have a mapping and a non-empty value.
            foreach (MemoryStructure.NodeParameter key in node.NodeParameters.Keys)
            {
                switch (key)
                {
                    case MemoryStructure.NodeParameter.PurchaseCost:
                        nodeObject.Cost = node.NodeParameters[key].ToString();
                        break;
                    case MemoryStructure.NodeParameter.CostCenter:
                        nodeObject.Department = node.NodeParameters[key].ToString();
                        break;
                    default:
                        String linkedValue = GetLinkedValue(key.ToString());
                        if (!String.IsNullOrEmpty(linkedValue) &&
                            !String.IsNullOrEmpty(node.NodeParameters[key])
                            )
                        {
                            nodeObject.updateValue(linkedValue, node.NodeParameters[key], true);
                        }

                        break;
                }
            }

            return nodeObject;
        }

        /// <summary>
        /// Funkcja parsująca drzewo
        /// </summary>
        /// <param name="source"></param>
        /// <param name="node"></param>
        /// <param name="parent"></param>
        private void Parse(IDataSource source, MemoryNode node, itemNode parent, string tmp = null)
        {
            // Depth-first walk of a meter tree under an already stored parent itemNode. Reference
            // children are skipped. TestSequence children become tests of the parent, and every
            // other child becomes an itemNode that is matched, updated or inserted, then walked in
            // turn. An exception ends only the current level: the empty catch returns to the
            // caller, which goes on with its next sibling.
            try
            {
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    // The condition depends only on node and parent, not on the child index, so it
                    // fires on the first iteration or never. It applies when node is a holder
                    // whose itemNode was stored as a Machine directly under a Device; a holder
                    // with no children never enters the loop and so never reaches this branch.
                    if ((parent.type == Model.Obiekty.itemNode.NodeType.Machine) &&
                        (parent.ParentNode != null) &&
                        (parent.ParentNode.type == Model.Obiekty.itemNode.NodeType.Device) &&
                        (node.NodeType == MemoryStructure.NodeType.Holider))
                    {
                        // The first TestSequence child creates one Test, and every later
                        // TestSequence child adds its sub-tests to that same Test through
                        // ParseTests. Non-sequence children of the holder are not walked.
                        Test testDevTmp = null;
                        for (int j = 0; j < node.ChildNodes.Count; j++)
                        {
                            if (node.ChildNodes[j].NodeType == MemoryStructure.NodeType.TestSequence)
                            {
                                if (testDevTmp == null)
                                {
                                    // With no TestSpecification, ParseTestSequence uses the
                                    // machine's Name as the norm and attaches the test to the
                                    // Device above it instead of the machine.
                                    ParseTestSequence(source, node.ChildNodes[j], parent, out testDevTmp);
                                }
                                else
                                {
                                    ParseTests(source, node.ChildNodes[j], testDevTmp);
                                }
                            }
                        }
                        // Removes the Machine node that the caller just matched or inserted, so
                        // the holder's contents survive only as tests. The return ends this level
                        // after the first iteration.
                        source.deleteItemNode(parent);

                        return;
                    }

                    if ((node.ChildNodes[i].NodeType != MemoryStructure.NodeType.Reference) &&
                        (node.ChildNodes[i].NodeType != MemoryStructure.NodeType.TestSequence))
                    {
                        //parsuj aktualny element
                        itemNode current = PrasedNode(node.ChildNodes[i]);
                        if (current != null)
                        {
                            // Devices always get TRE_Value14 set to 12; UpdateNode excludes this
                            // field from comparison, so stored devices keep whatever value they
                            // already have.
                            if (current.type == itemNode.NodeType.Device)
                                current.updateValue(itemNode.TREEFILED.TRE_Value14, 12);
                            current.ParentNode = parent;
                            // The parent ID is set before searching and inserting. The parent at
                            // every level is either the source's customer or a node that was just
                            // matched or added before recursion.
                            current.updateValue(itemNode.TREEFILED.TRE_ParentID, parent.getID);
                            Dictionary<SearchSettings.searchOption, object> parameters = new Dictionary<SearchSettings.searchOption, object>();
                            parameters.Add(SearchSettings.searchOption.byName, current.getTextValue(itemNode.TREEFILED.TRE_Name));
                            parameters.Add(SearchSettings.searchOption.byType, (int)current.type);
                            //sprawdź czy element jest w bazie
                            List<itemNode> recived = source.search(new SearchSettings(parameters));

                            // A match needs the same Name and type from the search plus an equal
                            // ShortName. For example, one result with ShortName "A" against a
                            // parsed "A" is updated and reused as the parent for recursion; one
                            // result with ShortName "B" falls through to the final else and a new
                            // node is inserted.
                            if ((recived != null) && (recived.Count == 1) && (recived[0].ShortName == current.ShortName))
                            {
                                UpdateNode(current, recived[0], source, parent);
                                current = recived[0];
                            }
                            else if ((recived != null) && (recived.Count > 1))
                            {
                                bool updated = false;
                                for (int i1 = 0; i1 < recived.Count; i1++)
                                {
                                    if ((recived[i1] != null) && (recived[i1].ShortName == current.ShortName))
                                    {
                                        UpdateNode(current, recived[i1], source, parent);
                                        current = recived[i1];
                                        updated = true;
                                        break;
                                    }
                                }

                                if (!updated)
                                {
                                    // Only nodes being inserted get their protection class from
                                    // their children; matched nodes are changed solely through
                                    // UpdateNode.
                                    DetectProtectionClass(current, node.ChildNodes[i].ChildNodes);
                                    source.addNewItemNode(current);
                                }
                            }
                            else
                            {
                                DetectProtectionClass(current, node.ChildNodes[i].ChildNodes);
                                source.addNewItemNode(current);
                            }

                            // Reset before descending, so the count restarts for the child's own
                            // test sequences.
                            currentTestIterator = 0;
                            Parse(source, node.ChildNodes[i], current, null);
                        }
                    }
                    else if (node.ChildNodes[i].NodeType == MemoryStructure.NodeType.TestSequence)
                    {
                        // Sequences found among ordinary children attach to the current parent;
                        // the non-out overload discards the created Test.
                        ParseTestSequence(source, node.ChildNodes[i], parent);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Zaktualizuj obecny węzeł
        /// </summary>
        /// <param name="ParsedNode">Obiekt odczytany od wskaźnika</param>
        /// <param name="DatabaseNode">Obiekt pochodzący z bazy danych</param>
        /// <param name="source">Zrodło danych dla obiektu</param>
        /// <param name="CurrentParent">Obecny parent</param>
        private void UpdateNode(itemNode ParsedNode, itemNode DatabaseNode, IDataSource source, itemNode CurrentParent)
        {
            // Copies changed fields from a freshly parsed node onto its stored counterpart and
            // writes it back once. Keys present on both sides are compared, except the ID,
            // ParentID, Name, ShortName, State and Value14. For example, if only Department
            // differs on a Device, the node is updated once and keyForUpdate stays empty.
            bool update = false;
            List<string> keyForUpdate = new List<string>();

            //iteracja przez klucze i ich porównanie
            foreach (string key in DatabaseNode.keys)
            {
                if (!String.IsNullOrEmpty(key)
                    && ParsedNode.HasKey(key)
                    && !key.Equals(itemNode.TREEFILED.TREk_1_ID.ToString())
                    && !key.Equals(itemNode.TREEFILED.TRE_ParentID.ToString())
                    && !key.Equals(itemNode.TREEFILED.TRE_Name.ToString())
                    && !key.Equals(itemNode.TREEFILED.TRE_ShortName.ToString())
                    && !key.Equals(itemNode.TREEFILED.TRE_State.ToString())
                    && !key.Equals(itemNode.TREEFILED.TRE_Value14.ToString()))
                    if (DatabaseNode.getValue(key) != ParsedNode.getValue(key))
                    {
                        keyForUpdate.Add(key);
                        update = true;
                    }
            }

            // A stored node found under a different parent is moved under the current one by
            // queueing ParentID, which the key comparison above skips.
            if (DatabaseNode.getParentID != CurrentParent.getID)
            {
                update = true;
                keyForUpdate.Add(itemNode.TREEFILED.TRE_ParentID.ToString());
            }

            // Cost and Department are compared only for devices and copied directly onto the
            // stored node, outside the key list.
            if (ParsedNode.type == itemNode.NodeType.Device)
            {
                if (DatabaseNode.Cost != ParsedNode.Cost)
                {
                    update = true;
                    DatabaseNode.Cost = ParsedNode.Cost;
                }

                if (DatabaseNode.Department != ParsedNode.Department)
                {
                    update = true;
                    DatabaseNode.Department = ParsedNode.Department;
                }
            }

            // updateItemNode runs only when at least one difference was found, so an unchanged
            // node causes no write. Queued keys are copied with the third updateValue argument
            // false, unlike the true used when building parsed nodes.
            if (update)
            {
                for (int i = 0; i < keyForUpdate.Count; i++)
                {
                    Meter.MeterModel meterModel = default(Meter.MeterModel);
                    if ((object)SelectedMeter != null)
                    {
                        meterModel = SelectedMeter.Model;
                    }
                    DatabaseNode.updateValue(keyForUpdate[i], ParsedNode.getValue(keyForUpdate[i]), false);
                }
                source.updateItemNode(DatabaseNode);
                keyForUpdate.Clear();
                keyForUpdate = null;
                
            }
        }

        /// <summary>
        /// Ustawia klasę ochronności, teoretycznie klasa ochronności może być zupełnie gdzie indzeij w strukturze niż w CardContent, stąd wszedł pomysł na to jak go zdiagnozowac
        /// </summary>
        /// <param name="node"></param>
        /// <param name="subNodes"></param>
        private void DetectProtectionClass(itemNode node, List<MemoryNode> subNodes)
        {
            // Only Device nodes are touched, and only their direct children are inspected. The
            // first TestSequence child carrying ProtectionClass sets TRE_Value9 and ends the
            // search; later sequences are ignored.
            if (node.type == itemNode.NodeType.Device)
            {
                for (int i = 0; i < subNodes.Count; i++)
                {
                    MemoryNode innerCardContent = subNodes[i];
                    if (innerCardContent.NodeType == MemoryStructure.NodeType.TestSequence)
                    {
                        if (innerCardContent.NodeParameters.ContainsKey(MemoryStructure.NodeParameter.ProtectionClass))
                        {
                            node.updateValue(itemNode.TREEFILED.TRE_Value9, innerCardContent.NodeParameters[MemoryStructure.NodeParameter.ProtectionClass]);
                            break;
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Zwraca model urządzenia na podstawie wybranego wskaźnika
        /// </summary>
        /// <returns></returns>
        private Model.DostawcyDanych.Settings.TesterModel getTester()
        {
            // No selected meter, or a model without a case here, yields Unknown; ParseTestSequence
            // then tries the node's TestDevice parameter instead.
            if ((object)_selectedMeter == null)
                return Model.DostawcyDanych.Settings.TesterModel.Unknown;

            Model.DostawcyDanych.Settings.TesterModel tester = Model.DostawcyDanych.Settings.TesterModel.Unknown;

            switch (_selectedMeter.Model)
            {
                case Meter.MeterModel.MicJunior:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MicJunior;
                    break;
                case Meter.MeterModel.MicroOhm:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MicroOhm;
                    break;
                case Meter.MeterModel.Mic_Power_10:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MicPower;
                    break;
                case Meter.MeterModel.Mic_Power_10_case_2:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MicPower10Case2;
                    break;
                case Meter.MeterModel.Mst:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MST;
                    break;
                case Meter.MeterModel.MIC10k1:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MIC10k1;
                    break;
                case Meter.MeterModel.Mpi_530:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MPI530;
                    break;
                case Meter.MeterModel.Pqm_700:
                    tester = Model.DostawcyDanych.Settings.TesterModel.PQM700;
                    break;
                case Meter.MeterModel.Mzc_304:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MZC304;
                    break;
                case Meter.MeterModel.Mic_5050:
                    tester = Model.DostawcyDanych.Settings.TesterModel.MIC5050;
                    break;
                default:
                    tester = Model.DostawcyDanych.Settings.TesterModel.Unknown;
                    break;
            }

            return tester;
        }

        /// <summary>
        /// Wysyła node z testem do source
        /// </summary>
        /// <param name="source">Źródło danych</param>
        /// <param name="node">Węzeł testu</param>
        /// <param name="parent">Rodzic testu</param>
        private void ParseTestSequence(IDataSource source, MemoryNode node, itemNode parent, out Test insertedTest)
        {

            // Builds a Test for one TestSequence node and stores it with its sub-tests unless an
            // equivalent test is already stored. The out parameter always receives the built Test,
            // whether or not it was added.
            Test testObject = new Test();

            // Assigned again below only when Device has a serial number, so without one this
            // initial value stands.
            testObject.Tester = Device;

            //rodzic testu
            testObject.treID = parent.getID;

            //tmp string do importowania pozostałych wartości
            string tmpString = string.Empty;

            //normatyw testu
            node.NodeParameters.TryGetValue(MemoryStructure.NodeParameter.TestSpecification, out tmpString);
            if (!String.IsNullOrEmpty(tmpString))
            {
                // The specification text is looked up in the MdbImporter section of the
                // controller's strings, with the raw text passed as the fallback.
                testObject.Norm = _controler.readString("MdbImporter", tmpString, tmpString);
            }
            else if ((parent.type == itemNode.NodeType.Machine) &&
                      (parent.ParentNode != null) &&
                      (parent.ParentNode.type == itemNode.NodeType.Device))
            {
                // Only without a specification: a test under a Machine whose parent is a Device
                // takes the machine's Name as its norm and is attached to the Device.
                testObject.Norm = parent.Name;
                testObject.treID = parent.ParentNode.getID;
            }
            else
            {
                testObject.Norm = String.Empty;
            }


            //ocena testu
            node.NodeParameters.TryGetValue(MemoryStructure.NodeParameter.Evaluation, out tmpString);
            if (!String.IsNullOrEmpty(tmpString))
            {
                // Upper-casing is required because Enum.Parse is case-sensitive here. An unknown
                // evaluation text throws and aborts this sequence through the caller's catch; a
                // missing one leaves the Test's default evaluation.
                tmpString = tmpString.ToUpper();
                testObject.Evaluate = (Model.DostawcyDanych.Settings.Evaluate)Enum.Parse(typeof(Model.DostawcyDanych.Settings.Evaluate), tmpString);
            }

            //użytkownik mierzący
            tmpString = string.Empty;
            node.NodeParameters.TryGetValue(MemoryStructure.NodeParameter.Measurer, out tmpString);
            if (!String.IsNullOrEmpty(tmpString))
            {
                testObject.USER = tmpString;
            }
            else
            {
                testObject.USER = string.Empty;
            }

            // Fallback order for the user: the node's Measurer, then the current inspector's Name,
            // then the logged-in user's Name or, when that Name is empty, the LOGIN.
            if (String.IsNullOrEmpty(testObject.USER) && (object)_controler.CurrentInspector != null)
            {
                testObject.USER = _controler.CurrentInspector.Name;
            }
            else if (String.IsNullOrEmpty(testObject.USER) && (object)_controler.USER != null)
            {
                testObject.USER = String.IsNullOrEmpty(_controler.USER.Name) ? _controler.USER.LOGIN : _controler.USER.Name;
            }

            //data pomiaru
            tmpString = string.Empty;
            node.NodeParameters.TryGetValue(MemoryStructure.NodeParameter.MeasurementDate, out tmpString);
            if (!String.IsNullOrEmpty(tmpString))
            {
                // A missing date leaves the Test's default Date, which then also drives the
                // duplicate search below.
                testObject.Date = ParseMeterDate(tmpString);
            }


            //klasa ochronności
            tmpString = string.Empty;
            node.NodeParameters.TryGetValue(MemoryStructure.NodeParameter.ProtectionClass, out tmpString);
            if (!String.IsNullOrEmpty(tmpString))
                testObject.ProtectionClass = tmpString;

            //typ urządzenia - wskaźnik
            testObject.TesterModel = getTester();

            //ustawiam w miejsce undefined - mru bo tez zwraca undefiened
            if (testObject.TesterModel == Model.DostawcyDanych.Settings.TesterModel.Unknown &&
                node.NodeParameters.TryGetValue(MemoryStructure.NodeParameter.TestDevice, out tmpString) &&
                Enum.IsDefined(typeof(Model.DostawcyDanych.Settings.TesterModel), tmpString))
            {
                testObject.TesterModel = (Model.DostawcyDanych.Settings.TesterModel)Enum.Parse(typeof(Model.DostawcyDanych.Settings.TesterModel), tmpString);
            }

            // A selected TestingDevice with a serial number takes priority over both the
            // meter-derived and the node-derived tester model.
            if ((object)Device != null && !String.IsNullOrEmpty(Device.SerialNumber))
            {
                testObject.Tester = Device;
                testObject.TesterModel = Device.Model;
            }

            // The source returns candidates for the test's date and evaluation, and the loop
            // re-checks them here. A candidate counts as the same test when treID, TesterModel and
            // Norm are equal and its date lies from the new date up to 10 ms later. For example, a
            // stored test 5 ms later with equal fields blocks the insert, while one 20 ms later
            // does not.
            var av = source.SearchForTests(testObject.Date, testObject.Date, new List<Model.DostawcyDanych.Settings.Evaluate>() { testObject.Evaluate });

            if (av != null && av.Count >= 1)
            {
                bool rq = true;
                
                for (int i = 0; i < av.Count; i++)
                {
                    if (av[i].treID == testObject.treID &&
                        testObject.TesterModel == av[i].TesterModel &&
                        testObject.Norm == av[i].Norm)
                    {
                        DateTime caldt = testObject.Date.AddMilliseconds(10);
                        if (testObject.Date <= av[i].Date &&
                            av[i].Date <= caldt)
                        {
                            rq = false;
                            break;
                        }
                    }
                }

                if (rq)
                {
                    // The Test is added before ParseTests runs, because each sub-test takes the
                    // Test's ID as its TESTID.
                    source.addTest(testObject);
                    ParseTests(source, node, testObject);
                }
            }
            else
            {
                source.addTest(testObject);
                ParseTests(source, node, testObject);
            }

            currentTestIterator++;
            // Called once per sequence, whether the test was added or skipped as a duplicate.
            UpdateNode(source, parent, testObject.getAsociatedTest(source));
            insertedTest = testObject;
        }

        private bool AllowForUpdate(itemNode.NodeType type)
        {
            // Returns true only for Mesuring_Point and Unknown element types.
            if (type == itemNode.NodeType.Mesuring_Point || type == itemNode.NodeType.Unknown)
                return true;

            return false;
        }

        private void UpdateNode(IDataSource source, itemNode paremt, List<TestPrototype> testList)
        {
        }

        /// <summary>
        /// Parsuje test do TestMap w source
        /// </summary>
        /// <param name="source">Źródło danych</param>
        /// <param name="node">Węzeł testu</param>
        /// <param name="parent">Rodzic testu</param>
        private void ParseTestSequence(IDataSource source, MemoryNode node, itemNode parent)
        {
            // Convenience overload for callers that do not need the created Test.
            Test temp;

            ParseTestSequence(source, node, parent, out temp);
        }

        private TestPrototype SubTestFromMemory(TestMemoryNode node)
        {
            // Resolves the sub-test class by name in the assembly that defines TestPrototype. It
            // tries "Value" plus the TestType name first, then the class named by the link entry
            // TestType_ plus the TestType. GetType with false returns null instead of throwing,
            // and a missing link entry formats to a bare namespace that resolves to nothing.
            Type subTest = Assembly.GetAssembly(typeof(TestPrototype)).GetType(String.Format("ETCXmlParser.TestsStructure.Value{0}", node.TestType.ToString()), false);

            if (subTest == null)
            {
                subTest = Assembly.GetAssembly(typeof(TestPrototype)).GetType(String.Format("ETCXmlParser.TestsStructure.{0}", GetLinkedValue(String.Format("TestType_{0}", node.TestType.ToString()))), false);
            }

            if (subTest != null)
            {
                // The class needs a public parameterless constructor for Activator.CreateInstance.
                // A null result makes ParseTests skip the node.
                TestPrototype testProt = (TestPrototype)Activator.CreateInstance(subTest);
                return testProt;
            }

            return null;
        }

        /// <summary>
        /// Parsowanie node wykonujących testy
        /// </summary>
        /// <param name="source"></param>
        /// <param name="node"></param>
        /// <param name="parent"></param>
        private void ParseTests(IDataSource source, MemoryNode node, Test parent)
        {
            // Turns each TestMemoryNode child into a TestPrototype attached to the parent Test and
            // stores it with source.addValue. Other child types are ignored, and each child has
            // its own try, so one failing sub-test is logged and the rest continue.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                try
                {
                    if (node.ChildNodes[i] is TestMemoryNode)
                    {
                        TestPrototype subtest = null;
                        TestMemoryNode testNode = (TestMemoryNode)node.ChildNodes[i];

                        subtest = SubTestFromMemory(testNode);

                        if (subtest != null && testNode.NodeParameters.ContainsKey(MemoryStructure.NodeParameter.DisplayText))
                        {
                            subtest.DisplayText = testNode.NodeParameters[MemoryStructure.NodeParameter.DisplayText];
                        }

                        if (subtest != null)
                        {
                           // Every sub-test inherits the parent's date and ID and gets the
                           // parent's USER text as its Tester.
                           subtest.TestDate = parent.Date;
                           subtest.TESTID = parent.ID;
                           subtest.Tester = parent.USER;

                           //jeżeli testem nie jest inspekcja wzrokowa to odczytuj wyniki
                           if (subtest.TestType != Model.DostawcyDanych.Settings.TestType.VisualInspection)
                           {
                               // Result keys are mapped through subTest_ entries in the link file;
                               // keys without a mapping and empty results are dropped.
                               foreach (MemoryStructure.ResultIdentificator key in testNode.MeasurementResults.Keys)
                               {
                                   string linkedValue = GetLinkedValue(String.Format("subTest_{0}", key.ToString()));
                                   if(!String.IsNullOrEmpty(linkedValue) && !String.IsNullOrEmpty(testNode.MeasurementResults[key]))
                                    subtest.Results.Add(linkedValue, testNode.MeasurementResults[key]);
                               }
                           }
                           else //w przeciwnym przypadku parsuj wyniki specjalnie 
                           {
                               //2 ostatnie wartości to wyniki inspekcji wzrokowej
                               if(testNode.MeasurementResults.Count == 2)
                               {
                                   // The inspection comment is stored in the field named Checked.
                                   subtest.Results.Add(ValueVisualInspection.TableField.Checked.ToString(), testNode.MeasurementResults[MemoryStructure.ResultIdentificator.VisualInspectionComment]);
                                   //wyniki zawierają ints do odczytania ze słownika dlatego
                                   string[] enums = testNode.MeasurementResults[MemoryStructure.ResultIdentificator.VisualInspectionResults].Split(new char[] { '\u0001' });

                                   StringBuilder communicate = new StringBuilder();
                                   for (int i1 = 0; i1 < enums.Length; i1++)
                                   {
                                       communicate.Append(String.Format("{0}{1}", _controler.readString("MdbImporter", enums[i1], enums[i1]), '\u0001'));
                                   }

                                   subtest.Results.Add(ValueVisualInspection.TableField.Results.ToString(), communicate.ToString());
                               }
                           }
                            // The two evaluation enums are converted by member name, which must
                            // exist in Settings.Evaluate with the same spelling; otherwise the
                            // throw is logged by the catch below and the sub-test is not stored.
                            subtest.Evaluation = (Model.DostawcyDanych.Settings.Evaluate)Enum.Parse(typeof(Model.DostawcyDanych.Settings.Evaluate), testNode.Evaluation.ToString());
                            source.addValue(subtest);
                        }

                    }
                }
                catch (Exception ex)
                {
                    Model.ProgramData.LogError(String.Format("GFManager parser error on ParseTests\n{0}\nError\n{1}\n{2}", node.ChildNodes[i].NodeType.ToString(), ex.Message, ex.Source));
                }
            }
        }

        /// <summary>
        /// Parsuje datę w parametrze
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private DateTime ParseMeterDate(string value)
        {
            // Tries several date formats in turn. The value is lower-cased and every "t" becomes a
            // space, so an ISO-style value with a T separator turns into a space-separated one.
            DateTime rt = DateTime.Now;
            string test = value.ToLower();
            test = test.Replace("t", " ");

            //jeżeli parsowanie będzie się wywalać to dziel po spacji - tak pod rejestrator PQ
            string[] splitted = test.Split(new char[] { ' ' });
            // The dotted-date branch runs only when the text has a space-separated part and the
            // original value fails a general TryParse. It reads day.month.year from the first part
            // and hours:minutes from the second, and ignores seconds. Any exception in it falls
            // through to the formats below.
            if (splitted.Length > 1 && !DateTime.TryParse(value, out rt))
            {
                try
                {
                    string[] timesplit = splitted[0].Split(new char[] { '.' });

                    // A year field longer than two characters is used as is; a shorter one has
                    // 2000 added.
                    if (timesplit[2].Length > 2)
                    {
                        rt = new DateTime(int.Parse(timesplit[2]), int.Parse(timesplit[1]), int.Parse(timesplit[0]));
                    }
                    else
                    {
                        rt = new DateTime(int.Parse(timesplit[2]) + 2000, int.Parse(timesplit[1]), int.Parse(timesplit[0]));
                    }

                    rt = rt.AddHours(int.Parse(splitted[1].Split(new char[] { ':' })[0]));
                    rt = rt.AddMinutes(int.Parse(splitted[1].Split(new char[] { ':' })[1]));

                    return rt;
                }
                catch (Exception) { }
            }

            // TryParseExact with a null provider uses the current culture. Each failed TryParse
            // call resets rt to DateTime.MinValue.
            if (DateTime.TryParseExact(test, "dd-MM-yyyy HH:mm:ss", null, DateTimeStyles.AssumeLocal, out rt))
            {
                return rt;
            }
            else if (DateTime.TryParseExact(test, "yyyy-MM-dd HH:mm:ss.fff", null, DateTimeStyles.AssumeLocal, out rt))
            {
                return rt;
            }
            else if (DateTime.TryParse(test, out rt))
            {
                return rt;
            }
            else if (DateTime.TryParseExact(test, CultureInfo.GetCultureInfo("de-DE").DateTimeFormat.GetAllDateTimePatterns(), CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.AssumeLocal, out rt))
            {
                return rt;
            }
            else
            {
                return rt;
            }

        }

        /// <summary>
        /// Wybór miernika
        /// </summary>
        /// <param name="meter"></param>
        public void SelectMeter(Meter meter, Model.Obiekty.TestingDevice Device)
        {
            // A null meter leaves both the selection and Device unchanged. Otherwise the search is
            // stopped, so the fetcher is not scanning while the chosen meter is used.
            if ((object)meter != null)
            {
                this.Device = Device;
                _selectedMeter = meter;
                _fetcher.AbortSearch();
            }
        }

        /// <summary>
        /// Rozpocyna odczyt z miernika
        /// </summary>
        public void BeginReadFromMeter()
        {
            // Uses the current selection; with nothing selected the call does nothing.
            BeginReadFromMeter(_selectedMeter);
        }

        /// <summary>
        /// Rozpocznij odczyt z miernika
        /// </summary>
        /// <param name="meter"></param>
        public void BeginReadFromMeter(Meter meter)
        {
            // The terminal handlers unsubscribe these four handlers from _selectedMeter, not from
            // this parameter, so the meter passed here should be the selected one. The result
            // arrives later through StructureReadingFinished or OperationError.
            if (meter != null)
            {
                meter.OperationError += new EventHandler<OperationErrorEventArgs>(_selectedMeter_OperationError);
                meter.OperationProgress += new EventHandler<OperationProgressEventArgs>(_selectedMeter_OperationProgress);
                meter.SendingStructureFinished += new EventHandler(_selectedMeter_SendingStructureFinished);
                meter.StructureReadingFinished += new EventHandler<StructureReadEventArgs>(_selectedMeter_StructureReadingFinished);

                Meter.ProvideLanguageData plg = new Meter.ProvideLanguageData(GetTextFromLang);

                meter.ProvideLanguageDataHandler = plg;
                meter.ReadStructure();
            }
        }

        /// <summary>
        /// A result equal to the key means no translation was found; this is logged with the
        /// current language and the key itself is returned.
        /// </summary>
        private string GetTextFromLang(string key)
        {
            string info = _controler.readString("TRANSLATIONS", key, key);
            if (key == info)
            {
                Model.ProgramData.LogError(String.Format("Translation Need for: {0}\n Lang version: {1}", key, _controler.getLang));
            }
            return info;
        }

        /// <summary>
        /// Wstrzymaj odbieranie informacji o nowo wpiętych wskaźnikach
        /// </summary>
        public void AbortSearch()
        {
            _fetcher.AbortSearch();
        }

        /// <summary>
        /// Stops any running search and waits 100 ms before starting a new one on the same fetcher.
        /// </summary>
        public void SearchMeters()
        {
            _fetcher.AbortSearch();

            Thread.Sleep(100);
            _fetcher.SearchMeters();
        }

        /// <summary>
        /// Czytanie wskaźnika zakończone
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _selectedMeter_StructureReadingFinished(object sender, StructureReadEventArgs e)
        {
            // Removing with a newly created delegate works because delegate equality compares
            // target and method. All four handlers are removed, so the next read or send must
            // subscribe again.
            _selectedMeter.OperationError -= new EventHandler<OperationErrorEventArgs>(_selectedMeter_OperationError);
            _selectedMeter.OperationProgress -= new EventHandler<OperationProgressEventArgs>(_selectedMeter_OperationProgress);
            _selectedMeter.SendingStructureFinished -= new EventHandler(_selectedMeter_SendingStructureFinished);
            _selectedMeter.StructureReadingFinished -= new EventHandler<StructureReadEventArgs>(_selectedMeter_StructureReadingFinished);

            // Stores the received tree for a later BeginParse call before the view is told that
            // reading finished.
            RecivedList = e.Structure.MemoryNodes;

            lock (_semaphore)
            {
                if (_view != null)
                {
                    _view.MeterReadingDone(e.Structure.MemoryNodes.Count);
                    _view.UpdateProgressBar(100);
                }
            }

            // Communication is closed after the view update. This handler and the sending one
            // clear the language callback set in BeginReadFromMeter.
            _selectedMeter.CloseCommunication();
            _selectedMeter.ProvideLanguageDataHandler = null;
        }

        /// <summary>
        /// Raised with true when a send completes and with false when AllowSendStructure refuses a
        /// send.
        /// </summary>
        public event EventHandler<BoolEventArgs> SendingFinished;
        /// <summary>
        /// Wysyłanie danych zakończone
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _selectedMeter_SendingStructureFinished(object sender, EventArgs e)
        {
            lock (_semaphore)
            {
                if (_view != null)
                {
                    _view.UpdateProgressBar(100);
                    // -1 tells the view that a send finished, unlike a read, which reports the
                    // number of received nodes.
                    _view.MeterReadingDone(-1);
                }
            }

            _selectedMeter.OperationError -= new EventHandler<OperationErrorEventArgs>(_selectedMeter_OperationError);
            _selectedMeter.OperationProgress -= new EventHandler<OperationProgressEventArgs>(_selectedMeter_OperationProgress);
            _selectedMeter.SendingStructureFinished -= new EventHandler(_selectedMeter_SendingStructureFinished);
            _selectedMeter.StructureReadingFinished -= new EventHandler<StructureReadEventArgs>(_selectedMeter_StructureReadingFinished);

            _selectedMeter.CloseCommunication();
            _selectedMeter.ProvideLanguageDataHandler = null;

            if (SendingFinished != null)
            {
                SendingFinished(this, new BoolEventArgs() { Value = true });
            }
        }

        /// <summary>
        /// Postęp w czynności którą wykonuje wskaźnik
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _selectedMeter_OperationProgress(object sender, OperationProgressEventArgs e)
        {
            lock (_semaphore)
            {
                if (_view != null)
                    _view.UpdateProgressBar(e.ProgressValue);
            }
        }

        /// <summary>
        /// Wystąpił błąd z jaką czynnością wskaźnika
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _selectedMeter_OperationError(object sender, OperationErrorEventArgs e)
        {
            // Unlike the two completion handlers, this one does not call CloseCommunication.
            _selectedMeter.OperationError -= new EventHandler<OperationErrorEventArgs>(_selectedMeter_OperationError);
            _selectedMeter.OperationProgress -= new EventHandler<OperationProgressEventArgs>(_selectedMeter_OperationProgress);
            _selectedMeter.SendingStructureFinished -= new EventHandler(_selectedMeter_SendingStructureFinished);
            _selectedMeter.StructureReadingFinished -= new EventHandler<StructureReadEventArgs>(_selectedMeter_StructureReadingFinished);

            lock (_semaphore)
            {
                if (_view != null)
                    _view.ComunicationError();

                _selectedMeter.ProvideLanguageDataHandler = null;
            }

        }

        /// <summary>
        /// Zakończenie wykrywania wskaźników
        /// </summary>
        public void FinalizeMeterSearch()
        {
            // With a view attached, the one-second wait happens inside the lock, so meter events
            // and view calls on other threads block for that time. Without a view, only
            // StructureSendingAvability is raised.
            lock (_semaphore)
            {
                if (_view != null)
                {
                    Thread.Sleep(1000);
                    UpdateMeterList();
                    _view.SearchDone();
                }
                else
                {
                    CheckForStructureSendingStatus();
                }
            }
        }
        /// <summary>
        /// Any meter that supports structure sending makes the result true. Exceptions, such as a
        /// missing fetcher, are swallowed, and then no event is raised.
        /// </summary>
        private void CheckForStructureSendingStatus()
        {
            try
            {
                bool avability = false;

                foreach (var item in _fetcher.AvailableMeters)
                {
                    if (item.IsStructureSendingSupported)
                    {
                        avability = true;
                    }
                }

                if (StructureSendingAvability != null && avability)
                {
                    StructureSendingAvability(this, new BoolEventArgs() { Value = true });
                }
                else if (StructureSendingAvability != null)
                {
                    StructureSendingAvability(this, new BoolEventArgs() { Value = false });
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Clears the view and lists every available meter while holding the lock. The availability
        /// check runs after the lock is released, unless a caller already holds it.
        /// </summary>
        public void UpdateMeterList()
        {
            lock (_semaphore)
            {
                if (_view != null && _fetcher != null)
                {
                    _view.ClearList();

                    foreach (var item in _fetcher.AvailableMeters)
                    {
                        _view.UpdateMeterList(item);
                    }
                }
            }

            CheckForStructureSendingStatus();
        }

        /// <summary>
        /// Sprawdzenie czy wskaźnik obsługuje wysyłanie struktur.
        /// </summary>
        /// <returns></returns>
        private Meter CheckForMeterWithStructureReceivingAvability()
        {
            // Returns the first meter that supports structure sending, or null when none does or
            // the lookup throws; errors are logged with their stack trace.
            try
            {
                foreach (var item in _fetcher.AvailableMeters)
                {
                    if (item.IsStructureSendingSupported)
                        return item;
                }
            }
            catch (Exception ex)
            {
                Model.ProgramData.LogError(String.Format("CheckForMeterWithStructureReceivingAvability error\n{0}\n{1}", ex.Message, ex.StackTrace));
            }

            return null;
        }

        /// <summary>
        /// Wysyła obecnie wyeksportowany węzeł wraz z wszystkimi znaczeniami do wskaźnika.
        /// </summary>
        public void SendStructure()
        {
            // With no selected meter or no attached view, the selection is replaced by the first
            // capable meter, so a selected meter is replaced whenever no view is attached.
            if (_selectedMeter == null || _view == null)
            {
                _selectedMeter = CheckForMeterWithStructureReceivingAvability();
            }

            // Sends only the controller's current customer, through the list overload.
            SendStructure(new List<itemNode>() { _controler.CurrentCustomer });
        }

        /// <summary>
        /// Wysyła obiekt przekazany w parametrze wraz z wszystkimi obiektami zawierającymi znaczenia do wskaźnika              
        /// </summary>
        /// <param name="Root"></param>
        public void SendStructure(itemNode Root)
        {
            // Builds one root from the current customer and places the parsed Root subtree under
            // it, using the current customer's provider for both. If that provider is null or
            // Parse returns null, nothing is sent and no SendingFinished is raised.
            if (_selectedMeter == null || _view == null)
            {
                _selectedMeter = CheckForMeterWithStructureReceivingAvability();
            }

            if (AllowSendStructure != null && AllowSendStructure())
            {
                MemoryStructure structureToSend = new MemoryStructure();

                if (_controler.CurrentCustomer.nodeProvider != null)
                {

                    ItemNodeParser parser = new ItemNodeParser(_controler.CurrentCustomer.nodeProvider);
                    MemoryNode node = parser.GetNodeFromItemNode(_controler.CurrentCustomer);

                    MemoryNode structure = parser.Parse(Root);
                    if (structure != null)
                    {
                        node.ChildNodes.Add(structure);
                        structureToSend.MemoryNodes.Add(node);
                        parser.Dispose();
                    }
                }



                // Only progress, error and send-completion handlers are attached;
                // StructureReadingFinished is not needed for a send. Without a meter or with an
                // empty structure the method ends silently.
                if (_selectedMeter != null && structureToSend.MemoryNodes != null && structureToSend.MemoryNodes.Count > 0)
                {
                    _selectedMeter.OperationProgress += new EventHandler<OperationProgressEventArgs>(_selectedMeter_OperationProgress);
                    _selectedMeter.OperationError += new EventHandler<OperationErrorEventArgs>(_selectedMeter_OperationError);
                    _selectedMeter.SendingStructureFinished += new EventHandler(_selectedMeter_SendingStructureFinished);
                    _selectedMeter.SendStructure(structureToSend);
                }
            }
            else
            {
                if (SendingFinished != null)
                {
                    SendingFinished(this, new BoolEventArgs() { Value = false });
                }
            }
        }

        /// <summary>
        /// Wysyła listę obiektów przekazanych w parametrze wraz z wszystkimi obiektami zawierającymi znaczenia na wskaźnik
        /// </summary>
        /// <param name="CustomerList">Obiektu na najwyższym poziomie które mają zostać wysłane</param>
        public void SendStructure(List<itemNode> CustomerList)
        {

            // Unlike the parameterless and itemNode overloads, this one does not pick a fallback
            // meter, so _selectedMeter must already be set. Customers without a provider are
            // skipped.
            if (AllowSendStructure != null && AllowSendStructure())
            {
                MemoryStructure structureToSend = new MemoryStructure();

                foreach (var model in CustomerList)
                {
                    if (model.nodeProvider != null)
                    {
                        // The connection state is saved so that only a connection opened here is
                        // closed again after parsing, which leaves the caller's open connection as
                        // it was.
                        ConnectionState state = model.nodeProvider.ConnState;
                        if (state != System.Data.ConnectionState.Open)
                            model.nodeProvider.Open();
                        ItemNodeParser parser = new ItemNodeParser(model.nodeProvider);


                        MemoryNode root = parser.Parse(model);

                        structureToSend.MemoryNodes.Add(root);
                        if (model.nodeProvider.ConnState != state)
                            model.nodeProvider.Close();
                        parser.Dispose();
                    }
                    else
                    {
                        continue;
                    }

                }

                if (_selectedMeter != null && structureToSend.MemoryNodes != null && structureToSend.MemoryNodes.Count > 0)
                {
                    _selectedMeter.OperationProgress += new EventHandler<OperationProgressEventArgs>(_selectedMeter_OperationProgress);
                    _selectedMeter.OperationError += new EventHandler<OperationErrorEventArgs>(_selectedMeter_OperationError);
                    _selectedMeter.SendingStructureFinished += new EventHandler(_selectedMeter_SendingStructureFinished);
                    _selectedMeter.SendStructure(structureToSend);
                }
            }
            else
            {
                if (SendingFinished != null)
                {
                    SendingFinished(this, new BoolEventArgs() { Value = false });
                }
            }
        }

        /// <summary>
        /// Sprawdza czy podany miernik obsługuje wysyłanie struktur
        /// </summary>
        /// <param name="meter"></param>
        /// <returns></returns>
        public bool IsSendingAllowed(Meter meter)
        {
            // Reads the meter's own flag; a null meter throws.
            return meter.IsStructureSendingSupported;
        }

        /// <summary>
        /// Wyczyść widok zawartości kontrolki
        /// </summary>
        public void ClearView()
        {
            // Stops searching and detaches the view, after which event handlers skip every view
            // update.
            lock (_semaphore)
            {
                _fetcher.AbortSearch();
                _view = null;
            }
        }

        /// <summary>
        /// Releases the fetcher and unsubscribes the meter handlers. A second call finds both
        /// fields null and only runs GC.Collect.
        /// </summary>
        public void Dispose()
        {
            if (_fetcher != null)
            {
                _fetcher.AbortSearch();
                _fetcher.Dispose();
                _fetcher = null;
                _view = null;
            }

            if (_selectedMeter != null)
            {
                _selectedMeter.OperationError -= new EventHandler<OperationErrorEventArgs>(_selectedMeter_OperationError);
                _selectedMeter.OperationProgress -= new EventHandler<OperationProgressEventArgs>(_selectedMeter_OperationProgress);
                _selectedMeter.SendingStructureFinished -= new EventHandler(_selectedMeter_SendingStructureFinished);
                _selectedMeter.StructureReadingFinished -= new EventHandler<StructureReadEventArgs>(_selectedMeter_StructureReadingFinished);
                _selectedMeter = null;
            }

            GC.Collect();
        }

        #endregion

    }
}
