namespace ZaltaRio
{
	partial class FormKasaEf
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerSlobodnaKasa = new System.Windows.Forms.Timer(this.components);
			this.timerUnos = new System.Windows.Forms.Timer(this.components);
			this.dvStavke = new System.Windows.Forms.BindingSource(this.components);
			this.lblNaziv = new System.Windows.Forms.Label();
			this.ArtikalTextBox = new C1.Win.C1Input.C1TextBox();
			this.KolicinaTextBox = new C1.Win.C1Input.C1TextBox();
			this.PopustTextBox = new C1.Win.C1Input.C1TextBox();
			this.CijenaTextBox = new C1.Win.C1Input.C1TextBox();
			this.grdKasa = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.colSifra = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colNaziv = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colKolicina = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCena = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRabat = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colIznos = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStorno = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.grdArtikli = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
			this.lblTotal = new System.Windows.Forms.Label();
			this.cmdStornoStavke = new System.Windows.Forms.Button();
			this.cmdStorno = new System.Windows.Forms.Button();
			this.cmdGotovina = new System.Windows.Forms.Button();
			this.txtPoruka = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dvStavke)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdKasa)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdArtikli)).BeginInit();
			this.SuspendLayout();
			// 
			// timerSlobodnaKasa
			// 
			this.timerSlobodnaKasa.Interval = 60000;
			this.timerSlobodnaKasa.Tick += new System.EventHandler(this.timerSlobodnaKasa_Tick);
			// 
			// timerUnos
			// 
			this.timerUnos.Interval = 200;
			this.timerUnos.Tick += new System.EventHandler(this.timerUnos_Tick);
			// 
			// dvStavke
			// 
			this.dvStavke.DataSource = typeof(ZaltaRio.Data.ViewModel.KasaFpStavkaViewModel);
			// 
			// lblNaziv
			// 
			this.lblNaziv.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.lblNaziv.Location = new System.Drawing.Point(12, 9);
			this.lblNaziv.Name = "lblNaziv";
			this.lblNaziv.Size = new System.Drawing.Size(1000, 32);
			// 
			// ArtikalTextBox
			// 
			this.ArtikalTextBox.Font = new System.Drawing.Font("Arial", 14F);
			this.ArtikalTextBox.Location = new System.Drawing.Point(12, 48);
			this.ArtikalTextBox.Name = "ArtikalTextBox";
			this.ArtikalTextBox.Size = new System.Drawing.Size(200, 29);
			this.ArtikalTextBox.TabIndex = 0;
			this.ArtikalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ArtikalTextBox_KeyDown);
			// 
			// KolicinaTextBox
			// 
			this.KolicinaTextBox.DataType = typeof(decimal);
			this.KolicinaTextBox.Font = new System.Drawing.Font("Arial", 14F);
			this.KolicinaTextBox.Location = new System.Drawing.Point(224, 48);
			this.KolicinaTextBox.Name = "KolicinaTextBox";
			this.KolicinaTextBox.Size = new System.Drawing.Size(100, 29);
			this.KolicinaTextBox.TabIndex = 1;
			this.KolicinaTextBox.Value = 1;
			this.KolicinaTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.KolicinaTextBox_Validating);
			// 
			// PopustTextBox
			// 
			this.PopustTextBox.DataType = typeof(decimal);
			this.PopustTextBox.Font = new System.Drawing.Font("Arial", 14F);
			this.PopustTextBox.Location = new System.Drawing.Point(336, 48);
			this.PopustTextBox.Name = "PopustTextBox";
			this.PopustTextBox.Size = new System.Drawing.Size(80, 29);
			this.PopustTextBox.TabIndex = 2;
			this.PopustTextBox.Value = 0;
			this.PopustTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.PopustTextBox_Validating);
			// 
			// CijenaTextBox
			// 
			this.CijenaTextBox.DataType = typeof(decimal);
			this.CijenaTextBox.Font = new System.Drawing.Font("Arial", 14F);
			this.CijenaTextBox.Location = new System.Drawing.Point(428, 48);
			this.CijenaTextBox.Name = "CijenaTextBox";
			this.CijenaTextBox.Size = new System.Drawing.Size(120, 29);
			this.CijenaTextBox.TabIndex = 3;
			this.CijenaTextBox.Value = 0;
			// 
			// grdKasa
			// 
			this.grdKasa.AllowUserToAddRows = false;
			this.grdKasa.AllowUserToDeleteRows = false;
			this.grdKasa.AutoGenerateColumns = false;
			this.grdKasa.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.colSifra, this.colNaziv, this.colKolicina, this.colCena, this.colRabat, this.colIznos, this.colStorno});
			this.grdKasa.DataSource = this.dvStavke;
			this.grdKasa.Location = new System.Drawing.Point(12, 88);
			this.grdKasa.MultiSelect = false;
			this.grdKasa.Name = "grdKasa";
			this.grdKasa.ReadOnly = true;
			this.grdKasa.RowHeadersVisible = false;
			this.grdKasa.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdKasa.Size = new System.Drawing.Size(640, 480);
			this.grdKasa.TabIndex = 4;
			this.colSifra.DataPropertyName = "Sifra";
			this.colSifra.HeaderText = "Šifra";
			this.colSifra.Width = 70;
			this.colNaziv.DataPropertyName = "NazivArtikla";
			this.colNaziv.HeaderText = "Naziv";
			this.colNaziv.Width = 220;
			this.colKolicina.DataPropertyName = "Kolicina";
			this.colKolicina.DefaultCellStyle.Format = "N3";
			this.colKolicina.HeaderText = "Količina";
			this.colKolicina.Width = 80;
			this.colCena.DataPropertyName = "Cena";
			this.colCena.DefaultCellStyle.Format = "N2";
			this.colCena.HeaderText = "Cijena";
			this.colCena.Width = 80;
			this.colRabat.DataPropertyName = "Rabat";
			this.colRabat.DefaultCellStyle.Format = "N0";
			this.colRabat.HeaderText = "Popust";
			this.colRabat.Width = 60;
			this.colIznos.DataPropertyName = "Iznos";
			this.colIznos.DefaultCellStyle.Format = "N2";
			this.colIznos.HeaderText = "Iznos";
			this.colIznos.Width = 80;
			this.colStorno.DataPropertyName = "Storno";
			this.colStorno.HeaderText = "Storno";
			this.colStorno.Width = 50;
			// 
			// grdArtikli
			// 
			this.grdArtikli.AllowUserToAddRows = false;
			this.grdArtikli.AllowUserToDeleteRows = false;
			this.grdArtikli.Location = new System.Drawing.Point(664, 88);
			this.grdArtikli.Name = "grdArtikli";
			this.grdArtikli.ReadOnly = true;
			this.grdArtikli.RowHeadersVisible = false;
			this.grdArtikli.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdArtikli.Size = new System.Drawing.Size(348, 480);
			this.grdArtikli.TabIndex = 5;
			// 
			// lblTotal
			// 
			this.lblTotal.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Bold);
			this.lblTotal.Location = new System.Drawing.Point(664, 580);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new System.Drawing.Size(348, 50);
			this.lblTotal.Text = "0.00";
			this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmdStornoStavke
			// 
			this.cmdStornoStavke.Enabled = false;
			this.cmdStornoStavke.Location = new System.Drawing.Point(12, 580);
			this.cmdStornoStavke.Name = "cmdStornoStavke";
			this.cmdStornoStavke.Size = new System.Drawing.Size(150, 50);
			this.cmdStornoStavke.TabStop = false;
			this.cmdStornoStavke.Text = "Storno stavke";
			this.cmdStornoStavke.Click += new System.EventHandler(this.cmdStornoStavke_Click);
			// 
			// cmdStorno
			// 
			this.cmdStorno.Enabled = false;
			this.cmdStorno.Location = new System.Drawing.Point(174, 580);
			this.cmdStorno.Name = "cmdStorno";
			this.cmdStorno.Size = new System.Drawing.Size(150, 50);
			this.cmdStorno.TabStop = false;
			this.cmdStorno.Text = "Storno računa";
			this.cmdStorno.Click += new System.EventHandler(this.cmdStorno_Click);
			// 
			// cmdGotovina
			// 
			this.cmdGotovina.Enabled = false;
			this.cmdGotovina.Location = new System.Drawing.Point(502, 580);
			this.cmdGotovina.Name = "cmdGotovina";
			this.cmdGotovina.Size = new System.Drawing.Size(150, 50);
			this.cmdGotovina.TabStop = false;
			this.cmdGotovina.Text = "Gotovina";
			this.cmdGotovina.Click += new System.EventHandler(this.cmdGotovina_Click);
			// 
			// txtPoruka
			// 
			this.txtPoruka.Location = new System.Drawing.Point(12, 640);
			this.txtPoruka.Name = "txtPoruka";
			this.txtPoruka.ReadOnly = true;
			this.txtPoruka.Size = new System.Drawing.Size(1000, 22);
			this.txtPoruka.TabStop = false;
			// 
			// FormKasaEf
			// 
			this.ClientSize = new System.Drawing.Size(1024, 672);
			this.Controls.Add(this.lblNaziv);
			this.Controls.Add(this.ArtikalTextBox);
			this.Controls.Add(this.KolicinaTextBox);
			this.Controls.Add(this.PopustTextBox);
			this.Controls.Add(this.CijenaTextBox);
			this.Controls.Add(this.grdKasa);
			this.Controls.Add(this.grdArtikli);
			this.Controls.Add(this.lblTotal);
			this.Controls.Add(this.cmdStornoStavke);
			this.Controls.Add(this.cmdStorno);
			this.Controls.Add(this.cmdGotovina);
			this.Controls.Add(this.txtPoruka);
			this.KeyPreview = true;
			this.Name = "FormKasaEf";
			this.Text = "ZaltaRio Kasa";
			this.Load += new System.EventHandler(this.FormKasaEf_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormKasaEf_FormClosed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKasaEf_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.dvStavke)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdKasa)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdArtikli)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Timer timerSlobodnaKasa;
		private System.Windows.Forms.Timer timerUnos;
		private System.Windows.Forms.BindingSource dvStavke;
		private System.Windows.Forms.Label lblNaziv;
		private C1.Win.C1Input.C1TextBox ArtikalTextBox;
		private C1.Win.C1Input.C1TextBox KolicinaTextBox;
		private C1.Win.C1Input.C1TextBox PopustTextBox;
		private C1.Win.C1Input.C1TextBox CijenaTextBox;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdKasa;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSifra;
		private System.Windows.Forms.DataGridViewTextBoxColumn colNaziv;
		private System.Windows.Forms.DataGridViewTextBoxColumn colKolicina;
		private System.Windows.Forms.DataGridViewTextBoxColumn colCena;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRabat;
		private System.Windows.Forms.DataGridViewTextBoxColumn colIznos;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colStorno;
		private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdArtikli;
		private System.Windows.Forms.Label lblTotal;
		private System.Windows.Forms.Button cmdStornoStavke;
		private System.Windows.Forms.Button cmdStorno;
		private System.Windows.Forms.Button cmdGotovina;
		private System.Windows.Forms.TextBox txtPoruka;
	}
}
