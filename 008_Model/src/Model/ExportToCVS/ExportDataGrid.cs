/*
 * Writes the rows of a DataGridView into a new Excel workbook through the ACE OLE DB provider. The
 * workbook is a copy of an embedded template. Export first copies the template to OutputPath
 * synchronously. It then starts a background thread that opens a connection, lets PrepareFile
 * insert one header row built from the column headers, and inserts one row per grid row into the
 * BRITELIN$ sheet. Every insert is padded by XlsExporterSettings.ApplyRestOfEmptyData so it
 * supplies 127 values, and ExportFinished is raised on the worker thread with the output path as
 * sender.
 */
using System;
using System.Linq;
using System.Text;
using Model.DostawcyDanych;
using Model.Obiekty;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Reflection;

namespace Model.ExportToCVS
{
    public class ExportDataGrid:IDisposable
    {
        public event EventHandler ExportFinished;

        private void PrepareFile(DataGridView Grid, OleDbConnection Connection)
        {
            using (OleDbCommand Cmd = Connection.CreateCommand())
            {
                Cmd.CommandText = "Insert into `BRITELIN$` Values(";
                int iteration = 0;
                foreach (DataGridViewColumn Column in Grid.Columns)
                {
                    iteration++;
                    string parameterName = "@header" + iteration;
                    Cmd.CommandText += parameterName + ",";
                    Cmd.Parameters.Add(parameterName, OleDbType.VarChar, -1).Value = Column.HeaderText ?? string.Empty;
                }
                // With 3 columns the text ends in "@header3," and the padding adds 124 blank
                // values, giving 127 in all.
                Cmd.CommandText = XlsExporterSettings.ApplyRestOfEmptyData(iteration, Cmd.CommandText);
                Cmd.ExecuteNonQuery();
            }
        }

        public void Export(string OutputPath, DataGridView Grid)
        {
            Assembly resources = Assembly.GetExecutingAssembly();
            string resourcePath = "Model.PureAwesomeEpicXLS.xls";
            string connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source='" + OutputPath + "';Extended Properties='Excel 8.0;HDR=YES'";

            using (System.IO.Stream xlsTemplate = resources.GetManifestResourceStream(resourcePath))
            {
                // FileMode.Create overwrites any existing file at OutputPath, so each export
                // starts from a fresh copy of the template.
                using (System.IO.FileStream fToSave = new System.IO.FileStream(OutputPath, System.IO.FileMode.Create))
                {
                    byte[] readedXls = XlsExporterSettings.ReadFully(xlsTemplate);
                    fToSave.Write(readedXls, 0, readedXls.Length);
                    fToSave.Close();
                }
                xlsTemplate.Close();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Export returns as soon as this thread starts; callers learn of completion only
            // through ExportFinished.
            System.Threading.Thread thread = new System.Threading.Thread(()=> {
                using (OleDbConnection Connection = new OleDbConnection(connectionString))
                {
                    Connection.Open();
                    PrepareFile(Grid,Connection);
                    // One command serves every row: its text and parameters are reset at the top
                    // of each row.
                    OleDbCommand Cmd = Connection.CreateCommand();
                    foreach (DataGridViewRow Row in Grid.Rows)
                    {
                        StringBuilder cmd = new StringBuilder();
                        Cmd.CommandText = "Insert into `BRITELIN$` Values(";
                        Cmd.Parameters.Clear();
                        int cellIndex = 0;
                        foreach (DataGridViewColumn Column in Grid.Columns)
                        {
                            cellIndex++;
                            string parameterName = "@cell" + cellIndex;
                            cmd.Append(parameterName + ",");
                            // Cells are looked up by column name. A null value is written as a
                            // single space rather than left out, which keeps each row's value
                            // count equal to the column count.
                            if (Row.Cells[Column.Name].Value != null)
                                Cmd.Parameters.Add(parameterName, OleDbType.VarChar, -1).Value = Row.Cells[Column.Name].Value.ToString();
                            else
                                Cmd.Parameters.Add(parameterName, OleDbType.VarChar, -1).Value = " ";
                        }
                        Cmd.CommandText = XlsExporterSettings.ApplyRestOfEmptyData(
                            Grid.Columns.Count, Cmd.CommandText + cmd.ToString());
                        Cmd.ExecuteNonQuery();
                    }
                    Connection.Close();
                    Connection.Dispose();
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // The handler runs on this worker thread and receives the output path string as
                // sender.
                if (ExportFinished != null)
                    ExportFinished(OutputPath, EventArgs.Empty);
            });
            thread.Start();
        }

        public void Dispose()
        {
        }
    }
}
