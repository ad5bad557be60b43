/*
 * Event handlers for a user control that manages the tests, attached files and photos of the
 * controller's current node. Most handlers ask the user to confirm or choose something, call
 * _controler to change stored data for _controler.CurrentNode, and then update the grid rows or
 * picture boxes to match. Grid rows keep their model object in Tag, so the delete, edit and open
 * handlers read the object back from the row rather than looking it up again. Export handlers
 * either write XLS files directly or open an ExportConfigurationForm.
 */
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Ribbon;
using Controler;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dranelor.Export;
using Dranelor.MainControls.Tests;
using Dranelor.basicComponents;
using Model;

namespace Dranelor.MainControls
{
    public partial class BaseControl : UserControl
    {
        /// <summary>
        /// Runs only when the user answers Yes and there is a selection in both OtherTestsTable and
        /// overallTestGrid1. Each selected OtherTest is deleted against the first selected overall
        /// entry, getSelected()[0]. Rows whose Tag is not an OtherTest are skipped and stay in the
        /// table.
        /// </summary>
        private void btnDeleteOtherTest_Click(object sender,EventArgs e)
        {
            DialogResult result = KryptonMessageBox.Show(this, _controler.readString("Dialogs", "TestsDeletion", "Do you want to delete selected tests?\nThis process can not be restored."), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                if (OtherTestsTable.SelectedRows != null && OtherTestsTable.SelectedRows.Count > 0 && overallTestGrid1.getSelected()!=null && overallTestGrid1.getSelected().Count>0)
                {
                    
                    foreach (DataGridViewRow row in OtherTestsTable.SelectedRows)
                    {
                        Model.Obiekty.OtherTest test = row.Tag as Model.Obiekty.OtherTest;
                        if (test != null)
                        {
                            _controler.DeleteOtherTestsForNode(test, overallTestGrid1.getSelected()[0]);
                            OtherTestsTable.Rows.Remove(row);
                        }

                    }

                }
            }
            
        }

        /// <summary>
        /// Passes the whole overallTestGrid1 selection to deleteTest. Unlike the other delete
        /// handler, it does not check first whether anything is selected.
        /// </summary>
        private void btnOverAllTestDelete_Click(object sender,EventArgs e)
        {
            DialogResult result = KryptonMessageBox.Show(this, _controler.readString("Dialogs", "TestsDeletion", "Do you want to delete selected tests?\nThis process can not be restored."), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                //Usuwanie 
                _controler.deleteTest(overallTestGrid1.getSelected());
                // The tables are cleared and refilled for CurrentNode by prepareView rather than
                // having single rows removed.
                ClearTableViews();
                prepareView(_controler.CurrentNode);
            }
        }

        private void OtherTestsTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header click gives RowIndex -1, so it is ignored before Rows is indexed.
            if (e.RowIndex < 0)
                return;
            var row = OtherTestsTable.Rows[e.RowIndex];
            if ( row!= null && row.Tag!=null)
            {
                // The form gets the same OtherTest object held in Tag. After OK, the name, date
                // and evaluation are read back from that object, so the form's edits reach the
                // grid through it.
                frmOtherTerstManagment frm = new frmOtherTerstManagment (_controler,row.Tag as Model.Obiekty.OtherTest);
                // The grid is filled before the dialog opens.
                frm.PopulateGridWithAllValues();
                DialogResult res = frm.ShowDialog();

                if (res == DialogResult.OK)
                {
                    _controler.UpdateOtherTestForNode(row.Tag as Model.Obiekty.OtherTest);
                    row.Cells[OTHERTEST_NAME.Name].Value = (row.Tag as Model.Obiekty.OtherTest).Name;
                    row.Cells[OTHERTEST_DATE.Name].Value = (row.Tag as Model.Obiekty.OtherTest).Date;
                    // The evaluation is recomputed after the edit; only Evaluate.PASS shows as true,
                    // any other result shows as false.
                    Model.DostawcyDanych.Settings.Evaluate evalRes = (row.Tag as Model.Obiekty.OtherTest).RecalculateEvaluate();
                    if (evalRes == Model.DostawcyDanych.Settings.Evaluate.PASS)
                        row.Cells[OTHERTEST_EVAL.Name].Value = true;
                    else
                        row.Cells[OTHERTEST_EVAL.Name].Value = false;

                    

                }
            }
        }

        private void MetersTable_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A single click on a data row that has a Tag opens the DFPlus results view modally,
            // with this control as owner.
            if (e.RowIndex>= 0 && MetersTable.Rows[e.RowIndex].Tag != null)
            {
                frmDfPlusResultsView frm = new frmDfPlusResultsView(_controler, MetersTable.Rows[e.RowIndex].Tag as Model.Obiekty.TestsStructure.DFPlus.MedicalTest);
                frm.ShowDialog(this);
            }
        }
        /// <summary>
        /// This handler and the next two differ only in which controller export they call. Each
        /// writes data for CurrentNode to the chosen path. Both OK and Yes count as acceptance, so
        /// cancelling writes nothing.
        /// </summary>
        private void menuExportFilesOnly_Click(object sender, EventArgs e)
        {
            SaveFileDialog svf = new SaveFileDialog();
            svf.Filter = "XLS Files |*.xls";
            DialogResult res = svf.ShowDialog();
            if (res == DialogResult.OK || res == DialogResult.Yes)
                _controler.ExportFilesToXls(svf.FileName, _controler.CurrentNode);
        }

        private void menuExportTestOnly_Click(object sender, EventArgs e)
        {
            SaveFileDialog svf = new SaveFileDialog();
            svf.Filter = "XLS Files |*.xls";
            DialogResult res = svf.ShowDialog();
            if (res == DialogResult.OK || res == DialogResult.Yes)
                _controler.ExportTestsToXls(svf.FileName, _controler.CurrentNode);
        }

        private void menuExportAll_Click(object sender, EventArgs e)
        {
            SaveFileDialog svf = new SaveFileDialog();
            svf.Filter = "XLS Files |*.xls";
            DialogResult res = svf.ShowDialog();
            if (res == DialogResult.OK || res == DialogResult.Yes)
                _controler.ExportAllToXls(svf.FileName, _controler.CurrentNode);
        }        

        /// <summary>
        /// Opens export configuration for the tests selected in overallTestGrid1. The handler at
        /// 128 passes all tests, and the one at 332 passes only the controller.
        /// </summary>
        private void kryptonContextMenuItem17_Click(object sender, EventArgs e)
        {
            ExportConfigurationForm exportConfigurationForm = new ExportConfigurationForm(
                overallTestGrid1.getSelected(),
                _controler);
            exportConfigurationForm.ShowDialog();
        }

        private void kryptonContextMenuItem16_Click(object sender, EventArgs e)
        {
            ExportConfigurationForm exportConfigurationForm = new ExportConfigurationForm(
                overallTestGrid1.getAllTests(),
                _controler);
            exportConfigurationForm.ShowDialog();
        }
        //PLIKI
        /// <summary>
        /// Adds file to table
        /// </summary>
        /// <param name="file"></param>
        private void AddFileToTable(Model.Pomocnicze.FileSettings file)
        {
            // Rows.Add(1) appends one empty row, which the following lines address as the last
            // row, Rows.Count - 1.
            TableNodeFiles.Rows.Add(1);
            TableNodeFiles.Rows[TableNodeFiles.Rows.Count - 1].Cells[TAB_FILE_NAME.Index].Value = file.fileName;
            // The dot is stripped for display, so a fileType of ".pdf" shows as "pdf".
            TableNodeFiles.Rows[TableNodeFiles.Rows.Count - 1].Cells[TAB_FILE_TYPE.Index].Value = file.fileType.Replace(".", "");
            // The icon is looked up by name plus type, for example "report" + ".pdf" gives
            // "report.pdf", at small size.
            TableNodeFiles.Rows[TableNodeFiles.Rows.Count-1].Cells[TAB_FILE_ICON.Index].Value = Model.Pomocnicze.IconReader.GetFileIcon(file.fileName + file.fileType, Model.Pomocnicze.IconReader.IconSize.Small, false);
            // The FileSettings is kept in Tag so the delete, open and rename handlers can get back
            // to the model object.
            TableNodeFiles.Rows[TableNodeFiles.Rows.Count-1].Tag = file;
        }
        /// <summary>
        /// Does nothing when no node is current. Each chosen path is registered with AddFileToNode,
        /// and the FileSettings it returns becomes a new row.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            //Dodawanie pliku 
            if (_controler.CurrentNode != null)
            {
                OpenFileDialog ofg = new OpenFileDialog();
                ofg.Multiselect = true;
                DialogResult res = ofg.ShowDialog();
                if (res == DialogResult.OK)
                {
                    foreach (var path in ofg.FileNames)
                    {
                        Model.Pomocnicze.FileSettings file = _controler.AddFileToNode(_controler.CurrentNode, path);
                        AddFileToTable(file);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes each selected file row.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            if (_controler.CurrentNode != null)
            {
                
                // The owner is frmMain.MainForm, and the message and title come from the
                // "DeleteFile" and "confirmation" keys.
                DialogResult result = KryptonMessageBox.Show(frmMain.MainForm,_controler.readString("Dialogs", "DeleteFile", ""),_controler.readString("Dialogs", "confirmation", ""),MessageBoxButtons.YesNo,MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    // The loop runs from the last selected index down to 0, for example 2, 1, 0
                    // with three rows selected. Removing a row shrinks SelectedRows, and counting
                    // down keeps the lower indices still to be visited valid.
                    for (int i = TableNodeFiles.SelectedRows.Count - 1; i >= 0; i--)
                    {
                        DataGridViewRow row = TableNodeFiles.SelectedRows[i];
                        if (row.Tag is Model.Pomocnicze.FileSettings)
                        {
                            //TUTAJ USUWANIE Z BAZY DANYCH POJĘDYŃCZEGO PLIKU 
                            _controler.DeleteFileFromNode(_controler.CurrentNode, (row.Tag as Model.Pomocnicze.FileSettings));
                        }
                        // Rows without a FileSettings Tag are still removed from the grid, but no
                        // controller call is made for them.
                        TableNodeFiles.Rows.Remove(row);
                    }
                }
            
            }
        }
        private void TableNodeFiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a data row hands its FileSettings to StartFileProcess. Header clicks
            // are ignored.
            if (e.RowIndex >= 0)
            {
                
                DataGridViewRow row = TableNodeFiles.Rows[e.RowIndex];
                _controler.StartFileProcess((row.Tag as Model.Pomocnicze.FileSettings));
            }
        }

        private void TableNodeFiles_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

            // A new name longer than two characters is written into the Tag's fileName and saved
            // with UpdateFileName. A string of zero to two characters, such as "ab", restores the
            // stored fileName instead. A value that is not a string matches neither branch and is
            // left as it is.
            if (e.RowIndex >= 0 && TableNodeFiles.Rows[e.RowIndex].Cells[TAB_FILE_NAME.Index].Value is string && TableNodeFiles.Rows[e.RowIndex].Cells[TAB_FILE_NAME.Index].Value.ToString().Length > 2)
            {
                DataGridViewRow row = TableNodeFiles.Rows[e.RowIndex];
                Model.Pomocnicze.FileSettings fl = row.Tag as Model.Pomocnicze.FileSettings;
                fl.fileName = row.Cells[TAB_FILE_NAME.Index].Value.ToString();
                _controler.UpdateFileName(fl);

            }
            else if (e.RowIndex >= 0 && TableNodeFiles.Rows[e.RowIndex].Cells[TAB_FILE_NAME.Index].Value is string && !(TableNodeFiles.Rows[e.RowIndex].Cells[TAB_FILE_NAME.Index].Value.ToString().Length > 2))
            {
                //zmiana to stanu poprzedniego
                TableNodeFiles.Rows[e.RowIndex].Cells[TAB_FILE_NAME.Index].Value = (TableNodeFiles.Rows[e.RowIndex].Tag as Model.Pomocnicze.FileSettings).fileName;
                
            }
        }

        
        /// <summary>
        /// Prompt for confirmation if user wants to delete.
        /// </summary>
        /// <returns></returns>
        private bool UserConfirmation()
        {
            // The ":%el%" placeholder becomes "?" and a doubled "??" then collapses to one. For
            // example, "Delete:%el%?" becomes "Delete??" and then "Delete?". No owner window is
            // passed.
            DialogResult result = KryptonMessageBox.Show(_controler.readString("Dialogs", "deleteNode", "").Replace(":%el%", "?").Replace("??","?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Returns true only when the answer is Yes.
            return result == DialogResult.Yes ? true : false;
        }

        /// <summary>
        /// The photo control handlers receive their data in sender: an Image for change and open, a
        /// long photo id for set-default and delete, and a file path string for add. A null sender
        /// is ignored. pictureBox2 is shown only while the default photo is displayed, so it is
        /// hidden when another photo is selected.
        /// </summary>
        private void photoControl1_RequestPhotoChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                pictureBox2.Visible = false;
                pictureBox1.Image = (Image)sender;
            }
        }

        private void photoControl1_OpenPhoto(object sender, EventArgs e)
        {
            if (sender != null)
            {
                _controler.OpenImageAsNewProcess((Image)sender);
            }
        }

        private void photoControl1_PhotoSetAsDefault(object sender, EventArgs e)
        {
            if (sender != null)
            {
                _controler.SetAsDefaultPhoto(_controler.CurrentNode, (long)sender);
            }
        }

        private void photoControl1_PhotoDeleted(object sender, EventArgs e)
        {
            if (sender != null)
            {
                _controler.DeletePhotoFromNode(_controler.CurrentNode, (long)sender);
            }
        }

        private void photoControl1_PhotoAdded(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // The photo is stored for CurrentNode first. The control then receives the new id
                // together with the image read back from the controller under that id.
                long newId = _controler.AddPhotoToNode(_controler.CurrentNode, (string)sender);

                photoControl1.AddPhoto(newId, _controler.GetImageForNode(_controler.CurrentNode, newId));
            }
        }

        private void photoControl1_DefaultPhotoDisplayed(object sender, EventArgs e)
        {
            pictureBox2.Visible = true;
        }

        private void PrepareGalery()
        {
            // Runs only when the photo page is selected. A stored default photo is shown as-is.
            // Without one, the first photo the dictionary yields becomes the default and is saved.
            // With no photos, a placeholder image is shown.
            if (kryptonNavigator1.SelectedPage == pageNodePhoto)
            {//Galeria
                //Ustawianie galerii 
                //ustawienie zródla photocontrola 
                photoControl1.Photos = _controler.GetAllPhotosForNode(_controler.CurrentNode);
                //odczytanie domyslnego zdjecia 
                long npId=-1;
                // npId receives the default photo's id.
                Image defaultImage = _controler.GetDefaultNodePhoto(_controler.CurrentNode,out npId);
                if (defaultImage != null)
                {
                    pictureBox1.Image = defaultImage;
                    photoControl1.CurrentPhotoId = npId;
                    photoControl1.DefaultPhotoId = npId;
                    pictureBox2.Visible = true;
                }
                else
                {
                    //jeżeli zdjęcie domyślne nie jest ustawione to ustaw pierwsze dodane zdjęcie jako domyślne
                    if (photoControl1.Photos != null && photoControl1.Photos.Count > 0)
                    {
                        //zwróc zdjęcie najstarsze
                        Dictionary<long, Image>.Enumerator enumer = photoControl1.Photos.GetEnumerator();
                        // The enumerator starts before the first entry, so MoveNext must run
                        // before Current is read. Count > 0 ensures this call lands on an entry.
                        enumer.MoveNext();

                        //ustaw jako domyślne 
                        pictureBox1.Image = enumer.Current.Value;
                        _controler.SetAsDefaultPhoto(_controler.CurrentNode, enumer.Current.Key);
                        //po tej operacji ustaw jako aktuale zdjecie 
                        photoControl1.CurrentPhotoId = enumer.Current.Key;
                        photoControl1.DefaultPhotoId = enumer.Current.Key;
                        pictureBox2.Visible = true;
                        // The enumerator is disposed only after its Key and Value have been used.
                        enumer.Dispose();
                    }
                    else
                    {
                        //jeśli obiekt nie zawiera zdjęć
                        pictureBox1.Image = Properties.Resources.ImageNewBlack;
                        // An empty dictionary replaces Photos, with CurrentPhotoId 1 and
                        // DefaultPhotoId -1, and pictureBox2 is hidden because no default photo is
                        // shown.
                        photoControl1.Photos = new System.Collections.Generic.Dictionary<long, Image>();
                        photoControl1.CurrentPhotoId = 1;
                        photoControl1.DefaultPhotoId = -1;
                        pictureBox2.Visible = false;
                    }
                }
            }
        }
        //RIBBON blocking for non registered users.
        public void PerformDemoUI(bool show)
        {
            // Only the add-file button is toggled, and passing false disables it.
            btnAddFile.Enabled = show;
        }

        private void kryptonContextMenuItem3_Click(object sender,EventArgs e)
        {
            ExportConfigurationForm frm = new ExportConfigurationForm(_controler);
            frm.ShowDialog(this);
        }
        private void tree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Both the before-collapse and after-collapse events set _treeAfterCollapse to true.
            // Nothing in these handlers resets it.
            _treeAfterCollapse = true;
        }

        private void tree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            _treeAfterCollapse = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only on an explicit dispose, and the
            // base class is always called afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
