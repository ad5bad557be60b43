/*
 * Exposes a node tree kept in a database through a service interface: customers, buildings, rooms,
 * cabinets, circuits, devices and other records each hang off a Tree row that carries the name,
 * parent and template. The service behavior makes a single instance answer every call, so the one
 * BRITELINContext built in the constructor is shared by all requests. Reads look Tree rows up by
 * id, parent or owner. Writes find the tracked Tree row first and then act on the detail record
 * picked by its Type. Each write path ends with its own SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenroVel.Model;
using ZenroVel.Model.Helpers;

namespace ZenroVel
{
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single, AddressFilterMode = System.ServiceModel.AddressFilterMode.Any)]
    public partial class BRITELINService : IGMSTService
    {
        /// <summary>
        /// Instance vom database kontext
        /// </summary>
        private BRITELINContext _context;

        /// <summary>
        /// Konstruktor vom Service. Context wird hier erstellt und die Objekte geladen
        /// </summary>
        /// <param name="ConnectionString"></param>
        public BRITELINService(string ConnectionString)
        {
            // The context lives as long as the service instance, and with single instance mode
            // that means for the whole life of the host.
            _context = new BRITELINContext(ConnectionString);
            // Materializes every Tree row once so the context already tracks them before the first
            // call; the result list itself is dropped.
            _context.TREE.ToList();                     // Last all Tree Objects
        }

        /// <summary>
        /// Pairs each row of the Customer table with the first Tree row whose Customer has the same
        /// Id. Customers with no matching tree row are left out, so the array can be shorter than
        /// the Customer table.
        /// </summary>
        public Tree[] GetCustomerList()
        {
            List<Tree> mCustomers = new List<Tree>();                                                                                       // Kunden-Liste
            foreach (Customer Customer in _context.Customer.ToList())                                                    // Suche alle Kunden zusammen und erstelle Liste
            {
                Tree eKunde = _context.TREE.Where(t => t.Customer.Id == Customer.Id).FirstOrDefault();                       // Suche das Pendant in den Trees
                if (eKunde != null)
                {
                    // The navigation property is set to the customer object just read from the
                    // table, so callers get the tree node together with its customer details.
                    eKunde.Customer = Customer;                                                              // Wenn der Kunde existiert, dann Setze den Kundenbezug    
                    mCustomers.Add(eKunde);                                                                  // Füge den Kunde der Liste hinzu
                }
            }
            return mCustomers.ToArray();                                                                                                    // Gebe die Liste mit Kunden zurüch
        }

        /// <summary>
        /// Liefert einen Tree Knoten anhand seiner Id
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public Tree GetNodeById(long Id)
        {
            // Returns null when no node has this id; the null check below passes either outcome
            // through unchanged.
            var resultNode = _context.TREE.Where(t => t.Id == Id).FirstOrDefault();
                                    
            if(resultNode != null)
                return resultNode;
            return null;
        }

        /// <summary>
        /// Speichert einen Tree Knoten
        /// </summary>
        /// <param name="Node"></param>
        public void UpdateTreeItem(Tree Node)
        {
            // The incoming Node is only a carrier of values; all changes are written to the
            // tracked row found here. If no row has Node.Id, nothing is changed and nothing is
            // saved.
            Tree dbNode = _context.TREE.Where(n => (n.Id == Node.Id)).FirstOrDefault();

            if (dbNode != null)
            {
                // The stored Type of the database row picks the detail record, not the Type of the
                // incoming node. A type with no case here only gets the tree fields below updated.
                switch ((BRITELINEnums.NodeType)dbNode.Type)                                                    // Ermittle den Typ des Knotens (Gebäude, EVU, usw...)
                {
                    case BRITELINEnums.NodeType.Cabinet:                                                         // SchaltSchrank?
                        // The navigation may not be loaded yet, so the detail row is fetched by
                        // its foreign key. Every case below follows this same load, copy id,
                        // SetValues pattern.
                        if(dbNode.SwitchBoard == null)
                            dbNode.SwitchBoard = _context.SwitchBoard.Where(r => r.Id == dbNode.SwitchBoardId).FirstOrDefault();
                        var ControlCabinetTreeFromDB = dbNode.SwitchBoard;
                        // The key is copied into the incoming object first because SetValues
                        // copies every scalar property, including Id, and changing the key of a
                        // tracked entity is not allowed.
                        Node.SwitchBoard.Id = ControlCabinetTreeFromDB.Id;
                        _context.Entry(ControlCabinetTreeFromDB).CurrentValues.SetValues(Node.SwitchBoard);               // Setze Schaltschrank... DANGER!!!!
                        break;
                    case BRITELINEnums.NodeType.Customer:                                                          // Kunde
                        if(dbNode.Customer == null)
                            dbNode.Customer = _context.Customer.Where(r => r.Id == dbNode.CustomerId).FirstOrDefault();
                        var eKundeFromDB = dbNode.Customer;
                        // Same pattern for the customer detail; the incoming Node must carry a
                        // Customer object, since its Id is written here.
                        Node.Customer.Id = eKundeFromDB.Id;
                        _context.Entry(eKundeFromDB).CurrentValues.SetValues(Node.Customer);                           // Setze Kunde... DANGER!!!
                        break;
                    case BRITELINEnums.NodeType.Device:                                                                    // Gerät
                        if (dbNode.Device == null)
                            dbNode.Device = _context.Device.Where(d => d.Id == dbNode.DeviceId).FirstOrDefault();
                        var EquipmentTreeFromDB = dbNode.Device;
                        Node.Device.Id = EquipmentTreeFromDB.Id;
                        _context.Entry(EquipmentTreeFromDB).CurrentValues.SetValues(Node.Device);
                        break;
                    case BRITELINEnums.NodeType.EL_Circuit:                                                              // SchaltStromkreis
                        if (dbNode.Circuit == null)
                            dbNode.Circuit = _context.Circuit.Where(r => r.Id == dbNode.CircuitId).FirstOrDefault();
                        var eSchaltKreisFromDB = dbNode.Circuit;
                        Node.Circuit.Id = eSchaltKreisFromDB.Id;
                        _context.Entry(eSchaltKreisFromDB).CurrentValues.SetValues(Node.Circuit);             // Setze Schaltstromkreis... DANGER!!!
                        break;
                    case BRITELINEnums.NodeType.Ground:                                                                    // Erdung
                        if (dbNode.Ground == null)
                            dbNode.Ground = _context.Ground.Where(r => r.Id == dbNode.GroundId).FirstOrDefault();
                        var eErdungFromDB = dbNode.Ground;
                        Node.Ground.Id = eErdungFromDB.Id;
                        _context.Entry(eErdungFromDB).CurrentValues.SetValues(Node.Ground);
                        break;
                    // Machine nodes follow the same pattern against the Machine set.
                    case BRITELINEnums.NodeType.Machine:
                        if (dbNode.Machine == null)
                            dbNode.Machine = _context.Machine.Where(r => r.Id == dbNode.MachineId).FirstOrDefault();
                        var eMaschinenFromDB = dbNode.Machine;
                        Node.Machine.Id = eMaschinenFromDB.Id;
                        _context.Entry(eMaschinenFromDB).CurrentValues.SetValues(Node.Machine);              // Setze Maschine... DANGER!!!
                        break;
                    case BRITELINEnums.NodeType.Mesuring_Point:
                        if (dbNode.MeasuringPoint == null)
                            dbNode.MeasuringPoint = _context.MeasuringPoint.Where(r => r.Id == dbNode.MeasuringPointId).FirstOrDefault();
                        var eMesspunktFromDB = dbNode.MeasuringPoint;
                        Node.MeasuringPoint.Id = eMesspunktFromDB.Id;
                        _context.Entry(eMesspunktFromDB).CurrentValues.SetValues(Node.MeasuringPoint);
                        break;
                    // For Object nodes the detail lives in the Object set but is reached through
                    // the Building navigation.
                    case BRITELINEnums.NodeType.Object:
                        if (dbNode.Building == null)
                            dbNode.Building = _context.Object.Where(r => r.Id == dbNode.ObjectId).FirstOrDefault();
                        var eGebaeudeFromDB = dbNode.Building;
                        Node.Building.Id = eGebaeudeFromDB.Id;
                        _context.Entry(eGebaeudeFromDB).CurrentValues.SetValues(Node.Building);                 // Setze Gebäude... DANGER!!!
                        break;
                    case BRITELINEnums.NodeType.Plane:
                        if (dbNode.Plane == null)
                            dbNode.Plane = _context.Plane.Where(r => r.Id == dbNode.PlaneId).FirstOrDefault();
                        var ePlanFromDB = dbNode.Plane;
                        Node.Plane.Id = ePlanFromDB.Id;
                        _context.Entry(ePlanFromDB).CurrentValues.SetValues(Node.Plane);            // Setze Ebene... DANGER!!!
                        break;
                    case BRITELINEnums.NodeType.Property:
                        if (dbNode.Property == null)
                            dbNode.Property = _context.Property.Where(r => r.Id == dbNode.PropertyId).FirstOrDefault();
                        var eGrundstueckFromDB = dbNode.Property;
                        Node.Property.Id = eGrundstueckFromDB.Id;
                        _context.Entry(eGrundstueckFromDB).CurrentValues.SetValues(Node.Property);
                        break;
                    // RCD rows are found through the RcdId foreign key on the tree row.
                    case BRITELINEnums.NodeType.RCD:                                                               // FI-Schutzschalter
                        if (dbNode.RCD == null)
                            dbNode.RCD = _context.RCD.Where(r => r.Id == dbNode.RcdId).FirstOrDefault();
                        var eLsFiFromDB = dbNode.RCD;
                        Node.RCD.Id = eLsFiFromDB.Id;
                        _context.Entry(eLsFiFromDB).CurrentValues.SetValues(Node.RCD);               // Setze LschutzFi... DANGER!!!
                        break;
                    case BRITELINEnums.NodeType.Room:
                        if (dbNode.Room == null)
                            dbNode.Room = _context.Room.Where(r => r.Id == dbNode.RoomId).FirstOrDefault();
                        var eRaumFromDB = dbNode.Room;
                        Node.Room.Id = eRaumFromDB.Id;
                        _context.Entry(eRaumFromDB).CurrentValues.SetValues(Node.Room);                     // Setze Raum... DANGER!!!
                        break;
                }

                dbNode.Name = Node.Name;                                                                    // Setze Name (Die Namen die den Tree betreffen...)
                dbNode.ShortName = Node.ShortName;                                                          // Setze Kurzname
                // Any ParentId of zero or less is stored as null, which makes the node a root. For
                // example ParentId 0 gives null, and ParentId 7 stays 7.
                dbNode.ParentId = (Node.ParentId != null && Node.ParentId > 0)  ? Node.ParentId : null;     // Wenn ein Parent id im Objekt gesetzt ist, setzte dieses
                dbNode.TemplateId = Node.TemplateId;                                                        // Setze Template Id

                // A single save commits the detail values and the tree fields together.
                _context.SaveChanges();
            }
        }

        /// <summary>
        /// Fügt dem Baum ein neuen Baum Eintrag hinzu
        /// </summary>
        /// <param name="NewNode"></param>
        /// <returns></returns>
        public Int64 AddTreeItem(Tree NewNode, long CustomerID)
        {
            // Any exception, from the lookups or from SaveChanges, is turned into the return value
            // -1, so callers cannot tell which step failed.
            try
            {
                Tree _added = new Tree();
                // A negative CustomerID adds the node as a root: the parent is cleared and no
                // owner is set.
                if (CustomerID < 0)                                  // Es wird kein Kunde verwendet Kunde => Da sind Kunden dabei?
                {
                    NewNode.Parent = null;
                    NewNode.ParentId = null;
                    _added = _context.TREE.Add(NewNode);
                }
                else
                {
                    // CustomerID is compared with Tree ids, so it has to be the id of the
                    // customer's tree node, not of the Customer row. If no node matches, Owner
                    // becomes null.
                    NewNode.Owner = _context.TREE.Where(t => t.Id == CustomerID).FirstOrDefault();              // Setze Besitzer auf den eben gesuchten Kunden
                    // GetAllNodes later filters on this same value to list every node that belongs
                    // to this customer.
                    NewNode.TreeCustomerId = CustomerID;                 // Setze andere Kundenid auf die DB ID des Kunden
                    NewNode.ParentId = NewNode.ParentId;                 // Setze die ParentId des Objekt auf den zugewiesenen Parent
                    _added = _context.TREE.Add(NewNode);
                }
                _context.SaveChanges();
                // The generated Id is only filled in after SaveChanges, so it has to be read after
                // the save.
                return _added.Id;                                   // TreeID zurückgeben

            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Deletes depth first: children, then files, tests, the detail record and finally the node
        /// itself. Every exception is swallowed, so callers get no signal of failure.
        /// </summary>
        public void DeleteTreeItem(Tree DeleteNode)
        {
            try
            {
                Tree treeBoj = _context.TREE.Where(t => t.Id == DeleteNode.Id).FirstOrDefault();
                if (treeBoj != null)
                {
                    // Each child is deleted by a recursive call that does its own SaveChanges. A
                    // failure further on can therefore leave earlier subtrees already deleted
                    // while this node remains.
                    List<Tree> Children = _context.TREE.Where(t => t.ParentId == treeBoj.Id).ToList();  // Kinder laden
                    if (Children != null)
                    {
                        foreach (Tree child in Children)                                                    // Alle Kinder Rekursive in der DB löschen
                        {
                            DeleteTreeItem(child);
                        }
                    }
                    List<TreeFile> Files = _context.TreeFiles.Where(f => f.ParentId == treeBoj.Id).ToList();   // Suche alle Files von diesem Tree
                    foreach (TreeFile file in Files)
                    {
                        // Each file attached to this node is handed to DeleteFileFromNode together
                        // with the node id.
                        DeleteFileFromNode(treeBoj.Id, file.Id);                                            // Lösche die Zuordnung
                    }

                    List<Test> Tests = _context.Test.Where(t => t.TreeId == treeBoj.Id).ToList();           // Suche alle tests mit dieser ID
                    if (Tests != null)
                    {
                        foreach (Test test in Tests)
                        {
                            // Tests are removed one by one through DeleteTest before the node, so
                            // none of them still refers to the node when it is removed.
                            DeleteTest(test.Id);                                                            // Lösche den Test in dem Test und der Valuelist
                        }
                    }

                    // The detail record matching the node's stored Type is loaded by its foreign
                    // key and marked for removal. Only the Customer case checks whether the record
                    // was found.
                    switch ((BRITELINEnums.NodeType)treeBoj.Type)                                                    // Ermittle den Typ des Knotens (Schrank, Kunde, Geraet, usw...)
                    {
                        case BRITELINEnums.NodeType.Cabinet:                                                         // SchaltSchrank?
                            treeBoj.SwitchBoard = _context.SwitchBoard.Where(s => s.Id == treeBoj.SwitchBoardId).FirstOrDefault();
                            _context.SwitchBoard.Remove(treeBoj.SwitchBoard);
                            break;
                        case BRITELINEnums.NodeType.Customer:                                                          // Kunde
                            treeBoj.Customer = _context.Customer.Where(c => c.Id == treeBoj.CustomerId).FirstOrDefault();
                            if (treeBoj.Customer != null)
                            {
                                _context.Customer.Remove(treeBoj.Customer);
                            }
                            break;
                        case BRITELINEnums.NodeType.Device:                                                                    // Geraet
                            treeBoj.Device = _context.Device.Where(d => d.Id == treeBoj.DeviceId).FirstOrDefault();
                            _context.Device.Remove(treeBoj.Device);
                            break;
                        case BRITELINEnums.NodeType.EL_Circuit:                                                              // SchaltStromkreis
                            treeBoj.Circuit = _context.Circuit.Where(c => c.Id == treeBoj.CircuitId).FirstOrDefault();
                            _context.Circuit.Remove(treeBoj.Circuit);
                            break;
                        case BRITELINEnums.NodeType.Ground:                                                                    // Erdung
                            treeBoj.Ground = _context.Ground.Where(g => g.Id == treeBoj.GroundId).FirstOrDefault();
                            _context.Ground.Remove(treeBoj.Ground);
                            break;
                        case BRITELINEnums.NodeType.Machine:
                            treeBoj.Machine = _context.Machine.Where(m => m.Id == treeBoj.MachineId).FirstOrDefault();
                            _context.Machine.Remove(treeBoj.Machine);
                            break;
                        case BRITELINEnums.NodeType.Mesuring_Point:
                            treeBoj.MeasuringPoint = _context.MeasuringPoint.Where(m => m.Id == treeBoj.MeasuringPointId).FirstOrDefault();
                            _context.MeasuringPoint.Remove(treeBoj.MeasuringPoint);
                            break;
                        case BRITELINEnums.NodeType.Object:
                            // Object nodes keep their detail in the Object set, reached through
                            // the Building navigation.
                            treeBoj.Building = _context.Object.Where(o => o.Id == treeBoj.ObjectId).FirstOrDefault();
                            _context.Object.Remove(treeBoj.Building);
                            break;
                        case BRITELINEnums.NodeType.Plane:
                            treeBoj.Plane = _context.Plane.Where(p => p.Id == treeBoj.PlaneId).FirstOrDefault();
                            _context.Plane.Remove(treeBoj.Plane);
                            break;
                        case BRITELINEnums.NodeType.Property:
                            treeBoj.Property = _context.Property.Where(p => p.Id == treeBoj.PropertyId).FirstOrDefault();
                            _context.Property.Remove(treeBoj.Property);
                            break;
                        case BRITELINEnums.NodeType.RCD:                                                               // FI-Schutzschalter
                            treeBoj.RCD = _context.RCD.Where(p => p.Id == treeBoj.RcdId).FirstOrDefault();
                            _context.RCD.Remove(treeBoj.RCD);
                            break;
                        case BRITELINEnums.NodeType.Room:
                            treeBoj.Room = _context.Room.Where(p => p.Id == treeBoj.RoomId).FirstOrDefault();
                            _context.Room.Remove(treeBoj.Room);
                            break;
                    }
                    // The tree row is removed last, and one save commits it together with the
                    // detail removal.
                    _context.TREE.Remove(treeBoj);
                    _context.SaveChanges();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Matches TreeCustomerId, which AddTreeItem sets to the id of the customer's tree node, so
        /// the list covers every node added under that customer.
        /// </summary>
        public List<Tree> GetAllNodes(long CustomerId)
        {
            return _context.TREE.Where(t => t.TreeCustomerId == CustomerId).ToList();
        }

        /// <summary>
        /// Returns direct children only, found through the Parent navigation; grandchildren are not
        /// included.
        /// </summary>
        public List<Tree> GetAllChildNodes(long RootId)
        {
            return _context.TREE.Where(t => t.Parent.Id == RootId).ToList();
        }

        /// <summary>
        /// Type is compared as a raw int, with the same numbering that the other methods cast to
        /// NodeType.
        /// </summary>
        public List<Tree> GetAllChildNodesByType(long RootId, int Type)
        {
            return _context.TREE.Where(t => t.Parent.Id == RootId && t.Type == Type).ToList();
        }

        /// <summary>
        /// Works as an upsert on the pair of Key and CustomerID. Saving ("Color", "Red") twice for
        /// customer 3 updates the one existing row instead of adding a second one.
        /// </summary>
        public void SaveCustomerSettings(long CustomerId, string Key, string Value)
        {
            Settings Setting = _context.Settings.Where(s => (s.Key == Key) && (s.CustomerID == CustomerId)).FirstOrDefault();

            if (Setting != null)
            {
                Setting.Value = Value;
                _context.SaveChanges();
            }
            else
            {
                // A new row is created only when the lookup above finds none, so each key exists
                // at most once per customer through this method.
                Settings NewSetting = new Settings();
                NewSetting.CustomerID = CustomerId;
                NewSetting.Key = Key;
                NewSetting.Value = Value;
                _context.Settings.Add(NewSetting);
                _context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns null when this customer has no setting stored under the key.
        /// </summary>
        public ZenroVel.Model.Settings LoadCustomerSettings(long CustomerId, string Key)
        {
            return _context.Settings.Where(s => (s.CustomerID == CustomerId) && (s.Key == Key)).FirstOrDefault();
        }

        /// <summary>
        /// Builds a slash separated path by walking up the Parent chain from the node to the root.
        /// </summary>
        public string GetNodePath(long NodeId)
        {
            StringBuilder NodePath = new StringBuilder();

            Tree Node = _context.TREE.Where(t => t.Id == NodeId).FirstOrDefault();
            Tree Parent = Node.Parent;

            // Ancestors are appended nearest first. For C under B under A the loop adds "B/" and
            // then "A/", and the node name is added last, giving "B/A/C".
            while (Parent != null)
            {
                NodePath.Append(Parent.Name + "/");
                Parent = Parent.Parent;
            }
            
            // The node's own name is added after the loop, so a root node returns just its name.
            NodePath.Append(Node.Name);

            return NodePath.ToString();
        }
    }
}
