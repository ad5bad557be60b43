/*
 * Converts records in both directions between two object models: the local types under
 * Model.Obiekty (plus the DFPlus medical test) and the host types under Model.ZenroVel. The
 * methods are static and share no state. Most come in pairs whose field mappings must stay in
 * step, such as the numbered TRE_Value slots for tree nodes, the "Firmware: ... Hardware: ..."
 * tester string, and the "TXT" key and "#$%" marker for electrical results. Many host fields are
 * set together with a matching ...Specified flag set to true. Failure handling differs by method:
 * some return null on null input, some throw, and the tree, attachment-to-host and prototype
 * converters catch exceptions and return null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model.Obiekty;
using System.IO;


namespace Model.DostawcyDanych.EXTERNAL
{
    /// <summary>
    /// Holder of static converters, grouped by region; each region pairs a host-to-local and a
    /// local-to-host direction for one kind of record, and the class keeps no fields between calls.
    /// </summary>
    class BRITELINDbtoBRITELINStructureParser
    {
        #region MedicalTests
        /// <summary>
        /// Builds one host result per entry of ResultsValues, in the dictionary's enumeration
        /// order, each tagged with the test's ID. Key is the key's ToString text, and
        /// HostMedicalToBRITELINMedicalTest parses that text back with Enum.Parse, so it must stay
        /// the enum member name for a round trip. An empty dictionary yields an empty list; a null
        /// test throws.
        /// </summary>
        public static List<Model.ZenroVel.MedicalResults> BRITELINMedicalTestToHostMedicalResults(Model.Obiekty.TestsStructure.DFPlus.MedicalTest BRITELINTest)
        {
            List<Model.ZenroVel.MedicalResults> results = new List<Model.ZenroVel.MedicalResults>();

            foreach (var key in BRITELINTest.ResultsValues.Keys)
            {
                // Description comes from the test's per-field lookup, so each result carries its
                // own label rather than one shared by the whole test.
                Model.ZenroVel.MedicalResults result = new Model.ZenroVel.MedicalResults()
                {
                    Key = key.ToString(),
                    Value = BRITELINTest.ResultsValues[key],
                    Description = BRITELINTest.GetDescriptionForField(key),
                    MedicalTestID = BRITELINTest.ID,
                    MedicalTestIDSpecified = true
                };

                results.Add(result);
            }
            return results;
        }
        /// <summary>
        /// Copies only header data: the evaluation as its integer enum value, the record ID, the
        /// test-table ID and the type name. Results travel separately through
        /// BRITELINMedicalTestToHostMedicalResults. Type is a string and is set without a Specified
        /// flag.
        /// </summary>
        public static Model.ZenroVel.MedicalTest BRITELINMedicalTestToHOstMedicalTest(Model.Obiekty.TestsStructure.DFPlus.MedicalTest BRITELINTest)
        {
            Model.ZenroVel.MedicalTest test = new ZenroVel.MedicalTest();
            // The cast keeps the numeric enum value, which the reverse method hands back through
            // TrySetEvaluate.
            test.Evaluate = (int)BRITELINTest.Evaluation;
            test.EvaluateSpecified = true;
            test.Id = BRITELINTest.ID;
            test.IdSpecified = true;
            test.TestID = BRITELINTest.TestTableID;
            test.TestIDSpecified = true;
            test.Type = BRITELINTest.Type.ToString();
            return test;
        }
        /// <summary>
        /// Array overload that wraps the results in a List and delegates to the List overload. If
        /// either argument is null, it returns null before any conversion.
        /// </summary>
        public static Model.Obiekty.TestsStructure.DFPlus.MedicalTest HostMedicalToBRITELINMedicalTest(Model.ZenroVel.MedicalTest HostTest, Model.ZenroVel.MedicalResults[] Values)
        {
            if (HostTest != null && Values != null)
            {
                return HostMedicalToBRITELINMedicalTest(HostTest, new List<Model.ZenroVel.MedicalResults>(Values));
            }
            return null;
        }
        /// <summary>
        /// Rebuilds a local medical test from the host header and its result rows. Type and
        /// evaluation go through the Try setters. Each row's Key must parse as a
        /// ResultIdentificator name or number. Rows that fail, or whose AddResult or
        /// SetDescriptionField throws, are dropped one at a time without stopping the rest. A test
        /// whose keys are all unknown therefore comes back with no results rather than as null.
        /// </summary>
        public static Model.Obiekty.TestsStructure.DFPlus.MedicalTest HostMedicalToBRITELINMedicalTest(Model.ZenroVel.MedicalTest HostTest, List<Model.ZenroVel.MedicalResults> Results)
        {
            if (HostTest != null && Results != null)
            {
                Model.Obiekty.TestsStructure.DFPlus.MedicalTest Test = new Model.Obiekty.TestsStructure.DFPlus.MedicalTest();
                Test.TrySetType(HostTest.Type);
                // A host test without an evaluation is passed to TrySetEvaluate as the value 0.
                Test.TrySetEvaluate(HostTest.Evaluate.HasValue ? HostTest.Evaluate.Value : 0);
                foreach (var item in Results)
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here and also accepts numeric strings. A
                        // null or unknown key throws and lands in the catch below.
                        var key = (DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator)
                                  Enum.Parse(typeof(DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator), item.Key);
                        // The result is added before its description is set, and both calls use
                        // the same parsed key.
                        Test.AddResult(key, item.Value, "");
                        Test.SetDescriptionField(key, item.Description);
                    }
                    catch (Exception) { }//jeżeli nie umiemy zparsować - nie robimy nic
                }

                return Test;
            }
            return null;
        }
        #endregion

        #region Other Test

        /// <summary>
        /// Converts a host other test and its result rows into a local test with one OtherSubTest
        /// per row, in array order. If either argument is null, it returns null. HostTest.Evaluate
        /// must have a value, because .Value on an empty nullable throws InvalidOperationException,
        /// which is not caught here.
        /// </summary>
        public static Model.Obiekty.OtherTest HostOtherTestToBRITELINOtherTest(Model.ZenroVel.OtherTest HostTest, Model.ZenroVel.OtherTestResult[] HostResults)
        {
            if (HostResults != null && HostTest != null)
            {
                Model.Obiekty.OtherTest BritelinOtherTest = new Model.Obiekty.OtherTest();
                BritelinOtherTest.TestList = new List<Model.Obiekty.OtherSubTest>();

                BritelinOtherTest.ID = HostTest.Id;
                BritelinOtherTest.Name = HostTest.Name;
                BritelinOtherTest.Eval = (Settings.Evaluate)HostTest.Evaluate.Value;
                BritelinOtherTest.TestList = new List<OtherSubTest>();
                BritelinOtherTest.Date = HostTest.Date;

                //odczytane wyniki
                foreach (var v in HostResults)
                {
                    // Each row's fields go into the sub-test's field store keyed by TreeField. The
                    // host Key becomes the sub-test name and the host row Id becomes its own ID
                    // field.
                    Model.Obiekty.OtherSubTest subtest = new Model.Obiekty.OtherSubTest();
                    //ustawiam wartości pól
                    subtest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Description, v.Description);
                    subtest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Limit, v.Limit);
                    subtest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Name, v.Key);
                    // Ties the sub-test to its parent through the ID already copied from the host
                    // test, so ID must be assigned before this loop runs.
                    subtest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_OTESTID, BritelinOtherTest.ID);
                    subtest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Value, v.Value);
                    subtest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MySTk_1_ID, v.Id);
                    subtest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Evaluate, v.Evaluate);

                    // Owner links the sub-test back to its parent, so code holding a single
                    // sub-test can reach the test.
                    subtest.Owner = BritelinOtherTest;
                    //dodaje wynik do listy testu
                    BritelinOtherTest.TestList.Add(subtest);
                }
                return BritelinOtherTest;
            }
            return null;
        }
        /// <summary>
        /// Copies the header only; sub-test rows come from BritelinOtherTestToOtherTestResult. A
        /// null test throws. DateSpecified is set unconditionally, so the date is marked as set
        /// even when it holds the default value.
        /// </summary>
        public static Model.ZenroVel.OtherTest BritelinOtherTestToHostOtherTest(Model.Obiekty.OtherTest test)
        {
            Model.ZenroVel.OtherTest newOther = new Model.ZenroVel.OtherTest();
            newOther.Evaluate = (int)test.Eval;
            newOther.EvaluateSpecified = true;
            newOther.Id = test.ID;
            newOther.IdSpecified = true;
            newOther.Name = test.Name;
            newOther.Date = test.Date;
            newOther.DateSpecified = true;
            return newOther;
        }
        /// <summary>
        /// Returns one host result per sub-test, in list order, each tagged with the parent test
        /// ID. It returns null, not an empty list, when the test is null, its TestList is null or
        /// the list is empty, so callers must check for null.
        /// </summary>
        public static List<Model.ZenroVel.OtherTestResult> BritelinOtherTestToOtherTestResult(Model.Obiekty.OtherTest BritelinTest)
        {
            if (BritelinTest != null && BritelinTest.TestList != null && BritelinTest.TestList.Count > 0)
            {
                List<Model.ZenroVel.OtherTestResult> results = new List<Model.ZenroVel.OtherTestResult>();
                foreach (Model.Obiekty.OtherSubTest fromSubTest in BritelinTest.TestList)
                {
                    // Text fields are read back from the same TreeField slots that
                    // HostOtherTestToBRITELINOtherTest writes. Evaluate comes from TryGetEvaluate
                    // and is stored as its integer value.
                    results.Add(new Model.ZenroVel.OtherTestResult()
                    {
                        Key = fromSubTest.GetTextValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Name),
                        Value = fromSubTest.GetTextValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Value),
                        OtherTestID = BritelinTest.ID,
                        OtherTestIDSpecified = true,
                        Description = fromSubTest.GetTextValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Description),
                        Evaluate = (int)fromSubTest.TryGetEvaluate(),
                        EvaluateSpecified = true,
                        Id = fromSubTest.ID,
                        IdSpecified = true,
                        Limit = fromSubTest.GetTextValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Limit)
                    });
                }
                return results;
            }
            return null;
        }

        #endregion

        #region Templates
        /// <summary>
        /// Maps a local OtherTest used as a template onto a host template whose type is always
        /// "OtherTest". One TemplateValues entry is made per sub-test, at the same index, each
        /// tagged with the template ID. When TestList is null, Values is left unset rather than
        /// being an empty array. A null template throws.
        /// </summary>
        public static Model.ZenroVel.Template BRITELINTemplateToHostTemaplte(Model.Obiekty.OtherTest BritelinTemplate)
        {
            Model.ZenroVel.Template ret = new ZenroVel.Template();
            ret.Id = BritelinTemplate.ID;
            ret.IdSpecified = true;
            ret.Name = BritelinTemplate.Name;
            ret.Type = "OtherTest";

            if (BritelinTemplate.TestList != null)
            {
                // The array length equals the sub-test count, so index i in Values matches index i
                // in TestList.
                ret.Values = new ZenroVel.TemplateValues[BritelinTemplate.TestList.Count];
                for (int i = 0; i < ret.Values.Length; i++)
                {
                    ret.Values[i] = new ZenroVel.TemplateValues()
                    {
                        Id = BritelinTemplate.TestList[i].ID,
                        Description = BritelinTemplate.TestList[i].GetTextValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Description),
                        IdSpecified = true,
                        Key = BritelinTemplate.TestList[i].GetTextValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Name),
                        Limit = BritelinTemplate.TestList[i].GetTextValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Limit),
                        TemplateId = ret.Id,
                        TemplateIdSpecified = true,
                    };
                }
            }
            return ret;
        }
        /// <summary>
        /// Rebuilds a local template from a host template; a null template returns null. Null
        /// entries in Values are skipped, so TestList can be shorter than Values and later indexes
        /// shift. A null Values array gives an empty TestList.
        /// </summary>
        public static Model.Obiekty.OtherTest HostTemplateToBRITELINTemplate(Model.ZenroVel.Template HostTemplate)
        {
            if (HostTemplate == null)
            {
                return null;
            }
            else
            {
                Model.Obiekty.OtherTest BritelinTemplate = new Model.Obiekty.OtherTest();
                BritelinTemplate.TestList = new List<Model.Obiekty.OtherSubTest>();
                BritelinTemplate.ID = HostTemplate.Id;
                BritelinTemplate.Name = HostTemplate.Name;
                
                BritelinTemplate.TestList = new List<Model.Obiekty.OtherSubTest>();

                if (HostTemplate.Values != null)
                {
                    foreach (var host_value in HostTemplate.Values)
                    {
                        if (host_value != null)
                        {
                            Model.Obiekty.OtherSubTest britelin_value = new Model.Obiekty.OtherSubTest();
                            // Null or empty descriptions are stored as an empty string; the other
                            // fields are passed through as given, nulls included.
                            britelin_value.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Description, String.IsNullOrEmpty(host_value.Description) ? "" : host_value.Description);
                            britelin_value.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Limit, host_value.Limit);
                            britelin_value.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Name, host_value.Key);
                            // Each sub-test points at the template through the ID assigned above,
                            // so ID must be set before this loop.
                            britelin_value.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_OTESTID, BritelinTemplate.ID);
                            britelin_value.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Value, host_value.Value);
                            britelin_value.AddValue(Model.Obiekty.OtherSubTest.TreeField.MySTk_1_ID, host_value.Id);
                            BritelinTemplate.TestList.Add(britelin_value);
                        }
                    }
                }
                return BritelinTemplate;
            }
        }
        #endregion

        #region Tree Manipulation

        /// <summary>
        /// Flattens a local tree node into a host Tree: common fields first, then one type-specific
        /// child object filled from the numbered value slots. Any exception, including a failed
        /// parse of a stored value, is logged and makes the whole result null rather than a partly
        /// filled node.
        /// </summary>
        public static Model.ZenroVel.Tree BRITELINNodeToHostNode(Model.Obiekty.itemNode Node)
        {
            try
            {
                Model.ZenroVel.Tree node = new ZenroVel.Tree();
                node.Name = Node.Name;
                node.ShortName = Node.ShortName;
                node.Id = Node.getID;
                node.IdSpecified = true;
                node.ParentId = (long)Node.getValue(itemNode.TREEFILED.TRE_ParentID);
                node.ParentIdSpecified = true;
                node.State = (long)Node.itemState;
                // A missing add date is replaced with the current time, so a node without one is
                // stamped with the moment of conversion.
                node.AddDate = (DateTime)(Node.getValue(itemNode.TREEFILED.TRE_ADD_Date) == null ? DateTime.Now : Node.getValue(itemNode.TREEFILED.TRE_ADD_Date));
                node.AddDateSpecified = true;
                node.Type = (long)Node.type;
                node.TypeSpecified = true;
                node.StateSpecified = true;
                // The meaning of each TRE_ValueN slot depends on the node type. For example,
                // Value1 is the address for Customer but the nominal voltage for Device.
                // HostNodeToBriteLinNode must use the same slot for each field.
                switch (Node.type)
                {
                    // Cabinet, Property, Plane and Ground get an empty child object and no slot
                    // values.
                    case itemNode.NodeType.Cabinet: node.SwitchBoard = new ZenroVel.SwitchBoard(); break;
                    case itemNode.NodeType.Property: node.Property = new ZenroVel.Property(); break;
                    case itemNode.NodeType.Plane: node.Plane = new ZenroVel.Plane(); break;
                    case itemNode.NodeType.Ground: node.Ground = new ZenroVel.Ground(); break;
                    case itemNode.NodeType.Customer:
                        node.Customer = new ZenroVel.Customer();
                        node.Customer.Address = Node.getTextValue(itemNode.TREEFILED.TRE_Value1);
                        node.Customer.ZipCode = Node.getTextValue(itemNode.TREEFILED.TRE_Value2);
                        node.Customer.City = Node.getTextValue(itemNode.TREEFILED.TRE_Value3);
                        node.Customer.PhoneNo = Node.getTextValue(itemNode.TREEFILED.TRE_Value4);
                        node.Customer.Email = Node.getTextValue(itemNode.TREEFILED.TRE_Value5);
                        break;
                    case itemNode.NodeType.Device:
                        {
                            node.Device = new ZenroVel.Device();
                            // Production year is read as text from slot 16, which
                            // HostNodeToBriteLinNode fills with a parsed DateTime.
                            node.Device.ProductionYear = Node.getTextValue(itemNode.TREEFILED.TRE_Value16);
                            node.Device.NominalVoltage = Node.getTextValue(itemNode.TREEFILED.TRE_Value1);
                            node.Device.Type = Node.getTextValue(itemNode.TREEFILED.TRE_Value2);
                            node.Device.SerialNo = Node.getTextValue(itemNode.TREEFILED.TRE_Value3);
                            node.Device.NominalPower = Node.getTextValue(itemNode.TREEFILED.TRE_Value4);
                            node.Device.NominalCurrent = Node.getTextValue(itemNode.TREEFILED.TRE_Value5);
                            node.Device.Manufacturer = Node.getTextValue(itemNode.TREEFILED.TRE_Value6);
                            node.Device.Description = Node.getTextValue(itemNode.TREEFILED.TRE_Value8);
                            node.Device.SafetyClass = Node.getTextValue(itemNode.TREEFILED.TRE_Value9);
                            node.Device.MainConnection = Node.getTextValue(itemNode.TREEFILED.TRE_Value10);
                            node.Device.Certyficate = Node.getTextValue(itemNode.TREEFILED.TRE_Value11);
                            node.Device.AppliedParts = Node.getTextValue(itemNode.TREEFILED.TRE_Value12);
                            node.Device.TouchableParts = Node.getTextValue(itemNode.TREEFILED.TRE_Value13);
                            // A missing test cycle defaults to 12. A stored value that is not an
                            // integer makes int.Parse throw, and the whole node converts to null.
                            node.Device.TestCycle = Node.getValue(itemNode.TREEFILED.TRE_Value14) != null ? int.Parse(Node.getValue(itemNode.TREEFILED.TRE_Value14).ToString()) : 12;
                            node.Device.TestCycleSpecified = true;
                        }
                        break;
                    case itemNode.NodeType.EL_Circuit:
                        node.Circuit = new ZenroVel.Circuit();
                        node.Circuit.Characteristic = Node.getTextValue(itemNode.TREEFILED.TRE_Value1);
                        node.Circuit.Type = Node.getTextValue(itemNode.TREEFILED.TRE_Value2);
                        // A missing wire count defaults to 1. The null check uses getValue while
                        // the parse uses getTextValue, so a value that is present but not numeric
                        // throws and the node converts to null.
                        node.Circuit.WireCount = Node.getValue(itemNode.TREEFILED.TRE_Value3) != null ?  int.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value3)) : 1;
                        node.Circuit.WireCountSpecified = true;
                        node.Circuit.CrossSection = Node.getTextValue(itemNode.TREEFILED.TRE_Value4);
                        node.Circuit.RatedCurrent = Node.getTextValue(itemNode.TREEFILED.TRE_Value5);
                        break;
                    case itemNode.NodeType.Machine:
                        node.Machine = new ZenroVel.Machine();
                        node.Machine.Type = Node.getTextValue(itemNode.TREEFILED.TRE_Value1);
                        node.Machine.WireType = Node.getTextValue(itemNode.TREEFILED.TRE_Value2);
                        // Same default of 1 and the same parse rule as the circuit wire count.
                        node.Machine.WireCount = Node.getValue(itemNode.TREEFILED.TRE_Value3) != null ? int.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value3)) : 1;
                        node.Machine.WireCountSpecified = true;
                        node.Machine.CrossSection = Node.getTextValue(itemNode.TREEFILED.TRE_Value4);
                        node.Machine.Characteristic = Node.getTextValue(itemNode.TREEFILED.TRE_Value5);
                        node.Machine.NominalCurrent = Node.getTextValue(itemNode.TREEFILED.TRE_Value6);
                        break;
                    case itemNode.NodeType.Mesuring_Point:
                        node.MeasuringPoint = new ZenroVel.MeasuringPoint();
                        node.MeasuringPoint.Type = Node.getTextValue(itemNode.TREEFILED.TRE_Value1);
                        node.MeasuringPoint.WireType = Node.getTextValue(itemNode.TREEFILED.TRE_Value2);
                        // Same default of 1 and the same parse rule as the circuit wire count.
                        node.MeasuringPoint.WireCount = Node.getValue(itemNode.TREEFILED.TRE_Value3) != null ? int.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value3)) : 1;
                        node.MeasuringPoint.WireCountSpecified = true;
                        node.MeasuringPoint.CrossSection = Node.getTextValue(itemNode.TREEFILED.TRE_Value4);
                        break;
                    case itemNode.NodeType.Object:
                        node.Building = new ZenroVel.Building();
                        node.Building.Address = Node.getTextValue(itemNode.TREEFILED.TRE_Value1);
                        node.Building.ZipCode = Node.getTextValue(itemNode.TREEFILED.TRE_Value2);
                        node.Building.City = Node.getTextValue(itemNode.TREEFILED.TRE_Value3);
                        node.Building.PhoneNo = Node.getTextValue(itemNode.TREEFILED.TRE_Value4);
                        node.Building.Email = Node.getTextValue(itemNode.TREEFILED.TRE_Value5);
                        node.Building.Mains = Node.getTextValue(itemNode.TREEFILED.TRE_Value6);
                        node.Building.Voltage = Node.getTextValue(itemNode.TREEFILED.TRE_Value7);
                        node.Building.Frequency = Node.getTextValue(itemNode.TREEFILED.TRE_Value8);
                        node.Building.MeterSerialNo = Node.getTextValue(itemNode.TREEFILED.TRE_Value9);
                        node.Building.MeterReading = Node.getTextValue(itemNode.TREEFILED.TRE_Value10);
                        node.Building.Description = Node.getTextValue(itemNode.TREEFILED.TRE_Value11);
                        break;
                    case itemNode.NodeType.RCD:
                        node.RCD = new ZenroVel.RCD();
                        node.RCD.Type = Node.getTextValue(itemNode.TREEFILED.TRE_Value1);
                        node.RCD.Characteristic = Node.getTextValue(itemNode.TREEFILED.TRE_Value2);
                        node.RCD.I_d_N = Node.getTextValue(itemNode.TREEFILED.TRE_Value3);
                        node.RCD.I_N = Node.getTextValue(itemNode.TREEFILED.TRE_Value4);
                        break;
                    case itemNode.NodeType.Room:
                        node.Room = new ZenroVel.Room();
                        // Each room dimension defaults to 1 when its slot text is null or empty.
                        // double.Parse uses the current culture, so "2,5" parses only under a
                        // culture that uses a comma as the decimal separator. A failed parse makes
                        // the whole node null.
                        node.Room.Lenght = (!String.IsNullOrEmpty( Node.getTextValue(itemNode.TREEFILED.TRE_Value1))) ? double.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value1)) : 1; node.Room.LenghtSpecified = true;
                        node.Room.Width = (!String.IsNullOrEmpty(Node.getTextValue(itemNode.TREEFILED.TRE_Value2))) ? double.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value2)) : 1 ; node.Room.WidthSpecified = true;
                        node.Room.Height = (!String.IsNullOrEmpty(Node.getTextValue(itemNode.TREEFILED.TRE_Value3))) ? double.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value3)) : 1; node.Room.HeightSpecified = true;
                        node.Room.UsableArea = (!String.IsNullOrEmpty(Node.getTextValue(itemNode.TREEFILED.TRE_Value4))) ? double.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value4)) : 1; node.Room.UsableAreaSpecified = true;
                        node.Room.UsableVolume = (!String.IsNullOrEmpty(Node.getTextValue(itemNode.TREEFILED.TRE_Value5))) ? double.Parse(Node.getTextValue(itemNode.TREEFILED.TRE_Value5)) : 1; node.Room.UsableVolumeSpecified = true;
                        node.Room.FloorType = Node.getTextValue(itemNode.TREEFILED.TRE_Value6);
                        node.Room.FloorManufacturer = Node.getTextValue(itemNode.TREEFILED.TRE_Value7);
                        node.Room.FloorClasyfication = Node.getTextValue(itemNode.TREEFILED.TRE_Value8);
                        node.Room.FloorColor = Node.getTextValue(itemNode.TREEFILED.TRE_Value9);
                        break;
                    // Group and any unlisted type get only the common fields and no child object.
                    case itemNode.NodeType.Group:
                    default:
                        break;
                }
                return node;
            }
            catch (Exception e)
            {
                // Logs the failure between separator lines and returns null; callers must treat
                // null as a node that could not be converted.
                Logger.WriteError("BRITELINNodeToHostNode Parser Exception\n");
                Logger.WriteError(e);
                Logger.WriteError("-----------------------------------------------------------------\n");
                return null;
            }
            
        }
        /// <summary>
        /// Builds a local node from a host Tree. The common fields go into a dictionary keyed by
        /// TREEFILED names and become the node's initial values. The type-specific child, if
        /// present, is then written slot by slot with updateValue. A null Type, or any other
        /// exception, is logged and yields null.
        /// </summary>
        public static Model.Obiekty.itemNode HostNodeToBriteLinNode(Model.ZenroVel.Tree HostNode)
        {
            try
            {
                // Type.Value throws when the host type is missing, and the catch turns that into a
                // null result. The long value is narrowed to int before the enum cast.
                itemNode.NodeType Type = (itemNode.NodeType)(int)HostNode.Type.Value;
                // Keys are TREEFILED member names produced with ToString.
                Dictionary<string, object> d = new Dictionary<string, object>();
                d.Add(itemNode.TREEFILED.TRE_Name.ToString(), HostNode.Name);
                d.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), HostNode.ShortName);
                // The parent is taken from the Parent object rather than from ParentId; a host
                // node with no Parent object gets -1.
                d.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), HostNode.Parent != null ? HostNode.Parent.Id : -1);
                d.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)Type);
                // Every converted node gets index 1.
                d.Add(itemNode.TREEFILED.TRE_Index.ToString(), 1);
                // The host Id is stored in TREk_1_ID, and BRITELINNodeToHostNode reads it back through
                // getID.
                d.Add(itemNode.TREEFILED.TREk_1_ID.ToString(), HostNode.Id);
                d.Add(itemNode.TREEFILED.TRE_State.ToString(), HostNode.State);
                itemNode BRITELINNode = new itemNode(d);

                // Each case writes slots only when the matching child object is present, so a
                // missing child leaves the node with its common fields only.
                switch ((itemNode.NodeType)(int)HostNode.Type.Value)
	            {
                    case itemNode.NodeType.Cabinet: break;
                    case itemNode.NodeType.Property: break;
                    case itemNode.NodeType.Plane: break;
                    case itemNode.NodeType.Ground: break;
                    case itemNode.NodeType.Customer:
                        if (HostNode.Customer != null)
                        {
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.Customer.Address, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.Customer.ZipCode, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.Customer.City, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.Customer.PhoneNo, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value5, HostNode.Customer.Email, true);
                        }
                        break;
                    case itemNode.NodeType.Device:
                        if (HostNode.Device != null)
                        {
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.Device.NominalVoltage, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.Device.Type, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.Device.SerialNo, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.Device.NominalPower, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value5, HostNode.Device.NominalCurrent, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value6, HostNode.Device.Manufacturer, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value8, HostNode.Device.Description, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value9, HostNode.Device.SafetyClass, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value10, HostNode.Device.MainConnection, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value11, HostNode.Device.Certyficate, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value12, HostNode.Device.AppliedParts, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value13, HostNode.Device.TouchableParts, true);
                            // TestCycle is written to slot 14, which BRITELINNodeToHostNode parses
                            // back with int.Parse and a default of 12.
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value14, HostNode.Device.TestCycle, true);
                            DateTime dt;
                            // The production year is stored in slot 16 only if DateTime.TryParse
                            // accepts the text under the current culture. Otherwise the slot is
                            // left unset and the rest of the device is still converted.
                            if (DateTime.TryParse(HostNode.Device.ProductionYear, out dt))
                                BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value16, dt, true);   
                        }
                        break;
                    case itemNode.NodeType.EL_Circuit:
                        if (HostNode.Circuit != null)
                        {
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.Circuit.Characteristic, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.Circuit.Type, true);
                            // Wire count goes to slot 3, which the reverse direction parses back
                            // as an int with a default of 1.
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.Circuit.WireCount , true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.Circuit.CrossSection, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value5, HostNode.Circuit.RatedCurrent, true);
                        }
                        break;
                    case itemNode.NodeType.Machine:
                        if (HostNode.Machine != null)
                        {
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.Machine.Type, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.Machine.WireType, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.Machine.WireCount, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.Machine.CrossSection, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value5, HostNode.Machine.Characteristic, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value6, HostNode.Machine.NominalCurrent, true);
                        }
                        break;
                    case itemNode.NodeType.Mesuring_Point:
                        if (HostNode.MeasuringPoint != null)
                        {
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.MeasuringPoint.Type, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.MeasuringPoint.WireType, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.MeasuringPoint.WireCount, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.MeasuringPoint.CrossSection, true);
                        }
                        break;
                    case itemNode.NodeType.Object:
                        if (HostNode.Building != null)
                        {
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.Building.Address, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.Building.ZipCode, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.Building.City, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.Building.PhoneNo, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value5, HostNode.Building.Email, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value6, HostNode.Building.Mains, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value7, HostNode.Building.Voltage, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value8, HostNode.Building.Frequency, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value9, HostNode.Building.MeterSerialNo, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value10, HostNode.Building.MeterReading, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value11, HostNode.Building.Description, true);        
                        }
                        break;
                    case itemNode.NodeType.RCD:
                        if (HostNode.RCD != null)
                        {
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.RCD.Type, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.RCD.Characteristic, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.RCD.I_d_N, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.RCD.I_N, true);
                        }
                        break;
                    case itemNode.NodeType.Room:
                        if (HostNode.Room != null)
                        {
                            // Room sizes are written to slots 1 to 5, matching the double.Parse
                            // reads in BRITELINNodeToHostNode.
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value1, HostNode.Room.Lenght, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value2, HostNode.Room.Width, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value3, HostNode.Room.Height, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value4, HostNode.Room.UsableArea, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value5, HostNode.Room.UsableVolume, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value6, HostNode.Room.FloorType, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value7, HostNode.Room.FloorManufacturer, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value8, HostNode.Room.FloorClasyfication, true);
                            BRITELINNode.updateValue(itemNode.TREEFILED.TRE_Value9, HostNode.Room.FloorColor, true);
                        }
                        break;                    
                    default: break;
                }

                // The add date is written after the switch for every type, so it is set even for
                // types with no child data.
                BRITELINNode.updateValue(itemNode.TREEFILED.TRE_ADD_Date, HostNode.AddDate, true);
                
                return BRITELINNode;
            }
            catch (Exception e)
            {
                // Uses the same logging pattern as BRITELINNodeToHostNode; callers get null for a
                // failed conversion.
                Logger.WriteError("HostNodeToBriteLinNode Parser Exception\n");
                Logger.WriteError(e);                
                Logger.WriteError("-----------------------------------------------------------------\n");
                return null;
            }
        }
        #endregion

        #region Contact Person

        /// <summary>
        /// Field-by-field copy of a host contact person into a local one; a null argument throws.
        /// </summary>
        public static Model.Obiekty.ContactPerson HostPersonToBRITELINPerson(Model.ZenroVel.CoontactPerson HostPerson)
        {
            ContactPerson person = new ContactPerson();
            person.eMail = HostPerson.Email;
            person.ID = HostPerson.Id;
            person.Name = HostPerson.Name;
            person.PhoneNo = HostPerson.PhoneNo;
            person.Surrname = HostPerson.SurrName;
            return person;
        }
        /// <summary>
        /// Reverse copy of the same five fields, with the ID marked as specified on the host
        /// record.
        /// </summary>
        public static Model.ZenroVel.CoontactPerson BRITELINPersonToHostPerson(Model.Obiekty.ContactPerson BRITELINPerson)
        {
            ZenroVel.CoontactPerson person = new ZenroVel.CoontactPerson();
            person.SurrName = BRITELINPerson.Surrname;
            person.PhoneNo = BRITELINPerson.PhoneNo;
            person.Name = BRITELINPerson.Name;
            person.Id = BRITELINPerson.ID;
            person.IdSpecified = true;
            person.Email = BRITELINPerson.eMail;
            return person;
        }
        #endregion

        #region User

        /// <summary>
        /// Builds a local user from the login, passwords and type. Type.Value throws if the type is
        /// missing, and it sits outside any try. Mail settings are applied afterwards in their own
        /// try block.
        /// </summary>
        public static Model.Obiekty.User HostUserToBRITELINUser(Model.ZenroVel.User HostUser)
        {

            Model.Obiekty.User ret = new Model.Obiekty.User(HostUser.Login, HostUser.Password, HostUser.EmailPassword, (Model.Obiekty.User.userType)HostUser.Type.Value);
            try
            {
                // EmailPort.Value or UseSSL.Value throws when either is unset. Any exception from
                // this line is swallowed, so in that case the user comes back with no mail
                // settings.
                ret.setMail(HostUser.Email, HostUser.EmailHost, HostUser.EmailPort.Value, HostUser.UseSSL.Value);
            }
            catch
            {

            }

            return ret;

        }
        /// <summary>
        /// Copies ID, login, password, type and SSL flag onto a new host user, setting the
        /// Specified flag for each value-type field.
        /// </summary>
        public static Model.ZenroVel.User BRITELINUserToHostUser(Model.Obiekty.User BRITELINUser)
        {
            ZenroVel.User ret = new ZenroVel.User();
            ret.IdSpecified = true;
            ret.Id = BRITELINUser.userID;
            ret.Login = BRITELINUser.LOGIN;
            ret.Password = BRITELINUser.userPW;
            ret.Type = (int)BRITELINUser.uType;
            ret.TypeSpecified = true;
            ret.UseSSL = BRITELINUser.emailSSL;
            ret.UseSSLSpecified = true;
            return ret;
        }
        #endregion

        #region Inspector
        /// <summary>
        /// Builds a local inspector from the host name and ID; a missing IsDefault is read as
        /// false.
        /// </summary>
        public static Model.Obiekty.Inspector ZenroVelToBritelinInspector(Model.ZenroVel.Inspector HostInspector)
        {
            Model.Obiekty.Inspector ret = new Model.Obiekty.Inspector(HostInspector.Name);
            ret.ID = HostInspector.Id;
            ret.IsDefault = HostInspector.IsDefault.HasValue ? HostInspector.IsDefault.Value : false;
            return ret;
        }

        /// <summary>
        /// Reverse copy, with both IsDefault and Id marked as specified.
        /// </summary>
        public static Model.ZenroVel.Inspector BRITELINInspectorToHostInspector(Model.Obiekty.Inspector BritelinInspector)
        {
            ZenroVel.Inspector ret = new ZenroVel.Inspector();
            ret.Name = BritelinInspector.Name;
            ret.Id = BritelinInspector.ID;
            ret.IsDefault = BritelinInspector.IsDefault;
            ret.IsDefaultSpecified = true;
            ret.IdSpecified = true;
            return ret;
        }
        #endregion

        #region TestingDevice

        /// <summary>
        /// Maps a host measuring device onto a local testing device. A non-empty Name must exactly
        /// match a TesterModel member name or number, because Enum.Parse is case-sensitive and
        /// throws ArgumentException otherwise; that exception is not caught here. An empty or null
        /// name gives Unknown.
        /// </summary>
        public static Model.Obiekty.TestingDevice ZenroVelTesterToBRITELINTestingDevice(Model.ZenroVel.MeasuringDevice HostDevice)
        {
            Model.Obiekty.TestingDevice ret = new Model.Obiekty.TestingDevice();
            if (!String.IsNullOrEmpty(HostDevice.Name))
            {
                ret.Model = (Settings.TesterModel)Enum.Parse(typeof(Settings.TesterModel), HostDevice.Name);
            }
            else
            {
                ret.Model = Settings.TesterModel.Unknown;
            }
            ret.SerialNumber = HostDevice.SerialNo;
            ret.SoftwareVersion = string.Empty;
            // Each part is followed by a space, and the hardware part is appended after the
            // firmware part. BRITELINTestToHostTest depends on this format.
            if (!string.IsNullOrEmpty(HostDevice.Firmware))
            {
                // Example: Firmware "1.2" and Hardware "B" give "Firmware: 1.2 Hardware: B ". With
                // only Hardware set, the string is "Hardware: B ". With neither, it stays empty.
                ret.SoftwareVersion = "Firmware: " + HostDevice.Firmware + " ";
            }
            if (!string.IsNullOrEmpty(HostDevice.Hardware))
            {
                ret.SoftwareVersion += "Hardware: " + HostDevice.Hardware + " ";
            }
            return ret;
        }
        #endregion

        #region Test

        /// <summary>
        /// Builds a local test from a host test; null input returns null. DATE.Value throws when
        /// the date is missing. The inspector name goes to the constructor (empty when there is no
        /// inspector). If an inspector is present, the full inspector is also attached and USER is
        /// set to its name.
        /// </summary>
        public static Model.Obiekty.Test ZenroVelToBritelinTest(Model.ZenroVel.Test HostTest)
        {
            if (HostTest == null)
                return null;

            Model.Obiekty.Test ret = new Model.Obiekty.Test(
                HostTest.Id,
                HostTest.TreeId,
                HostTest.DATE.Value,
                HostTest.Inspector !=null ? HostTest.Inspector.Name : string.Empty,
                (Settings.Evaluate)HostTest.Evaluate);


            if (HostTest.Inspector != null)
            {
                ret.Inspector = ZenroVelToBritelinInspector(HostTest.Inspector);
                ret.USER = ret.Inspector.Name;
            }
            // The host Sequence is stored as Norm here, and BRITELINTestToHostTest maps it back.
            ret.Norm = HostTest.Sequence;

            if (HostTest.MeasuringDevice != null)
            {
                ret.Tester = ZenroVelTesterToBRITELINTestingDevice(HostTest.MeasuringDevice);
                // TesterModel mirrors the parsed tester model, so the model is available without
                // going through the Tester object.
                ret.TesterModel = ret.Tester.Model;
            }
            return ret;
        }

        /// <summary>
        /// Copies a local test to the host shape. Inspector and measuring device are filled only
        /// when present locally. A null test throws.
        /// </summary>
        public static Model.ZenroVel.Test BRITELINTestToHostTest(Model.Obiekty.Test BRITELINTest)
        {
            Model.ZenroVel.Test ret = new ZenroVel.Test();
            ret.Id = BRITELINTest.ID;
            ret.IdSpecified = true;
            ret.DATE = BRITELINTest.Date;
            ret.DATESpecified = true;
            if (BRITELINTest.Inspector != null)
            {
                ret.InspectorID = BRITELINTest.Inspector.ID;
                ret.Inspector = BRITELINInspectorToHostInspector(BRITELINTest.Inspector);
                ret.InspectorIDSpecified = true;
            }
            ret.Sequence = BRITELINTest.Norm;
            ret.TreeId = BRITELINTest.treID;
            ret.TreeIdSpecified = true;
            ret.Evaluate = (int)BRITELINTest.Evaluate;
            ret.EvaluateSpecified = true;
            if (BRITELINTest.Tester != null)
            {
                ret.MeasuringDevice = new ZenroVel.MeasuringDevice();
                // When both labels are present, the string is split back into firmware and
                // hardware; otherwise the whole string goes into both fields.
                if (BRITELINTest.Tester.SoftwareVersion.Contains("Firmware: ") && BRITELINTest.Tester.SoftwareVersion.Contains("Hardware: "))
                {
                    // Example: "Firmware: 1.2 Hardware: B " becomes "1.2 Hardware: B ".
                    // IndexOf("Hardware: ") is 4, and subtracting 1 gives 3, so Firmware is "1.2".
                    // Math.Max keeps the length at 0 when "Hardware: " comes first.
                    string version = BRITELINTest.Tester.SoftwareVersion.Replace("Firmware: ", null);
                    ret.MeasuringDevice.Firmware = version.Substring(0, Math.Max(0, version.IndexOf("Hardware: ") - 1));
                    // Hardware is everything after the last colon of the original string, so for
                    // the example above it is " B " with its spaces.
                    ret.MeasuringDevice.Hardware = BRITELINTest.Tester.SoftwareVersion.Substring(BRITELINTest.Tester.SoftwareVersion.LastIndexOf(':') + 1);
                    ret.MeasuringDevice.SerialNo = BRITELINTest.Tester.SerialNumber;
                    ret.MeasuringDevice.Name = BRITELINTest.Tester.Model.ToString();
                }
                else
                {
                    ret.MeasuringDevice.Firmware = BRITELINTest.Tester.SoftwareVersion;
                    ret.MeasuringDevice.Hardware = BRITELINTest.Tester.SoftwareVersion;
                    ret.MeasuringDevice.SerialNo = BRITELINTest.Tester.SerialNumber;
                    ret.MeasuringDevice.Name = BRITELINTest.Tester.Model.ToString();
                }
            }
            return ret;
        }
        #endregion

        #region File value
        /// <summary>
        /// Splits the host file name at its last dot, so "report.v2.pdf" gives name "report.v2" and
        /// type "pdf". A name with no dot makes Substring throw, and a missing TestID makes .Value
        /// throw; neither is caught here.
        /// </summary>
        public static Model.Obiekty.ValueBinary HostAttachmentToValueBinary(Model.ZenroVel.Attachment HostFile)
        {
            Pomocnicze.FileSettings fs = new Pomocnicze.FileSettings();
            fs.creationTime = HostFile.CreationTime;
            fs.fileName = HostFile.Name.Substring(0, HostFile.Name.LastIndexOf("."));
            // Path.GetExtension returns ".pdf" for the example, and the dot is then removed.
            fs.fileType = Path.GetExtension(HostFile.Name).Replace(".", "");
            fs.ID = HostFile.Id;

            Model.Obiekty.ValueBinary ret = new Model.Obiekty.ValueBinary(fs);
            ret.ID = HostFile.Id;
            ret.TESTID = HostFile.TestID.Value;
            return ret;
        }
        /// <summary>
        /// Rebuilds the host attachment name from the stored name and type. Any exception, such as
        /// a null fileInfo, returns null.
        /// </summary>
        public static Model.ZenroVel.Attachment BritelinValueBinaryToAttachment(Model.Obiekty.ValueBinary BritelinFile)
        {
            try
            {
                ZenroVel.Attachment ret = new ZenroVel.Attachment();
                ret.CreationTime = BritelinFile.fileInfo.creationTime;
                ret.CreationTimeSpecified = true;
                ret.Id = BritelinFile.ID;
                ret.Name = BritelinFile.fileInfo.fileName;
                // A stored name already ending in a dot gets only the type appended, so with type
                // "pdf" both "report." and "report" become "report.pdf".
                if (ret.Name.EndsWith("."))
                {
                    ret.Name = ret.Name + BritelinFile.fileInfo.fileType;
                }
                else
                {
                    ret.Name = ret.Name + "." + BritelinFile.fileInfo.fileType;
                }
                // Path is set to the bare file name, with no folder part.
                ret.Path = ret.Name;
                ret.TestID = BritelinFile.TESTID;
                ret.TestIDSpecified = true;
                return ret;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Flattens a prototype into a host electrical test. It makes one ElectricalResults per
        /// entry of Results, plus one final entry holding DisplayText under key "TXT", which
        /// ZenroVelTestoToTestPrototype reads back into DisplayText.
        /// </summary>
        public static Model.ZenroVel.ElectricalTest BritelinTestPrototypeToHostTest(Model.Obiekty.TestPrototype prototype)
        {
            ZenroVel.ElectricalTest r_value = new ZenroVel.ElectricalTest();

            // One slot beyond the result count is reserved for the TXT entry; with 3 results the
            // array has 4 entries and TXT lands at index 3.
            r_value.ElectricalResults = new ZenroVel.ElectricalResults[prototype.Results.Keys.Count + 1];
            int p = 0;
            r_value.Evaluate = (int)prototype.Evaluation;
            r_value.EvaluateSpecified = true;

            r_value.Id = prototype.ID;
            r_value.IdSpecified = true;
            r_value.TestID = prototype.TESTID;
            r_value.TestIDSpecified = true;
            r_value.Type = prototype.TestType.ToString();

            foreach (string s in prototype.Results.Keys)
            {
                r_value.ElectricalResults[p] = new ZenroVel.ElectricalResults()
                {
                    ElectricalTestID = r_value.Id,
                    ElectricalTestIDSpecified = true,
                    Key = s,
                    Value = prototype.Results[s].Replace("\x0001", "#$%")
                };
                p++;
            }

            r_value.ElectricalResults[prototype.Results.Keys.Count] = new ZenroVel.ElectricalResults()
            {
                ElectricalTestID = r_value.Id,
                ElectricalTestIDSpecified = true,
                Key = "TXT",
                Value = prototype.DisplayText
            };
            return r_value;
        }

        /// <summary>
        /// Maps a host type string to a class-name suffix. The input is matched case-insensitively
        /// against Settings.TestType member names, and the member's own spelling is used, prefixed
        /// with "Value". No match gives "ValueUnknown". A null input throws NullReferenceException.
        /// </summary>
        private static string TypeName(string input)
        {
            string return_value = "Unknown";
            foreach (Settings.TestType type in Enum.GetValues(typeof(Settings.TestType)))
            {
                if (type.ToString().ToLower() == input.ToLower())
                {
                    return_value = type.ToString();
                    break;
                }
            }
            return "Value" + return_value;
        }

        /// <summary>
        /// Recreates a prototype from a host electrical test by loading the class named after its
        /// type and filling it from the result rows. Any failure returns null, including an unknown
        /// class, a class that is not a TestPrototype, or a null key or value in a row.
        /// </summary>
        public static Model.Obiekty.TestPrototype ZenroVelTestoToTestPrototype(Model.ZenroVel.ElectricalTest HostTest)
        {
            try
            {
                // With throwOnError false, Type.GetType returns null for a name it cannot resolve
                // instead of throwing. An assembly-unqualified name is looked up only in the
                // calling assembly and the core library.
                Type type = Type.GetType("ETCXmlParser.TestsStructure." + TypeName(HostTest.Type), false); 

                if (type == null)
                {
                    return null;
                }
                // CreateInstance needs a public parameterless constructor. The cast throws if the
                // class does not derive from TestPrototype, and the catch turns that into null.
                Model.Obiekty.TestPrototype proto = (Model.Obiekty.TestPrototype)Activator.CreateInstance(type);
                
                
                proto.ID = HostTest.Id;
                proto.TESTID = HostTest.TestID;
                proto.Evaluation = (Settings.Evaluate)HostTest.Evaluate;
                if (HostTest.ElectricalResults != null)
                {
                    // Rows are handled in array order. Keys are compared case-insensitively, so
                    // the "TXT" key written by BritelinTestPrototypeToHostTest is recognised. The
                    // TXT row sets DisplayText and is not added to Results. Every other row except
                    // polarization goes into Results, with the "#$%" marker turned back into
                    // U+0001.
                    foreach (ZenroVel.ElectricalResults result in HostTest.ElectricalResults)
                    {
                        if (result.Key.ToLower().Equals("txt"))
                        {
                            proto.DisplayText = result.Value;
                        }
                        else if (result.Key.ToLower().Equals("polarization"))
                        {
                            // A "polarization" row only turns polarization on; its value is
                            // ignored and the row is not added to Results.
                            proto.SetPolarization(true);
                        }
                        else proto.Results.Add(result.Key, result.Value.Replace("#$%", "\x0001"));
                    }
                }
                return proto;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
