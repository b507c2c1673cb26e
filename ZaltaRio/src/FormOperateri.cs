/*
 * Shows user records in an editable grid that allows adding rows and writes edits back through one
 * unit of work held for the form's lifetime. The grid is built first, then bound to the unit of
 * work's binding list, and each row update saves changes.
 */
using ZaltaRio.Data;
using ZaltaRio.DataAccess;
using Norvovik.Util.Forme;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ZaltaRio
{
    public class FormOperateri : Form
    {
        BindingList<Korisnici> korisniciList;
        KasaUow repo;
        private IContainer components;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdKasiri;

        public FormOperateri()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because OtvoriDB sets grdKasiri.DataSource and
            // grdKasiri is created there.
            OtvoriDB();
        }

        private void OtvoriDB()
        {
            repo = new KasaUow();
            korisniciList = repo.KorisniciBindingList;
            korisniciList.ListChanged += (sender, args) => { };
            grdKasiri.DataSource = korisniciList;
        }


        private void grdKasiri_Click(object sender, EventArgs e)
        {

        }

        private void grdKasiri_AfterUpdate(object sender, EventArgs e)
        {
            try
            {
                // A failed save is shown to the user and not rethrown, so the form stays open.
                repo.SaveChanges();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod snimanja korisnika", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormOperateri));
            this.grdKasiri = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            ((ISupportInitialize)(this.grdKasiri)).BeginInit();
            this.SuspendLayout();
            // 
            // grdKasiri
            // 
            this.grdKasiri.AllowAddNew = true;
            this.grdKasiri.AlternatingRows = true;
            this.grdKasiri.CaptionHeight = 17;
            this.grdKasiri.Dock = DockStyle.Fill;
            this.grdKasiri.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.grdKasiri.GroupByCaption = "Drag a column header here to group by that column";
            this.grdKasiri.Images.Add(((Image)(resources.GetObject("grdKasiri.Images"))));
            this.grdKasiri.Location = new Point(0, 0);
            this.grdKasiri.Name = "grdKasiri";
            this.grdKasiri.PreviewInfo.Location = new Point(0, 0);
            this.grdKasiri.PreviewInfo.Size = new Size(0, 0);
            this.grdKasiri.PreviewInfo.ZoomFactor = 75D;
            this.grdKasiri.PrintInfo.MeasurementDevice = C1.Win.C1TrueDBGrid.PrintInfo.MeasurementDeviceEnum.Screen;
            this.grdKasiri.PrintInfo.MeasurementPrinterName = null;
            this.grdKasiri.RowHeight = 25;
            this.grdKasiri.Size = new Size(868, 407);
            this.grdKasiri.TabIndex = 0;
            this.grdKasiri.Text = "c1TrueDBGrid1";
            this.grdKasiri.UseCompatibleTextRendering = false;
            this.grdKasiri.AfterUpdate += new EventHandler(this.grdKasiri_AfterUpdate);
            this.grdKasiri.Click += new EventHandler(this.grdKasiri_Click);
            this.grdKasiri.PropBag = resources.GetString("grdKasiri.PropBag");
            // 
            // FormOperateri
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(868, 407);
            this.Controls.Add(this.grdKasiri);
            this.Name = "FormOperateri";
            this.Text = "Unos/ Izmena Kasira";
            ((ISupportInitialize)(this.grdKasiri)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
