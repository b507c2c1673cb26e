/*
 * Dialog that reads the fiscal printer's current tax rates into eight bound text boxes and sends
 * edited rates back. Kasa1 must be set before the form loads; while it is null, loading and both
 * buttons do nothing. Reading replaces the TrenPorez object shown by the binding source, and
 * sending writes that same object, so edits in the boxes reach PostaviStope through data binding.
 * Errors are shown in a message box, not rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZaltaRio.FP
{
    public class FormPoreskeStope : System.Windows.Forms.Form 
    {
        private Kasa _kasa;
        private TrenPorez _trenPorez;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource trenPorezBindingSource;
        private TextBox taxATextBox;
        private TextBox taxBTextBox;
        private TextBox taxCTextBox;
        private TextBox taxDTextBox;
        private TextBox taxETextBox;
        private TextBox taxFTextBox;
        private TextBox taxGTextBox;
        private TextBox taxHTextBox;
        private Button btnProcitaj;
        private Button btnPosalji;
        private Button btnIzlaz;
        private Label label1;

        public Kasa Kasa1
        {
            get { return _kasa; }
            set
            {
                _kasa = value;
            }
        }

        public FormPoreskeStope()
        {
            InitializeComponent();
        }

        private void FormPoreskeStope_Load(object sender, EventArgs e)
        {
            ProcitajStope();
        }

        private void ProcitajStope()
        {
            try
            {
                if (_kasa != null)
                {
                    _trenPorez = _kasa.TrenPorez();
                    // A TaxA of 0 triggers one retry after 120 ms, and the second result is kept
                    // whatever it holds.
                    if (_trenPorez.TaxA == 0)
                    {
                        System.Threading.Thread.Sleep(120);
                        _trenPorez = _kasa.TrenPorez();
                    }
                    // Setting the object as DataSource refreshes all eight bound text boxes at
                    // once.
                    trenPorezBindingSource.DataSource = _trenPorez;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška kod čitanja stopa iz FP: " + ex.Message);
            }
        }

        private void PostaviStope()
        {
            try
            {
                if (_kasa != null)
                {
                    // The bool result only changes label1's text, which replaces the warning shown
                    // there when the form opens.
                    if (_kasa.PostaviStope(_trenPorez))
                    {
                        label1.Text = "Poreske stope postavljene";
                    } else
                    {
                        label1.Text = "Poreske stope NISU PRAVILNO POSTAVLJENE!!!";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška kod postavljanja novih stopa u FP: " + ex.Message);
            }
        }

        private void btnProcitaj_Click(object sender, EventArgs e)
        {
            ProcitajStope();
        }

        private void btnPosalji_Click(object sender, EventArgs e)
        {
            PostaviStope();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source starts with the TrenPorez type as its DataSource, so the TaxA–TaxH
        /// bindings resolve before a real object is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trenPorezBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.taxATextBox = new System.Windows.Forms.TextBox();
            this.taxBTextBox = new System.Windows.Forms.TextBox();
            this.taxCTextBox = new System.Windows.Forms.TextBox();
            this.taxDTextBox = new System.Windows.Forms.TextBox();
            this.taxETextBox = new System.Windows.Forms.TextBox();
            this.taxFTextBox = new System.Windows.Forms.TextBox();
            this.taxGTextBox = new System.Windows.Forms.TextBox();
            this.taxHTextBox = new System.Windows.Forms.TextBox();
            this.btnProcitaj = new System.Windows.Forms.Button();
            this.btnPosalji = new System.Windows.Forms.Button();
            this.btnIzlaz = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            Label taxALabel;
            Label taxBLabel;
            Label taxCLabel;
            Label taxDLabel;
            Label taxELabel;
            Label taxFLabel;
            Label taxGLabel;
            Label taxHLabel;
            ((System.ComponentModel.ISupportInitialize)(this.trenPorezBindingSource)).BeginInit();
            this.SuspendLayout();
            this.trenPorezBindingSource.DataSource = typeof(ZaltaRio.FP.TrenPorez);
            taxALabel = new Label();
            taxALabel.AutoSize = true;
            taxALabel.Location = new System.Drawing.Point(31, 41);
            taxALabel.Name = "taxALabel";
            taxALabel.Size = new System.Drawing.Size(38, 13);
            taxALabel.TabIndex = 3;
            taxALabel.Text = "Tax A:";
            this.taxATextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxA", true));
            this.taxATextBox.Location = new System.Drawing.Point(91, 38);
            this.taxATextBox.Name = "taxATextBox";
            this.taxATextBox.Size = new System.Drawing.Size(100, 20);
            this.taxATextBox.TabIndex = 4;
            taxBLabel = new Label();
            taxBLabel.AutoSize = true;
            taxBLabel.Location = new System.Drawing.Point(31, 67);
            taxBLabel.Name = "taxBLabel";
            taxBLabel.Size = new System.Drawing.Size(38, 13);
            taxBLabel.TabIndex = 5;
            taxBLabel.Text = "Tax B:";
            this.taxBTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxB", true));
            this.taxBTextBox.Location = new System.Drawing.Point(91, 64);
            this.taxBTextBox.Name = "taxBTextBox";
            this.taxBTextBox.Size = new System.Drawing.Size(100, 20);
            this.taxBTextBox.TabIndex = 6;
            taxCLabel = new Label();
            taxCLabel.AutoSize = true;
            taxCLabel.Location = new System.Drawing.Point(31, 93);
            taxCLabel.Name = "taxCLabel";
            taxCLabel.Size = new System.Drawing.Size(38, 13);
            taxCLabel.TabIndex = 7;
            taxCLabel.Text = "Tax C:";
            this.taxCTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxC", true));
            this.taxCTextBox.Location = new System.Drawing.Point(91, 90);
            this.taxCTextBox.Name = "taxCTextBox";
            this.taxCTextBox.Size = new System.Drawing.Size(100, 20);
            this.taxCTextBox.TabIndex = 8;
            taxDLabel = new Label();
            taxDLabel.AutoSize = true;
            taxDLabel.Location = new System.Drawing.Point(31, 119);
            taxDLabel.Name = "taxDLabel";
            taxDLabel.Size = new System.Drawing.Size(39, 13);
            taxDLabel.TabIndex = 9;
            taxDLabel.Text = "Tax D:";
            this.taxDTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxD", true));
            this.taxDTextBox.Location = new System.Drawing.Point(91, 116);
            this.taxDTextBox.Name = "taxDTextBox";
            this.taxDTextBox.Size = new System.Drawing.Size(100, 20);
            this.taxDTextBox.TabIndex = 10;
            taxELabel = new Label();
            taxELabel.AutoSize = true;
            taxELabel.Location = new System.Drawing.Point(31, 145);
            taxELabel.Name = "taxELabel";
            taxELabel.Size = new System.Drawing.Size(38, 13);
            taxELabel.TabIndex = 11;
            taxELabel.Text = "Tax E:";
            this.taxETextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxE", true));
            this.taxETextBox.Location = new System.Drawing.Point(91, 142);
            this.taxETextBox.Name = "taxETextBox";
            this.taxETextBox.Size = new System.Drawing.Size(100, 20);
            this.taxETextBox.TabIndex = 12;
            taxFLabel = new Label();
            taxFLabel.AutoSize = true;
            taxFLabel.Location = new System.Drawing.Point(31, 171);
            taxFLabel.Name = "taxFLabel";
            taxFLabel.Size = new System.Drawing.Size(37, 13);
            taxFLabel.TabIndex = 13;
            taxFLabel.Text = "Tax F:";
            this.taxFTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxF", true));
            this.taxFTextBox.Location = new System.Drawing.Point(91, 168);
            this.taxFTextBox.Name = "taxFTextBox";
            this.taxFTextBox.Size = new System.Drawing.Size(100, 20);
            this.taxFTextBox.TabIndex = 14;
            taxGLabel = new Label();
            taxGLabel.AutoSize = true;
            taxGLabel.Location = new System.Drawing.Point(31, 197);
            taxGLabel.Name = "taxGLabel";
            taxGLabel.Size = new System.Drawing.Size(39, 13);
            taxGLabel.TabIndex = 15;
            taxGLabel.Text = "Tax G:";
            this.taxGTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxG", true));
            this.taxGTextBox.Location = new System.Drawing.Point(91, 194);
            this.taxGTextBox.Name = "taxGTextBox";
            this.taxGTextBox.Size = new System.Drawing.Size(100, 20);
            this.taxGTextBox.TabIndex = 16;
            taxHLabel = new Label();
            taxHLabel.AutoSize = true;
            taxHLabel.Location = new System.Drawing.Point(31, 223);
            taxHLabel.Name = "taxHLabel";
            taxHLabel.Size = new System.Drawing.Size(39, 13);
            taxHLabel.TabIndex = 17;
            taxHLabel.Text = "Tax H:";
            this.taxHTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.trenPorezBindingSource, "TaxH", true));
            this.taxHTextBox.Location = new System.Drawing.Point(91, 220);
            this.taxHTextBox.Name = "taxHTextBox";
            this.taxHTextBox.Size = new System.Drawing.Size(100, 20);
            this.taxHTextBox.TabIndex = 18;
            this.btnProcitaj.Location = new System.Drawing.Point(243, 38);
            this.btnProcitaj.Name = "btnProcitaj";
            this.btnProcitaj.Size = new System.Drawing.Size(152, 35);
            this.btnProcitaj.TabIndex = 19;
            this.btnProcitaj.Text = "Pročitaj iz FP";
            this.btnProcitaj.UseVisualStyleBackColor = true;
            this.btnProcitaj.Click += new System.EventHandler(this.btnProcitaj_Click);
            this.btnPosalji.Location = new System.Drawing.Point(243, 82);
            this.btnPosalji.Name = "btnPosalji";
            this.btnPosalji.Size = new System.Drawing.Size(152, 35);
            this.btnPosalji.TabIndex = 20;
            this.btnPosalji.Text = "Postavi Nove stope";
            this.btnPosalji.UseVisualStyleBackColor = true;
            this.btnPosalji.Click += new System.EventHandler(this.btnPosalji_Click);
            this.btnIzlaz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnIzlaz.Location = new System.Drawing.Point(243, 246);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new System.Drawing.Size(152, 35);
            this.btnIzlaz.TabIndex = 21;
            this.btnIzlaz.Text = "Izlaz";
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(243, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 114);
            this.label1.TabIndex = 22;
            this.label1.Text = "Napomena: \r\nPosle postavljanja novih stopa poreza SVI ARTIKLI iz fiskalnog štampača se brišu tako da morate ponovo napuniti FP!";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnIzlaz;
            this.ClientSize = new System.Drawing.Size(407, 293);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnPosalji);
            this.Controls.Add(this.btnProcitaj);
            this.Controls.Add(taxALabel);
            this.Controls.Add(this.taxATextBox);
            this.Controls.Add(taxBLabel);
            this.Controls.Add(this.taxBTextBox);
            this.Controls.Add(taxCLabel);
            this.Controls.Add(this.taxCTextBox);
            this.Controls.Add(taxDLabel);
            this.Controls.Add(this.taxDTextBox);
            this.Controls.Add(taxELabel);
            this.Controls.Add(this.taxETextBox);
            this.Controls.Add(taxFLabel);
            this.Controls.Add(this.taxFTextBox);
            this.Controls.Add(taxGLabel);
            this.Controls.Add(this.taxGTextBox);
            this.Controls.Add(taxHLabel);
            this.Controls.Add(this.taxHTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPoreskeStope";
            this.Text = "Unos Izmena Poreskih Stopa";
            this.Load += new System.EventHandler(this.FormPoreskeStope_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trenPorezBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
