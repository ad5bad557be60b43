/*
 * Provides shared enumerations for testers, test types, protection classes and import/export
 * modes, along with static helpers that turn XML into string lists and tree items. Each list
 * reader opens an embedded XML resource from this assembly and selects one element. It then
 * returns one attribute of each child element in document order, or, for the printing readers, a
 * string looked up per child. For tester files, testerTypeFromXml identifies the model from the
 * root element, customerFromXml builds or synthesizes the customer item, and itemFromXml takes a
 * model to pick a per-model mapper that fills a column dictionary keyed by itemNode.TREEFILED
 * names. AllowAdd rules which node types may nest under which, and the two Parse methods map
 * nameplate text to enum values.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Model.Pomocnicze;
using Model.Obiekty;

namespace Model.DostawcyDanych
{
    /// <summary>
    /// Holds only static members and nested enums with no static fields, so every reader call opens
    /// and parses its XML input again.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Implicit values 0 to 2 in declared order: add is 0, update 1, delete 2.
        /// </summary>
        public enum OperationType
        {
            add,
            update,
            delete
        }

        /// <summary>
        /// Implicit values 0 to 2 in declared order: itemNode is 0, contactPerson 1, user 2.
        /// </summary>
        public enum ObjectType
        {
            itemNode,
            contactPerson,
            user
        }
        
        /// <summary>
        /// Every value is explicit, so PASS stays 1, FAIL -1, SKIP 0 and OTHER 2 even if the
        /// members are reordered; a stored number keeps its meaning.
        /// </summary>
        public enum Evaluate
        {
            PASS = (int)1,
            FAIL = (int)-1,
            SKIP = (int)0,
            OTHER = (int)2
        }

        /// <summary>
        /// The numbering runs in blocks of three: 1 to 3 give the phase count directly, 4 to 6
        /// repeat it without N, and 7 to 9 without PE. For any v from 1 to 9 the phase count is ((v
        /// - 1) % 3) + 1; for example TwoPhaseNoPE is 8, and (8 - 1) % 3 + 1 = 2. Zero is UNKNOWN.
        /// </summary>
        public enum MainConnection
        {
            UNKNOWN = 0,
            OnePhase = 1,
            TwoPhase = 2,
            ThreePhase = 3,
            OnePhaseNoN = 4,
            TwoPhaseNoN = 5,
            ThreePhaseNoN = 6,
            OnePhaseNoPE = 7,
            TwoPhaseNoPE = 8,
            ThreePhaseNoPE = 9
        };

        /// <summary>
        /// I - Klasa bezpieczeństwa, przy podwójnej izolacji znak ten nie występuje.
        /// II - Klasa bezpieczeństwa, przy podwójnej izolacji znak ten występuje tylko na rysunku (Zabronione jest łączenie urządzenia do przewodu ochronnego !).
        /// III - Klasa bezpieczeństwa, na urządzeniu znak ten nie występuje.
        /// I+II ,I+III, II+III - Kombinowane klasy bezpieczeństwa, które nie zostały podane wyżej.
        /// </summary>
        public enum ProtectionClass
        {
            /// <summary>
            /// These are not bit flags: FIRST | SECOND gives 3, which is THIRD, so combined classes
            /// use their own values 5 to 8 and can't be built with bitwise OR.
            /// </summary>
            UNKNOWN = 0x00000000,
            FIRST = 0x00000001,
            SECOND = 0x00000002,
            THIRD = 0x00000003,
            FIRST_WITH_SECOND = 0x00000005,
            FIRST_SECOND_THIRD = 0x00000006,
            FIRST_WITH_THIRD = 0x00000007,
            SECOND_WITH_THIRD = 0x00000008, 
            /// <summary>
            /// BATTERY takes 4, between THIRD and the combined classes, although it is declared
            /// last; ParseProtectionClass never returns it.
            /// </summary>
            BATTERY=0x00000004

        };


        /// <summary>
        /// Implicit values: UNKNOWN is 0, Yes 1, No 2.
        /// </summary>
        public enum TouchableParts
        { 
             UNKNOWN=0, 
            Yes, 
            No 
        }; 


        /// <summary>
        /// CE_GS has its own value 4 rather than CE | GS (2 | 3 = 3, which is GS), so combinations
        /// are separate members, not flags.
        /// </summary>
        public enum DeviceSign
        {
            UNKNOWN = 0,
            None = 1,
            CE = 2,
            GS = 3,
            CE_GS = 4
        }


        /// <summary>
        /// Za pomocą kropki oddzielane są symbole: „B” dla urządzeń ogólnego przeznaczenia, „BF” dla aplikacji części o podwyższonym bezpieczeństwie, a „CF” dla szczególnie bezpiecznych aplikacji części. 
        /// Tabliczka znamionowa zawierająca tylko symbol „B” informuje, że urządzenia nie może być używane na rzecz leczenia pacjentów.
        /// </summary>
        public enum ApplienceParts
        { 
            /// <summary>
            /// As with ProtectionClass, B | BF is 3, which is CF, so each combination has its own
            /// value from 4 to 7. ParseApplianceParts only ever yields UNKNOWN, B, BF or CF.
            /// </summary>
            UNKNOWN=0x0000, 
            B=0x0001, 
            BF=0x0002, 
            CF=0x0003, 
            B_BF=0x0004, 
            B_CF=0x0005, 
            BF_CF=0x0006, 
            B_BF_CF=0x0007
        }



        /// <summary>
        /// Every member has an explicit number, 1 to 43 without gaps. Unknown is 8, not 0, so
        /// default(TesterModel) is 0 and matches no member.
        /// </summary>
        public enum TesterModel
        {
            Profitest = 1,
            SecutestS4 = 2,
            SecutestS2 = 3,
            SecutestS3 = 4,
            SecutestPSI = 5,
            SeculifeST = 6,
            FileOnly = 7,
            Unknown = 8,
            SeculifeDfPlus=9, 
            Profitest204=10,
            SeculifePS300=11,
            SeculifeESxtra=12,          
            SeculifeSR=13,
            SeculifeDF=14,
            ProfitestPV=15,
            GMSTsmart = 16,
            Metriso = 17,
            /// <summary>
            /// Device producer and parameters optional
            /// </summary>
            ExternalTester = 18,
            GMG = 19,
            GMC_MP10 = 20,
            // testers named by the controller's meter import and the printouts
            MicJunior = 21,
            MicroOhm = 22,
            MicPower = 23,
            MicPower10Case2 = 24,
            MST = 25,
            MIC10k1 = 26,
            MPI530 = 27,
            PQM700 = 28,
            MZC304 = 29,
            MIC5050 = 30,
            Combined_Analyser_MPI_520 = 31,
            Megger_S1_543 = 32,
            Kyoritsu_6201B = 33,
            Kyoritsu_6202 = 34,
            Kyoritsu_6203 = 35,
            DH10 = 36,
            DH10_C = 37,
            DH10_EXT = 38,
            WS03 = 39,
            GSAS = 40,
            CEE = 41,
            PE2 = 42,
            VIRTUAL = 43
        }

        /// <summary>
        /// Fields index for measurments, fileds list in Resources-Xml-> Testing.xml
        /// </summary>
        public enum TestType
        {
            /// <summary>
            /// Unknown is -1, and BLOB restarts the implicit count at 0, so each later member's
            /// value is its position after BLOB: IDN_UIDN is 1, ZLPE 5 and UISO 47. Inserting a
            /// member anywhere shifts the value of every member after it.
            /// </summary>
            Unknown = -1,
            BLOB,
            IDN_UIDN,
            IDN_ta,
            IF_UIDN,
            IF_ID,
            ZLPE,
            ZLN_IK,
            ZLN_dU,
            RE,
            RE_BAT,
            RE_RHO,
            RSPE,
            RLNS,
            RLO,
            RINS,
            RISO,
            REISO,
            IB,
            IDELTA,
            RPE,
            RPEDELTA,
            IPE,
            IT,
            IA,
            IE,
            IP,
            IPA,
            IAP,
            ILC,
            IPL,
            ICLAMP,
            HVTest,
            U,
            IZANGE,
            ISUB,
            ZST,
            ZAEHLER,
            IMD,
            IL,
            URES,
            RCM_UIDN,
            RCM_ta,
            VisualInspection,
            FunctionalTest,
            ContinuityTest,
            PVtest,
            PRCD,
            UISO

        };


        /// <summary>
        /// Explicit values 0 to 8, with None as 0; the Abs variants follow the four plain
        /// comparisons in the same order.
        /// </summary>
        public enum LimitSign
        {
            None = 0,
            Greater = 1,
            GreaterOrEqual = 2,
            Lesser = 3,
            LesserOrEqual = 4,
            AbsGreater = 5,
            AbsGreaterOrEqual = 6,
            AbsLesser = 7,
            AbsLesserOrEqual = 8
        }


        /// <summary>
        /// Implicit values 0 to 3 in declared order.
        /// </summary>
        public enum NormType
        {
            DIN_VDE_0105,
            DIN_VDE_0100P600,
            UVV,
            Other
        };


        /// <summary>
        /// Reads the test norm name from the direct children of node, by a rule chosen per tester
        /// model, and returns "Unknown" when the model has no rule or nothing matches. SecutestS2,
        /// SecutestPSI and SeculifeST use the txt of the REPORT child whose id is N01. SecutestS4
        /// uses the first non-empty sequence_name of a MEASUREMENT child. SecutestS3 and every
        /// other model fall to the default.
        /// </summary>
        public static string NormFromXml(XmlNode node, TesterModel model)
        {
            // default value pobranej normy
            string normText = "Unknown";
            
            // pobranie pola z danymi o normie
            XmlNodeList normList;

            switch (model)
            {
                case TesterModel.SecutestS2:
                case TesterModel.SecutestPSI:
                case TesterModel.SeculifeST:              
                    // SelectNodes with a bare element name matches only direct children of node,
                    // not REPORT elements deeper down. Each REPORT is read for its id attribute
                    // without a null check, so every REPORT child must carry one.
                    normList = node.SelectNodes("REPORT");
                    if(normList.Count>0)
                    {                        
                        foreach (XmlNode n in normList)
                        {
                            XmlAttribute id = n.Attributes["id"];
                            if (id.Value == "N01")
                            {
                                normText = n.Attributes["txt"].Value;
                                // The break stops at the first N01 report, so any later one is
                                // ignored.
                                break;
                            }
                        }                      
                    }                    
                    return normText;
                case TesterModel.SecutestS4:       
                    normList = node.SelectNodes("MEASUREMENT");
                    if (normList.Count > 0)
                    {                        
                        foreach (XmlNode n in normList)
                        {
                            // Every MEASUREMENT child must have a sequence_name attribute. One
                            // that is present but empty is skipped, so the first non-empty value
                            // wins.
                            XmlAttribute seqName = n.Attributes["sequence_name"];
                            if (!string.IsNullOrEmpty(seqName.Value))
                            {
                                normText = seqName.Value;
                                break;
                            }
                        }                        
                    }
                    return normText; 
                default: return normText; 
            }
        }


        /// <summary>
        /// Lista modeli urządzeń do badań PAT
        /// </summary>
        public static List<TesterModel> fullPATModelList
        {
            get 
            {
                // A new list is built on every get, so a caller that adds or removes entries
                // changes only its own copy. It holds the five Secutest and Seculife models listed
                // below; Profitest and all the others are left out.
                List<TesterModel> patModelList = new List<TesterModel>();
                patModelList.Add(TesterModel.SeculifeST);
                patModelList.Add(TesterModel.SecutestPSI);
                patModelList.Add(TesterModel.SecutestS2);
                patModelList.Add(TesterModel.SecutestS3);
                patModelList.Add(TesterModel.SecutestS4);

                return patModelList;
            }
        }


        /// <summary>
        /// Turns each child of RCD_Values/RCD_Nomial_Residual in the embedded RCD_Def_Val.xml into
        /// one SQL INSERT statement for the RCD_Values table, in document order. Unlike the other
        /// readers here, any failure is logged and gives null rather than an exception, so callers
        /// must check for null.
        /// </summary>
        public static string[] RCDDefValues()
        {
            try
            {
                Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.RCD_Def_Val.xml");
                StreamReader streamReader = new StreamReader(xmlStream);
                XmlDocument xmlReader = new XmlDocument();
                xmlReader.LoadXml(streamReader.ReadToEnd());
                // An XPath starting with / is evaluated from the document root whichever node it
                // is called on. If the element is absent, nodes is null and the next line throws,
                // which the catch turns into a null result.
                XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/RCD_Values/RCD_Nomial_Residual");

                string[] outStrings = new string[nodes.ChildNodes.Count];

                for (int i = 0; i < outStrings.Length; i++)
                {
                    // The value attribute goes in unquoted, so it must be a numeric literal, while
                    // the unit is wrapped in single quotes. For example, a child with value 30 and
                    // unit mA yields INSERT INTO `RCD_Values` (`RCD_Nomial_Residual`,`RCD_Units`)
                    // VALUES (30, 'mA');.
                    outStrings[i] = "INSERT INTO `RCD_Values` (`RCD_Nomial_Residual`,`RCD_Units`) VALUES (" + nodes.ChildNodes[i].Attributes["value"].Value.ToString() + ", '" + nodes.ChildNodes[i].Attributes["unit"].Value.ToString() + "');";
                }

                streamReader.Dispose();
                xmlStream.Dispose();

                return outStrings;
            }
            catch (Exception b)
            {
                Logger.WriteError("Xml with Default RCD values fail.\n" + b.Message + "\n" + b.Source);
                return null;
            }
        }


        /// <summary>
        /// Returns the name attribute of each child of RCD_Values/Type, in document order. There is
        /// no try block, so a missing resource (GetManifestResourceStream then returns null and the
        /// StreamReader constructor throws), a missing element or a missing attribute raises an
        /// exception to the caller. An element with no children gives an empty array.
        /// </summary>
        public static string[] RCDDefType()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.RCD_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/RCD_Values/Type");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                // Every child must be an element carrying the attribute; an XML comment among the
                // children has no attributes, and the lookup then throws.
                outStrings[i] =nodes.ChildNodes[i].Attributes["name"].Value.ToString();
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;  
        }


        /// <summary>
        /// Same pattern as RCDDefType, reading the name attribute of each child of
        /// RCD_Values/Characteristic.
        /// </summary>
        public static string[] RCDCharacteristic()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.RCD_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/RCD_Values/Characteristic");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["name"].Value.ToString();
            }
            
            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;

        }


        /// <summary>
        /// Joins each child's value and unit attributes with one space; for example value 40 and
        /// unit A give "40 A".
        /// </summary>
        public static string[] RCDNominalCurrent()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.RCD_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/RCD_Values/Nominal_Current");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["value"].Value.ToString()+" "+ nodes.ChildNodes[i].Attributes["unit"].Value.ToString();
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;
        }


        /// <summary>
        /// Reads Circuit_Def_Val.xml instead of the RCD resource and returns the type attribute of
        /// each Circuit/Cable_Type child. Failures propagate to the caller as in RCDDefType.
        /// </summary>
        public static string[] EC_CableType()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Circuit_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/Circuit/Cable_Type");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["type"].Value.ToString(); 
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;
        }


        /// <summary>
        /// Returns the value attribute of each Circuit/Wires_Count child as text, with no unit.
        /// </summary>
        public static string[] EC_WiresCount()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Circuit_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/Circuit/Wires_Count");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["value"].Value.ToString();
            }
            
            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;

        }


        /// <summary>
        /// Returns "value unit" for each Circuit/Conductor child, joined by one space as in
        /// RCDNominalCurrent.
        /// </summary>
        public static string[] EC_Conductor()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Circuit_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/Circuit/Conductor");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["value"].Value.ToString()+" "+ nodes.ChildNodes[i].Attributes["unit"].Value.ToString();
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;

        }


        /// <summary>
        /// Returns only the value attribute of each Circuit/Characteristic child;
        /// RCDCharacteristic, by contrast, reads name from its resource.
        /// </summary>
        public static string[] EC_Characteristic()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Circuit_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/Circuit/Characteristic");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["value"].Value.ToString();
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;

        }


        /// <summary>
        /// Returns "value unit" for each Circuit/Nominal_Current child, in the same format as
        /// RCDNominalCurrent but from the circuit resource.
        /// </summary>
        public static string[] EC_NominalCurrent()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Circuit_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/Circuit/Nominal_Current");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["value"].Value.ToString()+" "+ nodes.ChildNodes[i].Attributes["unit"].Value.ToString();
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;

        }


        /// <summary>
        /// Reads Socket_Def_Val.xml and returns the name attribute of each Socket/Type child;
        /// errors propagate to the caller.
        /// </summary>
        public static string[] SOC_DefTypes()
        { 
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Socket_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/Socket/Type");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["name"].Value.ToString();
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;
        }


        /// <summary>
        /// Implicit values: docsOnly is 0, testsOnly 1, includeAll 2.
        /// </summary>
        public enum ExportSettings
        { 
            docsOnly,
            testsOnly,
            includeAll
        }


        /// <summary>
        /// Implicit values 0 to 3 in declared order, so deleteCustomer is 0 and none is 3.
        /// </summary>
        public enum ImportSettings
        {
            //domyślne ustwienie usuwa cały obiekt klienta
            deleteCustomer,
            //usuwa tylko te podstruktury obiektów, którte przybyły z importem, pozostałe pozostają na miejscu jednak ewentualne zmiany w pomiarach są porównywane
            deleteImportedNodes,
            //usuwa cała zawartość bazy (jeśli nie wyeksportowano wcześniej raportu o aktualnym stanie to będą stracone wszystkie wprowadzone zmiany)
            deleteAll,
            //całkowicie pomija fazę usuwania
            none
        }


        /// <summary>
        /// Implicit values 0 to 3 in declared order.
        /// </summary>
        public enum ViewErrorType
        {
            database,
            Unhandled,
            Other,
            OLD_PROGRAM

        }

        /// <summary>
        /// Takes every child of the root of Inspection.xml rather than one XPath branch. For each
        /// child it passes the section PrintInsp, the element name and the value attribute to
        /// ProgramData.LANG.ReadString, and stores whatever comes back. Array positions follow
        /// document order.
        /// </summary>
        public static string[] Printing_Inspection()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Inspection.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());          
            XmlNode nodes = xmlReader.DocumentElement;

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = ProgramData.LANG.ReadString("PrintInsp", nodes.ChildNodes[i].Name, nodes.ChildNodes[i].Attributes["value"].Value.ToString());
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;
        }


        /// <summary>
        /// Same as Printing_Inspection but over the root children of Testing.xml, using the section
        /// PrintTesting.
        /// </summary>
        public static string[] Printing_Testings()
        { 
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Testing.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement;

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = ProgramData.LANG.ReadString("PrintTesting", nodes.ChildNodes[i].Name, nodes.ChildNodes[i].Attributes["value"].Value.ToString());
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;
        }


        /// <summary>
        /// Returns the value attribute of each child of ObjectNode/Mains in Object_Def_Val.xml, in
        /// document order; errors propagate to the caller.
        /// </summary>
        public static string[] ObjectDevValues()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Object_Def_Val.xml");
            StreamReader streamReader = new StreamReader(xmlStream);
            XmlDocument xmlReader = new XmlDocument();
            xmlReader.LoadXml(streamReader.ReadToEnd());
            XmlNode nodes = xmlReader.DocumentElement.SelectSingleNode("/ObjectNode/Mains");

            string[] outStrings = new string[nodes.ChildNodes.Count];

            for (int i = 0; i < outStrings.Length; i++)
            {
                outStrings[i] = nodes.ChildNodes[i].Attributes["value"].Value.ToString();
            }

            streamReader.Dispose();
            xmlStream.Dispose();

            return outStrings;
        }

        
        /// <summary>
        /// Decides whether a node of type newChild may be placed under a node of type parent.
        /// Customer is refused under any parent, and Device and Mesuring_Point accept nothing. Each
        /// other listed parent refuses a fixed set of types, and a parent type not named in the
        /// switch accepts every child except Customer. For example, Room under Machine gives false,
        /// while Cabinet under Room gives true.
        /// </summary>
        public static bool AllowAdd(itemNode.NodeType parent, itemNode.NodeType newChild)
        {
            if (newChild == itemNode.NodeType.Customer)
                return false;
            
            switch (parent)
            {
                case itemNode.NodeType.RCD:
                    // An RCD may take any child except Ground, Mesuring_Point, Property, Plane and
                    // Customer.
                    if (newChild == itemNode.NodeType.Ground || newChild == itemNode.NodeType.Mesuring_Point || newChild == itemNode.NodeType.Property || newChild == itemNode.NodeType.Plane )
                        return false;
                    break;
                case itemNode.NodeType.EL_Circuit:
                    if (newChild == itemNode.NodeType.Ground || newChild == itemNode.NodeType.Property || newChild == itemNode.NodeType.Plane)
                        return false;
                    break;
                case itemNode.NodeType.Device:
                case itemNode.NodeType.Mesuring_Point:
                    return false;
                case itemNode.NodeType.Machine:
                    if (newChild == itemNode.NodeType.Room || newChild == itemNode.NodeType.Object || newChild == itemNode.NodeType.Property || newChild == itemNode.NodeType.Plane || newChild == itemNode.NodeType.Cabinet)
                        return false;
                    break;
                case itemNode.NodeType.Ground:
                    // Traced through: the condition is false only when newChild is Ground, because
                    // Ground is never Property and never Plane. So a Ground parent accepts another
                    // Ground and refuses every other type.
                    if (!(newChild == itemNode.NodeType.Ground && newChild != itemNode.NodeType.Property) || newChild == itemNode.NodeType.Plane)
                        return false;
                    break;
                case itemNode.NodeType.Room:
                    if ( newChild == itemNode.NodeType.Object || newChild == itemNode.NodeType.Property || newChild == itemNode.NodeType.Plane)
                        return false;
                    break;
                case itemNode.NodeType.Object:
                    // Only Object and Property are refused here, so Room, Plane or Cabinet may
                    // still go under an Object.
                    if ( newChild == itemNode.NodeType.Object || newChild == itemNode.NodeType.Property)
                        return false;
                    break;
                case itemNode.NodeType.Property:
                    if (newChild == itemNode.NodeType.Property)
                        return false;
                    break;
                case itemNode.NodeType.Plane:
                    if (newChild == itemNode.NodeType.Plane)
                        return false;
                    break;
            }
            // Reached after a break or for a parent type the switch does not name.
            return true;
        }


        /// <summary>
        /// Builds a string of size uppercase ASCII letters; a size of 0 or less returns an empty
        /// string.
        /// </summary>
        public static string RandomString(int size)
        {
            // Each call seeds a new Random from the current tick count cast to int, so the letters
            // depend only on the clock value at the call.
            Random randomObject = new Random((int)DateTime.Now.Ticks);
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            char ch;
            for (int i = 0; i < size; i++)
            {
                // 26 * NextDouble() lies in [0, 26), so adding 65 and flooring gives 65 to 90,
                // that is 'A' to 'Z'. For example, NextDouble 0.5 gives 13 + 65 = 78, which is
                // 'N'.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * randomObject.NextDouble() + 65)));
                builder.Append(ch);
            }
            return builder.ToString();
        }


        /// <summary>
        /// Identifies the tester from the root element name of the XML file at FilePath. A null or
        /// empty path, an unrecognised root name, or any load or parse error gives Unknown; errors
        /// are logged first.
        /// </summary>
        public static TesterModel testerTypeFromXml(string FilePath)
        {
            try
            {
                TesterModel testerModel = TesterModel.Unknown;
                if (!string.IsNullOrEmpty(FilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(FilePath);
                    switch (doc.DocumentElement.Name)
                    {
                        case "PROFITEST_M": testerModel = TesterModel.Profitest; break;
                        case "SECUTEST_PSI": testerModel = TesterModel.SecutestPSI; break;
                        case "SECULIFE_ST": testerModel = TesterModel.SeculifeST; break;
                        // A plain SECUTEST root is decided by its TESTDEVICE child. A type
                        // attribute containing Secutest S2 gives S2 and one containing Secutest S3
                        // gives S3; these are substring matches, and S2 is tested first. Any other
                        // type gives Unknown, and a file with no TESTDEVICE is taken as
                        // SecutestS4.
                        case "SECUTEST":
                            XmlNode NODE = doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/TESTDEVICE");
                            if (NODE != null)
                            {
                                // A TESTDEVICE with no type attribute throws here, and the catch
                                // then returns Unknown.
                                if (NODE.Attributes["type"].Value.Contains("Secutest S2"))
                                    return TesterModel.SecutestS2;

                                if (NODE.Attributes["type"].Value.Contains("Secutest S3"))
                                    return TesterModel.SecutestS3;

                                return TesterModel.Unknown;
                            }
                            return TesterModel.SecutestS4;

                    }
                    return testerModel;
                }
                return TesterModel.Unknown;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Model.Settings testerTypeFromXml fials\n" + ex.Message + "\n" + ex.Source);
                return TesterModel.Unknown;
            }
        }

        /// <summary>
        /// Returns the customer item of a tester file. If the first child of the root's DATABASE
        /// element is a customer element, it is built by the XmlNode overload. Otherwise a
        /// placeholder item is made from the root name and device type. There is no try block, so
        /// load errors reach the caller.
        /// </summary>
        public static itemNode customerFromXml(string xmlFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFilePath);
            // Requires a DATABASE element directly under the root with at least one child;
            // otherwise SelectSingleNode or FirstChild yields null and a NullReferenceException
            // reaches the caller.
            string custNode = doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/DATABASE").FirstChild.Name;
            // Only these three spellings go to the XmlNode overload, although that overload itself
            // accepts any letter case.
            if (custNode == "Customer"|| custNode =="customer"|| custNode=="CUSTOMER")
                return customerFromXml(doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/DATABASE").FirstChild);
            else
            {
                // The placeholder stores the element type and state as raw 0, the parent as -1L,
                // and the root element name as its name.
                Dictionary<string, object> tempDictColumns = new Dictionary<string, object>();
                tempDictColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), 0);
                tempDictColumns.Add(itemNode.TREEFILED.TRE_State.ToString(), 0);
                tempDictColumns.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), -1L);
                tempDictColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), doc.DocumentElement.Name);
                try
                {
                    // The short name is the TESTDEVICE type, a space and five characters from
                    // StringOperations.RandomString. If TESTDEVICE or its type attribute is
                    // absent, the lookup throws and the catch below supplies the name instead.
                    tempDictColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/TESTDEVICE").Attributes["type"].Value + " " + StringOperations.RandomString(5));
                }
                catch
                {
                    // The fallback puts the random characters right after the root name with no
                    // space, for example SECUTEST followed by five characters.
                    tempDictColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), doc.DocumentElement.Name + StringOperations.RandomString(5));
                }
                return new itemNode(tempDictColumns);
            }
        }

        /// <summary>
        /// Builds a Customer item from an element whose name is customer in any letter case. It
        /// returns null for any other element, or after logging when a required txt or id attribute
        /// is missing.
        /// </summary>
        public static itemNode customerFromXml(XmlNode customerNode)    
        {
            try
            {
                itemNode customerOut = null;
                string nodeName = customerNode.Name;
                if (nodeName.ToLower() == "customer")
                {
                    Dictionary<string, object> rowColumns = new Dictionary<string, object>();

                    rowColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), customerNode.Attributes["txt"].Value);
                    rowColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Customer);
                    rowColumns.Add(itemNode.TREEFILED.TRE_Index.ToString(), 0);
                    // The parent ID is boxed as a long, the same type the placeholder in the other
                    // overload uses.
                    rowColumns.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), -1L);
                    rowColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), customerNode.Attributes["id"].Value);
                    rowColumns.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
                    // Address columns are read only when the element has at least four attributes.
                    if (customerNode.Attributes.Count > 3)
                    {
                        // The attributes are added one by one, so a missing one throws at that
                        // point and the empty catch keeps the ones already added. For example,
                        // with street and zip present but no city, Value1 and Value2 are set and
                        // Value3 to Value5 are left out.
                        try
                        {
                            rowColumns.Add(itemNode.TREEFILED.TRE_Value1.ToString(), customerNode.Attributes["street"].Value);
                            rowColumns.Add(itemNode.TREEFILED.TRE_Value2.ToString(), customerNode.Attributes["zip"].Value);
                            rowColumns.Add(itemNode.TREEFILED.TRE_Value3.ToString(), customerNode.Attributes["city"].Value);
                            rowColumns.Add(itemNode.TREEFILED.TRE_Value4.ToString(), customerNode.Attributes["phone"].Value);
                            rowColumns.Add(itemNode.TREEFILED.TRE_Value5.ToString(), customerNode.Attributes["mail"].Value);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    customerOut = new itemNode(rowColumns);
                    return customerOut;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteError("customerFromXml fail\n"+ex.Message+"\nSource:\n"+ex.Source);
                return null;
            }
        }


        /// <summary>
        /// Maps one Secutest S4 element to a tree item by its element name. It returns null for
        /// names it does not handle, and after logging if any attribute it reads is missing, which
        /// discards the whole element.
        /// </summary>
        private static itemNode secutestS4Node(XmlNode node)
        {
            try
            {                
                itemNode nodeOut = null;
                Dictionary<string, object> testerNodesColumns = new Dictionary<string, object>();   
             
                switch (node.Name)
                {
                    // The customer comes back already built with its own state. The dictionary
                    // stays empty, so the block below leaves nodeOut as returned.
                    case "CUSTOMER": nodeOut = customerFromXml(node); break;
                    // PROPERTY and BUILDING both become NodeType.Property. PROPERTY reads its
                    // street from an attribute spelled adress into Value1.
                    case "PROPERTY":
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Property);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value1.ToString(), node.Attributes["adress"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value2.ToString(), node.Attributes["zip"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value3.ToString(), node.Attributes["city"].Value);
                        break;
                    // BUILDING reads street instead, and adds its mains supply and meter data in
                    // Value6 to Value10.
                    case "BUILDING":
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Property);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value1.ToString(), node.Attributes["street"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value2.ToString(), node.Attributes["zip"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value3.ToString(), node.Attributes["city"].Value);

                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value6.ToString(), node.Attributes["mains"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value7.ToString(), node.Attributes["mainsvoltage"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value8.ToString(), node.Attributes["mainsfrequency"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value9.ToString(), node.Attributes["meternumber"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value10.ToString(), node.Attributes["meterreading"].Value);
                        break;
                    // PLANE and GROUP map to the same Plane type and keep only name and id.
                    case "PLANE":
                    case "GROUP":
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Plane);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                        break;
                    case "ROOM":
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Room);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);

                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value1.ToString(), node.Attributes["length"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value2.ToString(), node.Attributes["width"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value3.ToString(), node.Attributes["height"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value4.ToString(), node.Attributes["areanet"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value5.ToString(), node.Attributes["volumenet"].Value);

                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value6.ToString(), node.Attributes["flooringtype"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value7.ToString(), node.Attributes["flooringmanufacturer"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value8.ToString(), node.Attributes["flooringidentity"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value9.ToString(), node.Attributes["flooringcolor"].Value);

                        break;
                    // Device columns are not filled in numeric order: type goes to Value2,
                    // serialno to Value3, manufacturer to Value6 and info to Value8. PSINode uses
                    // the same slots apart from info.
                    case "TESTDEVICE":
                    case "DEVICE": 
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Device);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value2.ToString(), node.Attributes["type"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value8.ToString(), node.Attributes["info"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value6.ToString(), node.Attributes["manufacturer"].Value);
                        testerNodesColumns.Add(itemNode.TREEFILED.TRE_Value3.ToString(), node.Attributes["serialno"].Value);
                        break;
                }

                // The dictionary is never null here. The Count check is what sends unhandled
                // names, and the CUSTOMER case, past item creation.
                if (testerNodesColumns != null && testerNodesColumns.Count > 0)
                {
                    testerNodesColumns.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
                    nodeOut = new itemNode(testerNodesColumns);
                }
                return nodeOut;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Settings.itemFromXml fail\n"+ex.Message+"\nSource\n"+ex.Source);
                return null;
            }

        }


        /// <summary>
        /// Maps a Profitest element to a tree item. BUILDING becomes Property, DISTRIBUTIONCABINET
        /// becomes Plane, and RCD and CIRCUIT become RCD and EL_Circuit. Each keeps only name and
        /// id, and any other name gives null. There is no try block, so a missing txt or id
        /// attribute throws to the caller.
        /// </summary>
        private static itemNode profitestNode(XmlNode node)
        {
            itemNode nodeOut = null;

            Dictionary<string, object> ProfitestNodesColumns = new Dictionary<string, object>();
            switch (node.Name)
            {
                case "BUILDING":
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Property);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                    break;
                case "DISTRIBUTIONCABINET":
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Plane);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                    break;
                case "RCD":
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.RCD);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                    break;
                case "CIRCUIT":
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.EL_Circuit);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                    ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                    break;
            }

            if (ProfitestNodesColumns != null && ProfitestNodesColumns.Count > 0)
            {
                ProfitestNodesColumns.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
                nodeOut = new itemNode(ProfitestNodesColumns);
            }
            return nodeOut;
        }


        /// <summary>
        /// Handles only DEVICE elements, filling the same device columns as secutestS4Node apart
        /// from info, so Value8 stays unset. Any other name gives null, and a missing attribute
        /// throws to the caller.
        /// </summary>
        private static itemNode PSINode(XmlNode node)
        {
            itemNode nodeOut = null;
            Dictionary<string, object> psiNodesColumns = new Dictionary<string, object>();
            switch (node.Name)
            {
                case "DEVICE":
                    psiNodesColumns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Device);
                    psiNodesColumns.Add(itemNode.TREEFILED.TRE_Name.ToString(), node.Attributes["txt"].Value);
                    psiNodesColumns.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), node.Attributes["id"].Value);
                    psiNodesColumns.Add(itemNode.TREEFILED.TRE_Value2.ToString(), node.Attributes["type"].Value);
                    psiNodesColumns.Add(itemNode.TREEFILED.TRE_Value6.ToString(), node.Attributes["manufacturer"].Value);
                    psiNodesColumns.Add(itemNode.TREEFILED.TRE_Value3.ToString(), node.Attributes["serialno"].Value);
                    break;
            }
            if (psiNodesColumns != null && psiNodesColumns.Count > 0)
            {
                psiNodesColumns.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
                nodeOut = new itemNode(psiNodesColumns);
            }
            return nodeOut;

        }        


        /// <summary>
        /// Sends node to the mapper for the given tester. SecutestS2, SecutestS3, SecutestPSI and
        /// SeculifeST share PSINode, so for them only DEVICE elements produce items; any other
        /// model returns null.
        /// </summary>
        public static itemNode itemFromXml(XmlNode node, TesterModel tester)
        {
            switch (tester)
            {
                case TesterModel.SecutestS4: return secutestS4Node(node);
                case TesterModel.Profitest: return profitestNode(node);
                case TesterModel.SecutestS2: return PSINode(node);
                case TesterModel.SecutestS3: return PSINode(node);
                case TesterModel.SecutestPSI: return PSINode(node);
                case TesterModel.SeculifeST: return PSINode(node);
                default: return null;
            }
        }

        public static ProtectionClass ParseProtectionClass(string data)
        {
            if (data.Contains("II+III"))
            {
                return ProtectionClass.SECOND_WITH_THIRD;
            }
            else if (data.Contains("I+III"))
            {
                return ProtectionClass.FIRST_WITH_THIRD;
            }
            else if (data.Contains("I+II"))
            {
                return ProtectionClass.FIRST_WITH_SECOND;
            }
            else if (data.Contains("III"))
            {
                return ProtectionClass.THIRD;
            }
            else if (data.Contains("II"))
            {
                return ProtectionClass.SECOND;
            }
            else if (data.Contains("I"))
            {
                return ProtectionClass.FIRST;
            }
            return ProtectionClass.UNKNOWN;
        }

        /// <summary>
        /// The brackets keep "(B)" from matching inside "(BF)". B is tested before BF and CF, so
        /// text containing both "(B)" and "(BF)" gives B. None of the combined values is ever
        /// returned.
        /// </summary>
        public static ApplienceParts ParseApplianceParts(string data)
        {
            if (data.Contains("(B)"))
            {
                return ApplienceParts.B;
            }
            else if (data.Contains("(BF)"))
            {
                return ApplienceParts.BF;
            }
            else if (data.Contains("(CF)"))
            {
                return ApplienceParts.CF;
            }
            return ApplienceParts.UNKNOWN;
        }


        /// <summary>
        /// Implicit values 0 to 4, listed in the same order as the EC_ reader methods above.
        /// </summary>
        public enum EC_Fileds { Circuit_CablesType, Circuit_Wires_Count, Circuit_Conductor, Circuit_Characteristic, Circuit_Nominal_Current }

        /// <summary>
        /// Implicit values 0 to 4 in declared order.
        /// </summary>
        public enum SocketFields { SOC_Type, SOC_Cable_type, SOC_WiresNo, SOC_Conductor, SOC_Localization }
    }
}
