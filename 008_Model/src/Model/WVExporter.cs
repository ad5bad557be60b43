/*
 * Fills a copy of an embedded Excel template with measurement results and then opens it. Export
 * writes the template to the output path and uses a Jet OLE DB connection to replace placeholder
 * tokens in sheet Arkusz1$ through UPDATE statements. The Get...Values helpers walk the data
 * source tree from the customer node down to a list of connectors. They turn each connector's
 * measurements into a value update and a verdict update. The helpers also set shared fields: the
 * grounding helper supplies the test date and tester name, and any verdict other than PASS clears
 * the overall result. For that reason every helper must finish before the header cells are
 * written.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace Model
{
    /// <summary>
    /// Holds the test date, tester name and overall verdict as instance state, which the helpers
    /// fill while Export builds its command list.
    /// </summary>
    public class WVExporter : IDisposable
    {


        /// <summary>
        /// Set only by GetGroundingValues, from the test record of the first grounding value. It
        /// stays null when there is no grounding data, and Export then writes a lone line break
        /// into the tester cell.
        /// </summary>
        private String TesterName;
        /// <summary>
        /// Starts true and can only be cleared, by GetEvaluateValue(Evaluate) on any verdict other
        /// than PASS. Nothing sets it back to true, so a second Export on the same instance keeps
        /// an earlier failure.
        /// </summary>
        private bool OverAllNote = true;
        /// <summary>
        /// Defaults to the moment the exporter was constructed and is replaced by the grounding
        /// test's date when one is found.
        /// </summary>
        private DateTime TestDate = DateTime.Now; 
        public WVExporter()
        {
            
        }

        /// <summary>
        /// Copies the embedded resource Model.template_vw.xls byte for byte into output.
        /// File.Create creates or truncates the file, so each export starts from the unfilled
        /// template.
        /// </summary>
        private void PrepareTemplateFile(String output)
        {
            Assembly asm = Assembly.GetAssembly(typeof(WVExporter));
            String filename = "Model.template_vw.xls";
            using (Stream stream = asm.GetManifestResourceStream(filename))
            using (var file = File.Create(output))
            {
                stream.CopyTo(file);
                file.Close();
            }
        }

        /// <summary>
        /// The order of steps matters. The template is copied first so Jet opens a file that still
        /// holds its placeholders. GetRCDValues returns a list that is fully built before the loop
        /// runs, because AddRange enumerates each helper eagerly. So TestDate, TesterName and
        /// OverAllNote are already set when the date, tester and overall cells are written
        /// afterwards.
        /// </summary>
        public void Export(String OutputPath, Model.DostawcyDanych.IDataSource Source)
        {
            this.PrepareTemplateFile(OutputPath);
            // Jet 4.0 with Extended Properties Excel 8.0 opens the .xls workbook as a database.
            // The sheet Arkusz1 becomes the table `Arkusz1$`, and each UPDATE rewrites the cell
            // that holds a given placeholder token.
            using (OleDbConnection conn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + String.Format("{0};Extended Properties=Excel 8.0;", OutputPath)))
            {
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();

                itemNode Root = Source.getCustomer();
             
                // The command uses a positional ? parameter. The customer's short name, or an
                // empty string when ShortName is null, goes into the VIN_INPUT cell. The parameter
                // is added under the same null check that chooses the command text.
                cmd.CommandText = GetInsertVINCommand(Root);
                if (Root != null)
                {
                    cmd.Parameters.AddWithValue("?", (object)Root.ShortName ?? String.Empty);
                }
                
                int result = cmd.ExecuteNonQuery();
           

                // Each command string is trimmed and run on its own command object, in the order
                // the helpers produced them.
                foreach (var command in GetRCDValues(Root, Source))
                {                  
                    using (cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = command.Trim();
                        result = cmd.ExecuteNonQuery();
                    }
                }

                using (cmd = conn.CreateCommand())
                {
                    // The date is formatted with the current culture's short date pattern before
                    // it goes into the TEST_DATE cell.
                    cmd.CommandText = String.Format("UPDATE `Arkusz1$` SET `F7` = '{0}' WHERE `F7` = 'TEST_DATE';", TestDate.ToShortDateString()).Trim();
                    result = cmd.ExecuteNonQuery();
                }
   

                // Splits the tester name at spaces and keeps the first two parts on separate
                // lines. "A B" becomes A, a line break, then B. "A B C" drops C. A single word
                // becomes that word followed by a line break.
                var contents = (TesterName ?? String.Empty).Split(' ');
                if (contents.Length < 2)
                {
                    contents = new String[] { TesterName, "" };
                }

                using (cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "UPDATE `Arkusz1$` SET `F1` = ? WHERE `F1` = 'TESTER_NAME'";
                    cmd.Parameters.AddWithValue("?", contents[0] + '\n' + contents[1]);
                    result = cmd.ExecuteNonQuery();
                }
                
                using (cmd = conn.CreateCommand())
                {
                    // Written last so OverAllNote already reflects every verdict formatted for the
                    // helper rows. Passing false here goes through GetEvaluateValue(Evaluate)
                    // again and clears the flag once more.
                    cmd.CommandText = String.Format("UPDATE `Arkusz1$` SET `F3` = '{0}' WHERE `F3` = 'OVERALL_EVAL'",GetEvaluateValue(OverAllNote)).Trim();
                    result = cmd.ExecuteNonQuery();
                }


                conn.Close();
            }

            // Opens the filled workbook with the application the shell associates with its file
            // type.
            Process.Start(OutputPath);

            return;
        }

        /// <summary>
        /// Returns the parameterized VIN update when a customer exists and an empty command text
        /// otherwise.
        /// </summary>
        private String GetInsertVINCommand(itemNode customer)
        {
            if (customer != null)
            {
                return "UPDATE `Arkusz1$` SET `F3` = ? WHERE `F3` = 'VIN_INPUT'";
            }

            return String.Empty;
        }

        /// <summary>
        /// Maps true to PASS and false to FAIL. This lets threshold checks share the verdict text
        /// and the side effect on OverAllNote.
        /// </summary>
        private String GetEvaluateValue(bool Result)
        {
            if (Result)
            {
                return GetEvaluateValue(Evaluate.PASS);
            }

            return GetEvaluateValue(Evaluate.FAIL);
        }

        /// <summary>
        /// Returns "OK" for PASS. Any other value yields "N.OK" and clears OverAllNote, so
        /// formatting a verdict is also how the overall result is gathered.
        /// </summary>
        private String GetEvaluateValue(Evaluate Evaluate)
        {
            if (Evaluate == Evaluate.PASS)
            {
                return "OK";
            }
            this.OverAllNote = false;
            return "N.OK";
        }

        /// <summary>
        /// Yields sixteen updates, a value in F8 and a verdict in F9 for eight rows. The first test
        /// of each of four types fills the RCD_* rows and the last test fills the RCD_2_* rows, so
        /// with only one test of a type both rows show the same test. A null or empty list yields a
        /// single empty string instead.
        /// </summary>
        private IEnumerable<String> GetRCDCommands(List<TestPrototype> testList)
        {        
            if (testList != null && testList.Count > 0)
            {
                // Example: with two IDN_UIDN tests in the list, the earlier one feeds RCD_U_IN
                // here and the later one feeds RCD_2_U_IN further down.
                var test = testList.Where(t => t.TestType == TestType.IDN_UIDN).FirstOrDefault();

                // The measurement is formatted by ValueOperation.ParseToAwesomeValue; a missing
                // test gives an empty cell value.
                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_U_IN'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_U_IN_EVAL'", GetEvaluateValue(test.Evaluation));


                test = testList.Where(t => t.TestType == TestType.IDN_ta).FirstOrDefault();

                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_T_IN'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_T_IN_EVAL'", GetEvaluateValue(test.Evaluation));

                test = testList.Where(t => t.TestType == TestType.IF_UIDN).FirstOrDefault();

                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_U_IF'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_U_IF_EVAL'", GetEvaluateValue(test.Evaluation));


                test = testList.Where(t => t.TestType == TestType.IF_ID).FirstOrDefault();

                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_I_IF'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_I_IF_EVAL'", GetEvaluateValue(test.Evaluation));


                // The second block repeats the four types with LastOrDefault, so it picks the last
                // matching test in list order.
                test = testList.Where(t => t.TestType == TestType.IDN_UIDN).LastOrDefault();

                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_2_U_IN'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_2_U_IN_EVAL'", GetEvaluateValue(test.Evaluation));


                test = testList.Where(t => t.TestType == TestType.IDN_ta).LastOrDefault();

                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_2_T_IN'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_2_T_IN_EVAL'", GetEvaluateValue(test.Evaluation));

                test = testList.Where(t => t.TestType == TestType.IF_UIDN).LastOrDefault();

                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_2_U_IF'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_2_U_IF_EVAL'", GetEvaluateValue(test.Evaluation));


                test = testList.Where(t => t.TestType == TestType.IF_ID).LastOrDefault();

                yield return String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'RCD_2_I_IF'", test != null ? ValueOperation.ParseToAwesomeValue(test.mainMeasure) : "");
                yield return String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'RCD_2_I_IF_EVAL'", GetEvaluateValue(test.Evaluation));

            }
            else
            {
                // Single empty item for the case of no RCD tests.
                yield return String.Format("");
            }
        }

        /// <summary>
        /// Uses only the first child of Root. The RCD list comes from that child, and each
        /// connector helper gets the same child and descends two more levels to reach the
        /// connectors. The capacity of 16 matches the sixteen RCD updates. With no children it
        /// returns an empty list.
        /// </summary>
        private IEnumerable<String> GetRCDValues(itemNode Root, Model.DostawcyDanych.IDataSource Source)
        {
            var root = Source.getChildNodes(Root);
            if (root != null && root.Count > 0)
            {
                List<String> commands = new List<String>(16);
                var first = root.FirstOrDefault();
                commands.AddRange(GetRCDCommands(Source.GetRCDValues(first.getID)));
                // The append order only sets execution order, since every update targets a
                // different placeholder.
                var result = GetDC12VConnectorValues(first, Source);
                if (result != null) commands.AddRange(result);
                result = GetDC230VConnectorValues(first, Source);
                if (result != null) commands.AddRange(result);
                result = GetTransformerValues(first, Source);
                if (result != null) commands.AddRange(result);
                result = GetGroundingValues(first, Source);
                if (result != null) commands.AddRange(result);
                return commands;
              
            }
            else
            {
                return new List<String>();
            }
        }

        /// <summary>
        /// Reads the connector at index 3, so it needs at least four connectors. The first
        /// grounding value's test record supplies TestDate and TesterName even when there is no RLO
        /// or ICLAMP entry.
        /// </summary>
        private IEnumerable<String> GetGroundingValues(itemNode Root, Model.DostawcyDanych.IDataSource Source)
        {
            var root = Source.getChildNodes(Root);
            if (root != null && root.Count > 0)
            {
                var connectors = Source.getChildNodes(root.FirstOrDefault());
                if(connectors.Count > 3){
                    List<String> commands = new List<String>();                
                    var g = connectors[3];
                    var testList = Source.GetGroundingValues(g.getID);
                    if (testList != null)
                    {
                        var test = Source.getTestForValue(testList.FirstOrDefault());
                        this.TestDate = test.Date;
                        this.TesterName = test.USER;
                        var RLO = testList.Where(t => t.TestType == TestType.RLO).FirstOrDefault();

                        if (RLO != null)
                        {
                            // Removing line breaks keeps the grounding values on one line in their
                            // cells.
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'GROUNDING_RLO'", RLO != null ? ValueOperation.ParseToAwesomeValue(RLO.mainMeasure).Replace("\n", "") : ""));
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'GROUNDING_RLO_EVAL'", GetEvaluateValue(RLO.Evaluation)));
                        }

                        var I = testList.Where(t => t.TestType == TestType.ICLAMP).FirstOrDefault();

                        if (I != null)
                        {                     
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'GROUNDING_2_I'", I != null ? ValueOperation.ParseToAwesomeValue(I.mainMeasure).Replace("\n", "") : ""));

                            double value;
                            // When the measurement converts, the 3.5e-3 limit replaces the stored
                            // verdict. For example, 0.002 gives OK and 0.004 gives N.OK. When the
                            // conversion fails, the stored Evaluation is used instead.
                            if (ValueOperation.ParseToDefaultUnit(I.mainMeasure, out value))
                            {
                                commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'GROUNDING_2_I_EVAL'", GetEvaluateValue(value < 3.5e-3 /* 3.5 mAmper */)));
                            }
                            else
                            {
                                commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'GROUNDING_2_I_EVAL'", GetEvaluateValue(I.Evaluation)));
                            }
                        }
                    }
                    return commands;
                }else return new List<String>();            
            }
            else
            {
                return new List<String>();
            }
        }

        /// <summary>
        /// Reads the connector at index 2, so it needs at least three connectors, and fills the
        /// PLUG_U row.
        /// </summary>
        private IEnumerable<String> GetTransformerValues(itemNode Root, Model.DostawcyDanych.IDataSource Source)
        {
            var root = Source.getChildNodes(Root);
            if (root != null && root.Count > 0)
            {
                var connectors = Source.getChildNodes(root.FirstOrDefault());
                if (connectors.Count > 2)
                {
                    List<String> commands = new List<String>();
                    var c = connectors[2];
                    var test = Source.GetPlugUValue(c.getID);
                    if (test != null)
                    {
                        var U = test;
                        commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'PLUG_U'", U != null ? ValueOperation.ParseToAwesomeValue(U.mainMeasure) : ""));

                        double value;
                        if (ValueOperation.ParseToDefaultUnit(U.mainMeasure, out value))
                        {
                            // The range is inclusive, 11 to 15: 12.4 gives OK and 15.2 gives N.OK.
                            // When parsing fails, the stored verdict is used.
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'PLUG_U_EVAL'", GetEvaluateValue(value >= 11 && value <= 15)));
                        }
                        else
                        {
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'PLUG_U_EVAL'", GetEvaluateValue(U.Evaluation)));
                        }
                    }
                    return commands;
                }else return new List<String>();
            }
            else
            {
                return new List<String>();
            }
        }

        /// <summary>
        /// Reads the connector at index 1 and proceeds only when its value list has at least four
        /// entries. Otherwise the list comes back empty and the placeholders stay in the sheet.
        /// </summary>
        private IEnumerable<String> GetDC230VConnectorValues(itemNode Root, Model.DostawcyDanych.IDataSource Source)
        {
            var root = Source.getChildNodes(Root);
            if (root != null && root.Count > 0)
            {
                var connectors = Source.getChildNodes(root.FirstOrDefault());
                if (connectors.Count > 1)
                {
                    List<String> commands = new List<String>();
                    var c = connectors[1];
                    var testList = Source.GetACValues(c.getID);
                    if (testList.Count > 3)
                    {
                        // One shared enumerator, so each MoveNext below advances to the next RINS
                        // entry in list order. The first entry goes to L-N, the second to L-PE and
                        // the third to N-PE. Rows without a matching entry keep their
                        // placeholders.
                        var test = testList.Where(t => t.TestType == TestType.RINS).GetEnumerator(); 

                        if (test.MoveNext())
                        {                          
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'L_N_RINS'", test.Current != null ? ValueOperation.ParseToAwesomeValue(test.Current.mainMeasure) : ""));
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'L_N_RINS_EVAL'", GetEvaluateValue(test.Current.Evaluation)));
                        }

                        if (test.MoveNext())
                        {
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'L_PE_RINS'", test.Current != null ? ValueOperation.ParseToAwesomeValue(test.Current.mainMeasure) : ""));
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'L_PE_RINS_EVAL'", GetEvaluateValue(test.Current.Evaluation)));
                        }

                        if (test.MoveNext())
                        {
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = 'N_PE_RINS'", test.Current != null ? ValueOperation.ParseToAwesomeValue(test.Current.mainMeasure) : ""));
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = 'N_PE_RINS_EVAL'", GetEvaluateValue(test.Current.Evaluation)));
                        }


                        // Only the first entry of type U is reported.
                        var U = testList.Where(t => t.TestType == TestType.U);
                        var test1 = U.FirstOrDefault();
                        if (test1 != null)
                        {
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = '230V_AC_U'", test1 != null ? ValueOperation.ParseToAwesomeValue(test1.mainMeasure) : ""));

                            double value;
                            if (ValueOperation.ParseToDefaultUnit(test1.mainMeasure, out value))
                            {
                                // 207 and 264.5 are 0.9 and 1.15 times 230, both inclusive. For
                                // example, 230 gives OK and 200 gives N.OK.
                                commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = '230V_AC_U_EVAL'", GetEvaluateValue(value >= 207 && value <= 264.5)));
                            }
                            else
                            {
                                commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = '230V_AC_U_EVAL'", GetEvaluateValue(test1.Evaluation)));
                            }
                        }

                    }
                    return commands;
                }else return new List<String>();
            }
            else
            {
                return new List<String>();
            }
        }

        /// <summary>
        /// Reads the first connector, index 0, and reports its DC voltage value against the same
        /// inclusive range of 11 to 15 used for the plug.
        /// </summary>
        private IEnumerable<String> GetDC12VConnectorValues(itemNode Root, Model.DostawcyDanych.IDataSource Source)
        {
            var root = Source.getChildNodes(Root);
            if (root != null && root.Count > 0)
            {
                var connectors = Source.getChildNodes(root.FirstOrDefault());
                if (connectors.Count > 0)
                {
                    List<String> commands = new List<String>();
                    var test  = Source.GetDCUValue(connectors.FirstOrDefault().getID);
                    if (test != null)
                    {
                        var U = test;
                        commands.Add(String.Format("UPDATE `Arkusz1$` SET `F8` = '{0}' WHERE `F8` = '12V_DC'", U != null ? ValueOperation.ParseToAwesomeValue(U.mainMeasure) : ""));

                        double value;
                        if (ValueOperation.ParseToDefaultUnit(U.mainMeasure, out value))
                        {
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = '12V_DC_EVAL'", GetEvaluateValue(value >= 11 && value <= 15)));
                        }
                        else
                        {
                            commands.Add(String.Format("UPDATE `Arkusz1$` SET `F9` = '{0}' WHERE `F9` = '12V_DC_EVAL'", GetEvaluateValue(U.Evaluation)));
                        }

                    }

                    return commands;
                }else return new List<String>();
            }
            else
            {
                return new List<String>();
            }
        }

        #region IDisposable

        /// <summary>
        /// No resources are held between calls; the connection and commands are disposed inside
        /// Export.
        /// </summary>
        public void Dispose()
        {
            //Not Need yet
        }

        #endregion
    }
}
