namespace ZaltaRio.Forme
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using C1.Win.C1InputPanel;
    using System.Collections.Generic;
    using ZaltaRio.Data;
    
    public partial class FormKartice : Form
    {
        #region controls
        C1.Win.C1InputPanel.C1InputPanel c1InputPanel1;
        C1.Win.C1InputPanel.InputGroupHeader hdr_PL_PosTerminali;
        C1.Win.C1InputPanel.InputDataNavigator nav_PL_PosTerminali;
        C1.Win.C1InputPanel.InputSeparator sepLine;
        C1.Win.C1InputPanel.InputLabel lblPosTerminal;
        C1.Win.C1InputPanel.InputNumericBox numPosTerminal;
        C1.Win.C1InputPanel.InputLabel lblBanka;
        C1.Win.C1InputPanel.InputTextBox txtBanka;
        C1.Win.C1InputPanel.InputLabel lblPartner;
        C1.Win.C1InputPanel.InputTextBox txtPartner;
        C1.Win.C1InputPanel.InputCheckBox chkAktivan;
        C1.Win.C1InputPanel.C1InputPanel c1InputPanel2;
        C1.Win.C1InputPanel.InputGroupHeader hdr_PLKartice;
        C1.Win.C1InputPanel.InputDataNavigator nav_PLKartice;
        C1.Win.C1InputPanel.InputSeparator sepLine1;
        C1.Win.C1InputPanel.InputLabel lblPosTerminal1;
        C1.Win.C1InputPanel.InputNumericBox numPosTerminal1;
        C1.Win.C1InputPanel.InputLabel lblCardID;
        C1.Win.C1InputPanel.InputNumericBox numCardID;
        C1.Win.C1InputPanel.InputLabel lblNaziv;
        C1.Win.C1InputPanel.InputTextBox txtNaziv;
        C1.Win.C1InputPanel.InputLabel lblPartner1;
        C1.Win.C1InputPanel.InputTextBox txtPartner1;
        C1.Win.C1TrueDBGrid.C1TrueDBGrid grdPosTerminali;
        C1.Win.C1TrueDBGrid.C1TrueDBGrid grdKartice;
        #endregion
        #region Business methods
        private List<PlPosTerminali> _plPosTerminalis = new List<PlPosTerminali>();
        #endregion
        C1.Win.C1InputPanel.InputComboBox cboFindPolja;
        C1.Win.C1InputPanel.InputTextBox txtFindVal;
        C1.Win.C1InputPanel.InputButton btnFind;
        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows Forms Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormKartice));
            this.c1InputPanel1 = new C1.Win.C1InputPanel.C1InputPanel();
            this.bsPosTerminali = new System.Windows.Forms.BindingSource(this.components);
            this.hdr_PL_PosTerminali = new C1.Win.C1InputPanel.InputGroupHeader();
            this.nav_PL_PosTerminali = new C1.Win.C1InputPanel.InputDataNavigator();
            this.cboFindPolja = new C1.Win.C1InputPanel.InputComboBox();
            this.txtFindVal = new C1.Win.C1InputPanel.InputTextBox();
            this.btnFind = new C1.Win.C1InputPanel.InputButton();
            this.sepLine = new C1.Win.C1InputPanel.InputSeparator();
            this.lblPosTerminal = new C1.Win.C1InputPanel.InputLabel();
            this.numPosTerminal = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblBanka = new C1.Win.C1InputPanel.InputLabel();
            this.txtBanka = new C1.Win.C1InputPanel.InputTextBox();
            this.lblPartner = new C1.Win.C1InputPanel.InputLabel();
            this.txtPartner = new C1.Win.C1InputPanel.InputTextBox();
            this.chkAktivan = new C1.Win.C1InputPanel.InputCheckBox();
            this.c1InputPanel2 = new C1.Win.C1InputPanel.C1InputPanel();
            this.hdr_PLKartice = new C1.Win.C1InputPanel.InputGroupHeader();
            this.nav_PLKartice = new C1.Win.C1InputPanel.InputDataNavigator();
            this.sepLine1 = new C1.Win.C1InputPanel.InputSeparator();
            this.lblPosTerminal1 = new C1.Win.C1InputPanel.InputLabel();
            this.numPosTerminal1 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblCardID = new C1.Win.C1InputPanel.InputLabel();
            this.numCardID = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblNaziv = new C1.Win.C1InputPanel.InputLabel();
            this.txtNaziv = new C1.Win.C1InputPanel.InputTextBox();
            this.lblPartner1 = new C1.Win.C1InputPanel.InputLabel();
            this.txtPartner1 = new C1.Win.C1InputPanel.InputTextBox();
            this.grdPosTerminali = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.grdKartice = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.bsKartice = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsPosTerminali)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPosTerminali)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdKartice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsKartice)).BeginInit();
            this.SuspendLayout();
            // 
            // c1InputPanel1
            // 
            this.c1InputPanel1.DataSource = this.bsPosTerminali;
            this.c1InputPanel1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.c1InputPanel1.Items.AddRange(new C1.Win.C1InputPanel.InputComponent[] {
            this.hdr_PL_PosTerminali,
            this.nav_PL_PosTerminali,
            this.cboFindPolja,
            this.txtFindVal,
            this.btnFind,
            this.sepLine,
            this.lblPosTerminal,
            this.numPosTerminal,
            this.lblBanka,
            this.txtBanka,
            this.lblPartner,
            this.txtPartner,
            this.chkAktivan});
            this.c1InputPanel1.Location = new System.Drawing.Point(12, 12);
            this.c1InputPanel1.Name = "c1InputPanel1";
            this.c1InputPanel1.Size = new System.Drawing.Size(350, 224);
            this.c1InputPanel1.TabIndex = 0;
            this.c1InputPanel1.VisualStyle = C1.Win.C1InputPanel.VisualStyle.Office2007Silver;
            this.c1InputPanel1.Enter += new System.EventHandler(this.c1InputPanel1_Enter);
            // 
            // bsPosTerminali
            // 
            this.bsPosTerminali.DataSource = typeof(ZaltaRio.Data.PlPosTerminali);
            // 
            // hdr_PL_PosTerminali
            // 
            this.hdr_PL_PosTerminali.Name = "hdr_PL_PosTerminali";
            this.hdr_PL_PosTerminali.Text = "&Pos Terminali";
            // 
            // nav_PL_PosTerminali
            // 
            this.nav_PL_PosTerminali.AddNewImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.AddNewImage")));
            this.nav_PL_PosTerminali.AddNewToolTip = "Add New";
            this.nav_PL_PosTerminali.ApplyImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.ApplyImage")));
            this.nav_PL_PosTerminali.ApplyToolTip = "Apply Changes";
            this.nav_PL_PosTerminali.CancelImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.CancelImage")));
            this.nav_PL_PosTerminali.CancelToolTip = "Cancel Changes";
            this.nav_PL_PosTerminali.DataSource = this.bsPosTerminali;
            this.nav_PL_PosTerminali.DeleteImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.DeleteImage")));
            this.nav_PL_PosTerminali.DeleteToolTip = "Delete";
            this.nav_PL_PosTerminali.MoveFirstImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.MoveFirstImage")));
            this.nav_PL_PosTerminali.MoveFirstToolTip = "Move First";
            this.nav_PL_PosTerminali.MoveLastImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.MoveLastImage")));
            this.nav_PL_PosTerminali.MoveLastToolTip = "Move Last";
            this.nav_PL_PosTerminali.MoveNextImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.MoveNextImage")));
            this.nav_PL_PosTerminali.MoveNextToolTip = "Move Next";
            this.nav_PL_PosTerminali.MovePreviousImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.MovePreviousImage")));
            this.nav_PL_PosTerminali.MovePreviousToolTip = "Move Previous";
            this.nav_PL_PosTerminali.Name = "nav_PL_PosTerminali";
            this.nav_PL_PosTerminali.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.nav_PL_PosTerminali.ReloadImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.ReloadImage")));
            this.nav_PL_PosTerminali.ReloadToolTip = "Reload Data";
            this.nav_PL_PosTerminali.SaveImage = ((System.Drawing.Image)(resources.GetObject("nav_PL_PosTerminali.SaveImage")));
            this.nav_PL_PosTerminali.SaveToolTip = "Save Data";
            this.nav_PL_PosTerminali.ShowSaveButton = true;
            this.nav_PL_PosTerminali.SaveData += new System.EventHandler(this.nav_PL_PosTerminali_SaveData);
            // 
            // cboFindPolja
            // 
            this.cboFindPolja.Break = C1.Win.C1InputPanel.BreakType.None;
            this.cboFindPolja.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.cboFindPolja.Name = "cboFindPolja";
            // 
            // txtFindVal
            // 
            this.txtFindVal.Break = C1.Win.C1InputPanel.BreakType.None;
            this.txtFindVal.Name = "txtFindVal";
            this.txtFindVal.Width = 82;
            // 
            // btnFind
            // 
            this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
            this.btnFind.Name = "btnFind";
            this.btnFind.Text = "Traži";
            this.btnFind.Width = 63;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // sepLine
            // 
            this.sepLine.Height = 11;
            this.sepLine.Name = "sepLine";
            this.sepLine.Width = 333;
            // 
            // lblPosTerminal
            // 
            this.lblPosTerminal.Name = "lblPosTerminal";
            this.lblPosTerminal.Text = "Pos &Terminal:";
            this.lblPosTerminal.Width = 77;
            // 
            // numPosTerminal
            // 
            this.numPosTerminal.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsPosTerminali, "PosTerminal", true));
            this.numPosTerminal.Format = "0";
            this.numPosTerminal.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numPosTerminal.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numPosTerminal.Name = "numPosTerminal";
            this.numPosTerminal.ShowSpinButtons = false;
            // 
            // lblBanka
            // 
            this.lblBanka.Name = "lblBanka";
            this.lblBanka.Text = "&Banka:";
            this.lblBanka.Width = 77;
            // 
            // txtBanka
            // 
            this.txtBanka.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsPosTerminali, "Banka", true));
            this.txtBanka.Name = "txtBanka";
            this.txtBanka.Width = 200;
            // 
            // lblPartner
            // 
            this.lblPartner.Name = "lblPartner";
            this.lblPartner.Text = "P&artner:";
            this.lblPartner.Width = 77;
            // 
            // txtPartner
            // 
            this.txtPartner.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsPosTerminali, "Partner", true));
            this.txtPartner.Name = "txtPartner";
            this.txtPartner.Width = 60;
            // 
            // chkAktivan
            // 
            this.chkAktivan.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsPosTerminali, "Aktivan", true));
            this.chkAktivan.Name = "chkAktivan";
            this.chkAktivan.Text = "A&ktivan";
            // 
            // c1InputPanel2
            // 
            this.c1InputPanel2.DataSource = this.bsKartice;
            this.c1InputPanel2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.c1InputPanel2.Items.AddRange(new C1.Win.C1InputPanel.InputComponent[] {
            this.hdr_PLKartice,
            this.nav_PLKartice,
            this.sepLine1,
            this.lblPosTerminal1,
            this.numPosTerminal1,
            this.lblCardID,
            this.numCardID,
            this.lblNaziv,
            this.txtNaziv,
            this.lblPartner1,
            this.txtPartner1});
            this.c1InputPanel2.Location = new System.Drawing.Point(12, 242);
            this.c1InputPanel2.Name = "c1InputPanel2";
            this.c1InputPanel2.Size = new System.Drawing.Size(350, 203);
            this.c1InputPanel2.TabIndex = 1;
            this.c1InputPanel2.VisualStyle = C1.Win.C1InputPanel.VisualStyle.Office2007Silver;
            // 
            // hdr_PLKartice
            // 
            this.hdr_PLKartice.Name = "hdr_PLKartice";
            this.hdr_PLKartice.Text = "P&latne Kartice";
            // 
            // nav_PLKartice
            // 
            this.nav_PLKartice.AddNewImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.AddNewImage")));
            this.nav_PLKartice.AddNewToolTip = "Add New";
            this.nav_PLKartice.ApplyImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.ApplyImage")));
            this.nav_PLKartice.ApplyToolTip = "Apply Changes";
            this.nav_PLKartice.CancelImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.CancelImage")));
            this.nav_PLKartice.CancelToolTip = "Cancel Changes";
            this.nav_PLKartice.DataSource = this.bsKartice;
            this.nav_PLKartice.DeleteImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.DeleteImage")));
            this.nav_PLKartice.DeleteToolTip = "Delete";
            this.nav_PLKartice.MoveFirstImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.MoveFirstImage")));
            this.nav_PLKartice.MoveFirstToolTip = "Move First";
            this.nav_PLKartice.MoveLastImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.MoveLastImage")));
            this.nav_PLKartice.MoveLastToolTip = "Move Last";
            this.nav_PLKartice.MoveNextImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.MoveNextImage")));
            this.nav_PLKartice.MoveNextToolTip = "Move Next";
            this.nav_PLKartice.MovePreviousImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.MovePreviousImage")));
            this.nav_PLKartice.MovePreviousToolTip = "Move Previous";
            this.nav_PLKartice.Name = "nav_PLKartice";
            this.nav_PLKartice.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.nav_PLKartice.ReloadImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.ReloadImage")));
            this.nav_PLKartice.ReloadToolTip = "Reload Data";
            this.nav_PLKartice.SaveImage = ((System.Drawing.Image)(resources.GetObject("nav_PLKartice.SaveImage")));
            this.nav_PLKartice.SaveToolTip = "Save Data";
            // 
            // sepLine1
            // 
            this.sepLine1.Height = 11;
            this.sepLine1.Name = "sepLine1";
            this.sepLine1.Width = 333;
            // 
            // lblPosTerminal1
            // 
            this.lblPosTerminal1.Name = "lblPosTerminal1";
            this.lblPosTerminal1.Text = "P&os Terminal:";
            this.lblPosTerminal1.Width = 77;
            // 
            // numPosTerminal1
            // 
            this.numPosTerminal1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsKartice, "PosTerminal", true));
            this.numPosTerminal1.Format = "0";
            this.numPosTerminal1.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numPosTerminal1.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numPosTerminal1.Name = "numPosTerminal1";
            this.numPosTerminal1.ReadOnly = true;
            this.numPosTerminal1.ShowSpinButtons = false;
            this.numPosTerminal1.TabStop = false;
            // 
            // lblCardID
            // 
            this.lblCardID.Name = "lblCardID";
            this.lblCardID.Text = "Šifra &Kartice:";
            this.lblCardID.Width = 77;
            // 
            // numCardID
            // 
            this.numCardID.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsKartice, "CardId", true));
            this.numCardID.Format = "0";
            this.numCardID.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numCardID.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numCardID.Name = "numCardID";
            // 
            // lblNaziv
            // 
            this.lblNaziv.Name = "lblNaziv";
            this.lblNaziv.Text = "&Naziv:";
            this.lblNaziv.Width = 77;
            // 
            // txtNaziv
            // 
            this.txtNaziv.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsKartice, "Naziv", true));
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Width = 200;
            // 
            // lblPartner1
            // 
            this.lblPartner1.Name = "lblPartner1";
            this.lblPartner1.Text = "Pa&rtner:";
            this.lblPartner1.Width = 77;
            // 
            // txtPartner1
            // 
            this.txtPartner1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.bsKartice, "Partner", true));
            this.txtPartner1.Name = "txtPartner1";
            this.txtPartner1.Width = 60;
            // 
            // grdPosTerminali
            // 
            this.grdPosTerminali.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.grdPosTerminali.DataSource = this.bsPosTerminali;
            this.grdPosTerminali.Images.Add(((System.Drawing.Image)(resources.GetObject("grdPosTerminali.Images"))));
            this.grdPosTerminali.Location = new System.Drawing.Point(368, 12);
            this.grdPosTerminali.Name = "grdPosTerminali";
            this.grdPosTerminali.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.grdPosTerminali.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.grdPosTerminali.PreviewInfo.ZoomFactor = 75;
            this.grdPosTerminali.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grdPosTerminali.PrintInfo.PageSettings")));
            this.grdPosTerminali.Size = new System.Drawing.Size(408, 224);
            this.grdPosTerminali.TabIndex = 2;
            this.grdPosTerminali.Text = "c1TrueDBGrid1";
            this.grdPosTerminali.PropBag = (resources.GetString("grdPosTerminali.PropBag"));
            // 
            // grdKartice
            // 
            this.grdKartice.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right));
            this.grdKartice.CaptionHeight = 35;
            this.grdKartice.DataSource = this.bsKartice;
            this.grdKartice.Images.Add(((System.Drawing.Image)(resources.GetObject("grdKartice.Images"))));
            this.grdKartice.Location = new System.Drawing.Point(368, 242);
            this.grdKartice.Name = "grdKartice";
            this.grdKartice.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.grdKartice.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.grdKartice.PreviewInfo.ZoomFactor = 75;
            this.grdKartice.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grdKartice.PrintInfo.PageSettings")));
            this.grdKartice.Size = new System.Drawing.Size(407, 203);
            this.grdKartice.TabIndex = 3;
            this.grdKartice.Text = "c1TrueDBGrid2";
            this.grdKartice.PropBag = (resources.GetString("grdKartice.PropBag"));
            // 
            // bsKartice
            // 
            this.bsKartice.DataSource = this.bsPosTerminali;
            // 
            // FormKartice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 458);
            this.Controls.Add(this.grdKartice);
            this.Controls.Add(this.grdPosTerminali);
            this.Controls.Add(this.c1InputPanel2);
            this.Controls.Add(this.c1InputPanel1);
            this.Name = "FormKartice";
            this.Text = "Platne Kartice";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormKartice_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsPosTerminali)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPosTerminali)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdKartice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsKartice)).EndInit();
            this.ResumeLayout(false);
        }
        private BindingSource bsPosTerminali;
        private BindingSource bsKartice;
        #endregion        
    }
}
