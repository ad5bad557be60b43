using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using static Model.DostawcyDanych.Settings;

namespace Dranelor.MainControls
{
    /// <summary>
    /// The view the main window shows instead of BaseControl when the controller could not prepare
    /// its data (loadFailView): what went wrong, and a button to work on a local database instead
    /// (RequestLocalDb).
    /// </summary>
    public class ErrorView : UserControl
    {
        public event EventHandler RequestLocalDb;

        private KryptonLabel lblError;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnLocalDb;

        public ErrorView()
        {
            InitializeComponent();
            btnLocalDb.Click += new EventHandler(btnLocalDb_Click);
        }

        private void InitializeComponent()
        {
            lblError = new KryptonLabel();
            panelButtons = new FlowLayoutPanel();
            btnLocalDb = new KryptonButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblError.AutoSize = false;
            lblError.Dock = DockStyle.Fill;
            lblError.Font = new Font(Font.FontFamily, 12F);
            lblError.Name = "lblError";
            lblError.TextAlign = ContentAlignment.MiddleCenter;

            btnLocalDb.AutoSize = true;
            btnLocalDb.Name = "btnLocalDb";
            btnLocalDb.Text = "Use a local database";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.Add(btnLocalDb);

            Controls.Add(lblError);
            Controls.Add(panelButtons);
            Name = "ErrorView";
            Size = new Size(600, 400);
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>Shows the text for the kind of error, in the controller's language.</summary>
        public void loadLang(ViewErrorType type, Controler.Controler controler)
        {
            string text;
            switch (type)
            {
                case ViewErrorType.database:
                    text = "Cannot connect to the database.";
                    break;
                case ViewErrorType.OLD_PROGRAM:
                    text = "The data could not be loaded. The engine or its data may belong to another version of the program.";
                    break;
                default:
                    text = "The program could not prepare its data.";
                    break;
            }
            lblError.Text = controler.readString(Name, type.ToString(), text);
            btnLocalDb.Text = controler.readString(Name, btnLocalDb.Name, btnLocalDb.Text);
        }

        private void btnLocalDb_Click(object sender, EventArgs e)
        {
            if (RequestLocalDb != null)
                RequestLocalDb(this, EventArgs.Empty);
        }
    }
}
