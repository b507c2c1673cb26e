namespace ZaltaRio.Forme
{
    partial class FormJurnal {
        private System.ComponentModel.IContainer components;
        private C1.Win.C1InputPanel.C1InputPanel c1InputPanel1;
        private System.Windows.Forms.BindingSource jurnalStampaBindingSource;
        private C1.Win.C1InputPanel.InputGroupHeader hdrJurnalStampa;
        private C1.Win.C1InputPanel.InputLabel lblZakljucenje;
        private C1.Win.C1InputPanel.InputNumericBox numZakljucenje;
        private C1.Win.C1InputPanel.InputLabel lblDokumentOd;
        private C1.Win.C1InputPanel.InputNumericBox numDokumentOd;
        private C1.Win.C1InputPanel.InputLabel lblDokumentDo;
        private C1.Win.C1InputPanel.InputNumericBox numDokumentDo;
        private C1.Win.C1InputPanel.InputCheckBox chkKondenzovano;
        private C1.Win.C1InputPanel.InputButton btnStampa;
        private C1.Win.C1InputPanel.InputLabel inputLabel1;
        private C1.Win.C1InputPanel.InputDatePicker inputDatePicker1;
        private C1.Win.C1InputPanel.InputLabel inputLabel2;
        private C1.Win.C1InputPanel.InputDatePicker inputDatePicker2;
        private C1.Win.C1InputPanel.InputLabel inputLabel3;
        private C1.Win.C1InputPanel.InputCheckBox inputCheckBox1;
        private System.Windows.Forms.TextBox txtStatus;
        private C1.Win.C1InputPanel.C1InputPanel c1InputPanel2;
        private System.Windows.Forms.BindingSource jurnalInfoBindingSource;
        private C1.Win.C1InputPanel.InputGroupHeader hdrJurnalInfo;
        private C1.Win.C1InputPanel.InputLabel lblFlag;
        private C1.Win.C1InputPanel.InputTextBox txtFlag;
        private C1.Win.C1InputPanel.InputLabel lblTotal;
        private C1.Win.C1InputPanel.InputNumericBox numTotal;
        private C1.Win.C1InputPanel.InputLabel lblUsed;
        private C1.Win.C1InputPanel.InputNumericBox numUsed;
        private C1.Win.C1InputPanel.InputLabel lblPrvoZakljucenje;
        private C1.Win.C1InputPanel.InputNumericBox numPrvoZakljucenje;
        private C1.Win.C1InputPanel.InputLabel lblPoslednjeZakljucenje;
        private C1.Win.C1InputPanel.InputNumericBox numPoslednjeZakljucenje;
        private C1.Win.C1InputPanel.InputLabel lblPrviDokument;
        private C1.Win.C1InputPanel.InputNumericBox numPrviDokument;
        private C1.Win.C1InputPanel.InputLabel lblPoslednjiDokument;
        private C1.Win.C1InputPanel.InputNumericBox numPoslednjiDokument;
        private C1.Win.C1InputPanel.InputButton btnProcitajInfo;
        private C1.Win.C1InputPanel.InputButton btnCitajZurnal;
        private C1.Win.C1InputPanel.InputButton btnSnimiJurnal;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.c1InputPanel1 = new C1.Win.C1InputPanel.C1InputPanel();
			this.jurnalStampaBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.hdrJurnalStampa = new C1.Win.C1InputPanel.InputGroupHeader();
			this.inputLabel1 = new C1.Win.C1InputPanel.InputLabel();
			this.inputDatePicker1 = new C1.Win.C1InputPanel.InputDatePicker();
			this.inputLabel2 = new C1.Win.C1InputPanel.InputLabel();
			this.inputDatePicker2 = new C1.Win.C1InputPanel.InputDatePicker();
			this.inputLabel3 = new C1.Win.C1InputPanel.InputLabel();
			this.lblZakljucenje = new C1.Win.C1InputPanel.InputLabel();
			this.numZakljucenje = new C1.Win.C1InputPanel.InputNumericBox();
			this.lblDokumentOd = new C1.Win.C1InputPanel.InputLabel();
			this.numDokumentOd = new C1.Win.C1InputPanel.InputNumericBox();
			this.lblDokumentDo = new C1.Win.C1InputPanel.InputLabel();
			this.numDokumentDo = new C1.Win.C1InputPanel.InputNumericBox();
			this.inputCheckBox1 = new C1.Win.C1InputPanel.InputCheckBox();
			this.chkKondenzovano = new C1.Win.C1InputPanel.InputCheckBox();
			this.btnStampa = new C1.Win.C1InputPanel.InputButton();
			this.btnCitajZurnal = new C1.Win.C1InputPanel.InputButton();
			this.btnSnimiJurnal = new C1.Win.C1InputPanel.InputButton();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.c1InputPanel2 = new C1.Win.C1InputPanel.C1InputPanel();
			this.jurnalInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.hdrJurnalInfo = new C1.Win.C1InputPanel.InputGroupHeader();
			this.lblFlag = new C1.Win.C1InputPanel.InputLabel();
			this.txtFlag = new C1.Win.C1InputPanel.InputTextBox();
			this.lblTotal = new C1.Win.C1InputPanel.InputLabel();
			this.numTotal = new C1.Win.C1InputPanel.InputNumericBox();
			this.lblUsed = new C1.Win.C1InputPanel.InputLabel();
			this.numUsed = new C1.Win.C1InputPanel.InputNumericBox();
			this.lblPrvoZakljucenje = new C1.Win.C1InputPanel.InputLabel();
			this.numPrvoZakljucenje = new C1.Win.C1InputPanel.InputNumericBox();
			this.lblPoslednjeZakljucenje = new C1.Win.C1InputPanel.InputLabel();
			this.numPoslednjeZakljucenje = new C1.Win.C1InputPanel.InputNumericBox();
			this.lblPrviDokument = new C1.Win.C1InputPanel.InputLabel();
			this.numPrviDokument = new C1.Win.C1InputPanel.InputNumericBox();
			this.lblPoslednjiDokument = new C1.Win.C1InputPanel.InputLabel();
			this.numPoslednjiDokument = new C1.Win.C1InputPanel.InputNumericBox();
			this.btnProcitajInfo = new C1.Win.C1InputPanel.InputButton();
			((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.jurnalStampaBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1InputPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.jurnalInfoBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// c1InputPanel1
			// 
			this.c1InputPanel1.DataSource = this.jurnalStampaBindingSource;
			this.c1InputPanel1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.c1InputPanel1.Items.AddRange(new C1.Win.C1InputPanel.InputComponent[] {
								this.hdrJurnalStampa,
								this.inputLabel1,
								this.inputDatePicker1,
								this.inputLabel2,
								this.inputDatePicker2,
								this.inputLabel3,
								this.lblZakljucenje,
								this.numZakljucenje,
								this.lblDokumentOd,
								this.numDokumentOd,
								this.lblDokumentDo,
								this.numDokumentDo,
								this.inputCheckBox1,
								this.chkKondenzovano,
								this.btnStampa,
								this.btnCitajZurnal,
								this.btnSnimiJurnal});
			this.c1InputPanel1.Location = new System.Drawing.Point(12, 12);
			this.c1InputPanel1.Name = "c1InputPanel1";
			this.c1InputPanel1.Size = new System.Drawing.Size(424, 187);
			this.c1InputPanel1.TabIndex = 0;
			this.c1InputPanel1.VisualStyle = C1.Win.C1InputPanel.VisualStyle.Windows7;
			// 
			// jurnalStampaBindingSource
			// 
			this.jurnalStampaBindingSource.DataSource = typeof(ZaltaRio.FP.FP1000.JurnalStampa);
			// 
			// hdrJurnalStampa
			// 
			this.hdrJurnalStampa.Name = "hdrJurnalStampa";
			this.hdrJurnalStampa.Text = "Štampa Žurnal";
			// 
			// inputLabel1
			// 
			this.inputLabel1.Name = "inputLabel1";
			this.inputLabel1.Text = "Od Datuma:";
			this.inputLabel1.Width = 83;
			// 
			// inputDatePicker1
			// 
			this.inputDatePicker1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalStampaBindingSource, "DatumOd", true));
			this.inputDatePicker1.Name = "inputDatePicker1";
			// 
			// inputLabel2
			// 
			this.inputLabel2.Name = "inputLabel2";
			this.inputLabel2.Text = "Do Datuma:";
			this.inputLabel2.Width = 83;
			// 
			// inputDatePicker2
			// 
			this.inputDatePicker2.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalStampaBindingSource, "DatumDo", true));
			this.inputDatePicker2.Name = "inputDatePicker2";
			// 
			// inputLabel3
			// 
			this.inputLabel3.Break = C1.Win.C1InputPanel.BreakType.Row;
			this.inputLabel3.Name = "inputLabel3";
			this.inputLabel3.Text = "ili po zaključenju i broju dokumenta";
			this.inputLabel3.Width = 193;
			// 
			// lblZakljucenje
			// 
			this.lblZakljucenje.Name = "lblZakljucenje";
			this.lblZakljucenje.Text = "&Zaključenje:";
			this.lblZakljucenje.Width = 83;
			// 
			// numZakljucenje
			// 
			this.numZakljucenje.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalStampaBindingSource, "Zakljucenje", true));
			this.numZakljucenje.Format = "n0";
			this.numZakljucenje.Maximum = new decimal(new int[] {
                                                2000,
                                                0,
                                                0,
                                                0});
			this.numZakljucenje.Name = "numZakljucenje";
			this.numZakljucenje.ShowSpinButtons = false;
			// 
			// lblDokumentOd
			// 
			this.lblDokumentOd.Name = "lblDokumentOd";
			this.lblDokumentOd.Text = "&Dokument Od:";
			this.lblDokumentOd.Width = 83;
			// 
			// numDokumentOd
			// 
			this.numDokumentOd.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalStampaBindingSource, "DokumentOd", true));
			this.numDokumentOd.Format = "n0";
			this.numDokumentOd.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numDokumentOd.Name = "numDokumentOd";
			this.numDokumentOd.ShowSpinButtons = false;
			// 
			// lblDokumentDo
			// 
			this.lblDokumentDo.Name = "lblDokumentDo";
			this.lblDokumentDo.Text = "D&okument Do:";
			this.lblDokumentDo.Width = 83;
			// 
			// numDokumentDo
			// 
			this.numDokumentDo.Break = C1.Win.C1InputPanel.BreakType.Column;
			this.numDokumentDo.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalStampaBindingSource, "DokumentDo", true));
			this.numDokumentDo.Format = "n0";
			this.numDokumentDo.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numDokumentDo.Name = "numDokumentDo";
			this.numDokumentDo.ShowSpinButtons = false;
			// 
			// inputCheckBox1
			// 
			this.inputCheckBox1.Break = C1.Win.C1InputPanel.BreakType.Column;
			this.inputCheckBox1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalStampaBindingSource, "Datumi", true));
			this.inputCheckBox1.Name = "inputCheckBox1";
			this.inputCheckBox1.Text = "&Po Datumu";
			// 
			// chkKondenzovano
			// 
			this.chkKondenzovano.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalStampaBindingSource, "Kondenzovano", true));
			this.chkKondenzovano.Name = "chkKondenzovano";
			this.chkKondenzovano.Text = "&Kondenzovano";
			// 
			// btnStampa
			// 
			this.btnStampa.Image = global::ZaltaRio.Properties.Resources.fp550_33x40;
			this.btnStampa.Name = "btnStampa";
			this.btnStampa.Text = "Štampa";
			this.btnStampa.ToolTipText = "Štampa žurnal na fiskalni štampač";
			this.btnStampa.Width = 104;
			this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
			// 
			// btnCitajZurnal
			// 
			this.btnCitajZurnal.Image = global::ZaltaRio.Properties.Resources.fp550_33x40;
			this.btnCitajZurnal.Name = "btnCitajZurnal";
			this.btnCitajZurnal.Text = "Čitaj Žurnal";
			this.btnCitajZurnal.ToolTipText = "Čitaj Žurnal iz štampača i snimi ga kao fajl";
			this.btnCitajZurnal.Width = 104;
			this.btnCitajZurnal.Click += new System.EventHandler(this.btnCitajZurnal_Click);
			// 
			// btnSnimiJurnal
			// 
			this.btnSnimiJurnal.Enabled = false;
			this.btnSnimiJurnal.Image = global::ZaltaRio.Properties.Resources.CopyHS;
			this.btnSnimiJurnal.Name = "btnSnimiJurnal";
			this.btnSnimiJurnal.Text = "Snimi";
			this.btnSnimiJurnal.ToolTipText = "Snimi Jurnal u tekstualni fajl";
			this.btnSnimiJurnal.Width = 101;
			this.btnSnimiJurnal.Click += new System.EventHandler(this.btnSnimiJurnal_Click);
			// 
			// txtStatus
			// 
			this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtStatus.BackColor = System.Drawing.Color.White;
			this.txtStatus.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtStatus.Location = new System.Drawing.Point(442, 12);
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtStatus.Size = new System.Drawing.Size(424, 403);
			this.txtStatus.TabIndex = 1;
			// 
			// c1InputPanel2
			// 
			this.c1InputPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.c1InputPanel2.DataSource = this.jurnalInfoBindingSource;
			this.c1InputPanel2.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.c1InputPanel2.Items.AddRange(new C1.Win.C1InputPanel.InputComponent[] {
								this.hdrJurnalInfo,
								this.lblFlag,
								this.txtFlag,
								this.lblTotal,
								this.numTotal,
								this.lblUsed,
								this.numUsed,
								this.lblPrvoZakljucenje,
								this.numPrvoZakljucenje,
								this.lblPoslednjeZakljucenje,
								this.numPoslednjeZakljucenje,
								this.lblPrviDokument,
								this.numPrviDokument,
								this.lblPoslednjiDokument,
								this.numPoslednjiDokument,
								this.btnProcitajInfo});
			this.c1InputPanel2.Location = new System.Drawing.Point(12, 205);
			this.c1InputPanel2.Name = "c1InputPanel2";
			this.c1InputPanel2.Size = new System.Drawing.Size(424, 210);
			this.c1InputPanel2.TabIndex = 2;
			this.c1InputPanel2.VisualStyle = C1.Win.C1InputPanel.VisualStyle.Windows7;
			// 
			// jurnalInfoBindingSource
			// 
			this.jurnalInfoBindingSource.DataSource = typeof(ZaltaRio.FP.FP1000.JurnalInfo);
			// 
			// hdrJurnalInfo
			// 
			this.hdrJurnalInfo.Name = "hdrJurnalInfo";
			this.hdrJurnalInfo.Text = "&JurnalInfo";
			// 
			// lblFlag
			// 
			this.lblFlag.Name = "lblFlag";
			this.lblFlag.Text = "&Flag:";
			this.lblFlag.Width = 122;
			// 
			// txtFlag
			// 
			this.txtFlag.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalInfoBindingSource, "Flag", true));
			this.txtFlag.Name = "txtFlag";
			this.txtFlag.Width = 97;
			// 
			// lblTotal
			// 
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Text = "&Total:";
			this.lblTotal.Width = 122;
			// 
			// numTotal
			// 
			this.numTotal.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalInfoBindingSource, "Total", true));
			this.numTotal.Format = "0";
			this.numTotal.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numTotal.Minimum = new decimal(new int[] {
                                                -2147483648,
                                                0,
                                                0,
                                                -2147483648});
			this.numTotal.Name = "numTotal";
			// 
			// lblUsed
			// 
			this.lblUsed.Name = "lblUsed";
			this.lblUsed.Text = "&Used:";
			this.lblUsed.Width = 122;
			// 
			// numUsed
			// 
			this.numUsed.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalInfoBindingSource, "Used", true));
			this.numUsed.Format = "0";
			this.numUsed.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numUsed.Minimum = new decimal(new int[] {
                                                -2147483648,
                                                0,
                                                0,
                                                -2147483648});
			this.numUsed.Name = "numUsed";
			// 
			// lblPrvoZakljucenje
			// 
			this.lblPrvoZakljucenje.Name = "lblPrvoZakljucenje";
			this.lblPrvoZakljucenje.Text = "P&rvo Zakljucenje:";
			this.lblPrvoZakljucenje.Width = 122;
			// 
			// numPrvoZakljucenje
			// 
			this.numPrvoZakljucenje.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalInfoBindingSource, "PrvoZakljucenje", true));
			this.numPrvoZakljucenje.Format = "0";
			this.numPrvoZakljucenje.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numPrvoZakljucenje.Minimum = new decimal(new int[] {
                                                -2147483648,
                                                0,
                                                0,
                                                -2147483648});
			this.numPrvoZakljucenje.Name = "numPrvoZakljucenje";
			// 
			// lblPoslednjeZakljucenje
			// 
			this.lblPoslednjeZakljucenje.Name = "lblPoslednjeZakljucenje";
			this.lblPoslednjeZakljucenje.Text = "Po&slednje Zakljucenje:";
			this.lblPoslednjeZakljucenje.Width = 122;
			// 
			// numPoslednjeZakljucenje
			// 
			this.numPoslednjeZakljucenje.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalInfoBindingSource, "PoslednjeZakljucenje", true));
			this.numPoslednjeZakljucenje.Format = "0";
			this.numPoslednjeZakljucenje.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numPoslednjeZakljucenje.Minimum = new decimal(new int[] {
                                                -2147483648,
                                                0,
                                                0,
                                                -2147483648});
			this.numPoslednjeZakljucenje.Name = "numPoslednjeZakljucenje";
			// 
			// lblPrviDokument
			// 
			this.lblPrviDokument.Name = "lblPrviDokument";
			this.lblPrviDokument.Text = "Pr&vi Dokument:";
			this.lblPrviDokument.Width = 122;
			// 
			// numPrviDokument
			// 
			this.numPrviDokument.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalInfoBindingSource, "PrviDokument", true));
			this.numPrviDokument.Format = "0";
			this.numPrviDokument.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numPrviDokument.Minimum = new decimal(new int[] {
                                                -2147483648,
                                                0,
                                                0,
                                                -2147483648});
			this.numPrviDokument.Name = "numPrviDokument";
			// 
			// lblPoslednjiDokument
			// 
			this.lblPoslednjiDokument.Name = "lblPoslednjiDokument";
			this.lblPoslednjiDokument.Text = "Pos&lednji Dokument:";
			this.lblPoslednjiDokument.Width = 122;
			// 
			// numPoslednjiDokument
			// 
			this.numPoslednjiDokument.Break = C1.Win.C1InputPanel.BreakType.Column;
			this.numPoslednjiDokument.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.jurnalInfoBindingSource, "PoslednjiDokument", true));
			this.numPoslednjiDokument.Format = "0";
			this.numPoslednjiDokument.Maximum = new decimal(new int[] {
                                                2147483647,
                                                0,
                                                0,
                                                0});
			this.numPoslednjiDokument.Minimum = new decimal(new int[] {
                                                -2147483648,
                                                0,
                                                0,
                                                -2147483648});
			this.numPoslednjiDokument.Name = "numPoslednjiDokument";
			// 
			// btnProcitajInfo
			// 
			this.btnProcitajInfo.Image = global::ZaltaRio.Properties.Resources.fp550_33x40;
			this.btnProcitajInfo.Name = "btnProcitajInfo";
			this.btnProcitajInfo.Text = "Pročitaj";
			this.btnProcitajInfo.ToolTipText = "Pročitaj Informacije o žurnalu iz FP";
			this.btnProcitajInfo.Width = 127;
			this.btnProcitajInfo.Click += new System.EventHandler(this.btnProcitajInfo_Click);
			// 
			// FormJurnal
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(872, 415);
			this.Controls.Add(this.c1InputPanel2);
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.c1InputPanel1);
			this.Name = "FormJurnal";
			this.Text = "Žurnal";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormJurnal_FormClosing);
			this.Load += new System.EventHandler(this.FormJurnal_Load);
			((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.jurnalStampaBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1InputPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.jurnalInfoBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
