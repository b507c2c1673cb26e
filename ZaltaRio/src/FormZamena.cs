/*
 * A modal dialog for exchanging goods on a cash receipt. Prikaz builds a new KasaBlok from the
 * given number, document and date, binds it to the header fields and the line grid, and blocks in
 * ShowDialog. When the cashier leaves the item field, validation resolves the entry by code or
 * barcode into redArt and fills the name and price. The Vraćeno and Uzeto fields set a signed
 * quantity, and Dodaj turns redArt into a new Stavka, clears redArt and refreshes the total. Once
 * the dialog closes, the caller reads the filled receipt through Blok.
 */
using ZaltaRio.Data;
using ZaltaRio.DataAccess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Input;
using C1.Win.C1SuperTooltip;
using C1.Win.C1TrueDBGrid;

namespace ZaltaRio
{
    public class FormZamena : Form
    {
        /// <summary>
        /// Receipt number from Prikaz; it is only passed on to the new KasaBlok.
        /// </summary>
        private int _brojParagonBloka;
        private KasaBlok _blok;
        private KasaUow _repository;
        /// <summary>
        /// Item found by the last successful validation. Dodaj reads it and then clears it.
        /// </summary>
        ArtikliFp redArt;
        /// <summary>
        /// Search window. It is created on the first F3 and reused after that.
        /// </summary>
        ArtikliTrazenje artUnos = null;

        private IContainer components;
        private Panel panel1;
        private C1Label lblArtikal;
        private C1TextBox txtArtikal;
        private C1Label lblNazivArtikla;
        private C1Label c1Label2;
        private C1TextBox txtCena;
        private C1Label c1Label1;
        private C1TextBox txtKolicina;
        private C1Label c1Label3;
        private C1TextBox txtPopust;
        private C1Button btnDodaj;
        private BindingSource kasaBlokBindingSource;
        private TextBox brojTextBox;
        private C1TrueDBGrid c1TrueDBGrid1;
        private BindingSource stavkeBindingSource;
        private TextBox dokumentTextBox;
        private DateTimePicker datumDateTimePicker;
        private C1Label c1Label4;
        private C1TextBox txtTotal;
        private C1Button btnZakljuci;
        private C1Label c1Label6;
        private C1TextBox txtUzeto;
        private C1Label c1Label5;
        private C1TextBox txtVracno;
        private C1SuperTooltip c1SuperTooltip1;
        private C1Button btnCancel;

        /// <summary>
        /// Holds the receipt that Prikaz built, with any lines added before the dialog closed. Each
        /// call to Prikaz replaces it.
        /// </summary>
        public KasaBlok Blok
        {
            get { return _blok; }
            set { _blok = value; }
        }

        public FormZamena()
        {
            InitializeComponent();
        }

        public void Prikaz(int BrojParagonBloka, string Dok, DateTime datum)
        {
            try
            {
                _brojParagonBloka = BrojParagonBloka;
                OtvoriDB();

                // Each call replaces _blok with a new receipt built from the given number and
                // document. The other constructor arguments are fixed.
                _blok = new KasaBlok(_brojParagonBloka, Dok, "0000", 212, 2, "", 0, 0, 0, true);
                _blok.Datum = datum;
                kasaBlokBindingSource.DataSource = _blok;
                // Both binding sources point to the same receipt, and the grid shows its Stavke.
                stavkeBindingSource.DataSource = _blok;
                // Mono's BindingSource drops its DataMember when the source is set again.
                stavkeBindingSource.DataMember = "Stavke";
                
                // Blocks until the dialog is closed.
                ShowDialog();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // otvaranje DB konekcije
        private void OtvoriDB()
        {
            // A new unit of work is made on each Prikaz call. Item validation and the search
            // window both query through it.
            _repository = new KasaUow();
        }

        private void txtArtikal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // -1 means no usable numeric code. This happens when the text is not numeric or does
            // not fit an int, for example a 14-digit barcode, and then only the barcode lookup
            // runs.
            int brUnesen = -1;
            bool bFindArt = false;

            // An empty field passes validation, so the cashier can leave it to close or cancel.
            if (string.IsNullOrWhiteSpace(txtArtikal.Text))
            {
                e.Cancel = false;
                return;
            }

            if (Norvovik.Util.NorvovikStr.IsNumeric(txtArtikal.Text))
            {
                if (!Int32.TryParse(txtArtikal.Text, out brUnesen))
                {
                    brUnesen = -1;
                }
            }

            // Look up by item code first and only then by barcode, so a numeric barcode that
            // equals an existing code resolves to that code's item.
            if (brUnesen > -1)
            {
                // If several items share a code, FirstOrDefault takes the first match.
                var a = _repository.ArtikliFps.Where(x => x.Sifra == brUnesen).FirstOrDefault();
                if (a != null)
                {
                    redArt = a;
                    bFindArt = true;
                }
            }

            if (!bFindArt)
            {
                var b = _repository.ArtikliFps.Where(x => x.Barkod == txtArtikal.Text).FirstOrDefault();
                if (b != null)
                {
                    redArt = b;
                    bFindArt = true;
                }
            }

            // Cancelling keeps focus in the field and disables Dodaj until a valid item is
            // entered.
            if (!bFindArt)
            {
                e.Cancel = true;
                btnDodaj.Enabled = false;
                return;
            }

            // An item already on the receipt is rejected, so each item code appears on one line
            // only.
            if (_blok.Stavke != null && _blok.Stavke.Count > 0)
            {
                for (int i = 0; i < _blok.Stavke.Count; i++)
                {
                    // Lines are matched by item code. Because of this, the same item cannot be
                    // both returned and taken in one exchange.
                    if (_blok.Stavke[i].Sifra == redArt.Sifra)
                    {
                        e.Cancel = true;
                        btnDodaj.Enabled = false;
                        return;
                    }
                }
            }

            // The quantity is reset to 0, so Dodaj adds nothing until Vraćeno or Uzeto sets a
            // quantity for this item.
            txtCena.Value = redArt.Cena; //cijena iz baze
            lblNazivArtikla.Value = redArt.NazivArtikla; //naziv artikla iz baze
            txtUzeto.Value = 0;
            txtVracno.Value = 0;
            txtKolicina.Value = 0;
            btnDodaj.Enabled = true;
        }

        private void FormZamena_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Suppressing the key press keeps Enter from also reaching the focused control.
                e.Handled = true;
                e.SuppressKeyPress = true;
                // KeyPreview routes Enter here, where it moves to the next control, or back with
                // Shift.
                this.SelectNextControl((Control)this.ActiveControl, !e.Shift, true, true, false);
            }
            // F3 opens the item search only from the item field.
            if (txtArtikal.Focused && e.KeyCode == Keys.F3)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                TraziArtikal();
            }
        }

        /// <summary>
        /// Opens the search window with an empty list and the form's repository. Whatever it
        /// returns is written into the item field as text.
        /// </summary>
        private void TraziArtikal()
        {
            if (artUnos == null)
            {
                artUnos = new ArtikliTrazenje();
            }

            // The search window is created once and reused on later searches.
            var brUnesenArt = artUnos.Prikaz(new System.ComponentModel.BindingList<ArtikliFp>(), _repository);
            // Focus comes first so the returned value is validated when the cashier leaves the
            // field.
            this.txtArtikal.Focus();
            this.txtArtikal.Value = brUnesenArt.ToString();
        }

        private void btnDodaj_Click(object sender, EventArgs e)
        {
            // Current is the receipt that Prikaz bound, which is the same object as _blok.
            KasaBlok blok = (KasaBlok)kasaBlokBindingSource.Current;
            // redArt is null if no item has validated since the last line was added.
            if (redArt == null || redArt.Sifra < 0) return;

            // txtKolicina is read-only in the designer, so it holds only what the Vraćeno and
            // Uzeto handlers wrote: 0, a positive taken amount or a negative returned amount.
            decimal kol = (decimal)txtKolicina.Value;
            // With no quantity entered, nothing is added and focus goes to the returned field.
            if (kol == 0)
            {
                txtVracno.Focus();
                return;
            }

            // The rate of the article's tariff, as on the register.
            decimal porez = FP.StopePoreza.Stopa(redArt.Tarifa);

            // The new line number is one past the highest existing one, so the first line gets 1.
            int rb = 0;
            if (blok.Stavke.Any())
                rb = blok.Stavke.Max(b => b.RedBroj);

            // Example: with lines numbered 1 and 3, the maximum is 3, so the new line gets 4. Gaps
            // are not refilled.
            rb++;

            // The price is read from the field rather than from redArt, so a price edited for a
            // return is what gets stored. A missing PLU becomes 0.
            Stavka stavka = new Stavka(blok.Broj, rb,
                redArt.Sifra, kol, (decimal)txtCena.Value, (decimal)txtPopust.Value,
                redArt.Tarifa, redArt.NazivArtikla, redArt.Plu.GetValueOrDefault(0),
                porez, false, redArt.Jm);

            blok.Stavke.Add(stavka);
            btnDodaj.Enabled = false;
            // Clearing redArt makes a second Dodaj click do nothing until another item validates.
            redArt = null;

            // Rebinding makes the grid show the line just added to Stavke.
            c1TrueDBGrid1.Rebind(true);

            decimal Zbir = blok.Zbir();
            // Zaključi is the dialog's OK button, so whether it is enabled follows each new total.
            txtTotal.Value = Zbir;

            // Closing is allowed only while the exchange total is not negative.
            if (Zbir >= 0)
            { btnZakljuci.Enabled = true; }
            else
            { btnZakljuci.Enabled = false; }

            // An empty item field passes validation, so the cashier can move on or close the
            // dialog from here.
            txtArtikal.Value = "";
            txtArtikal.Focus();
        }

        private void txtVracno_TextChanged(object sender, EventArgs e)
        {
            // Text that does not parse, such as an empty field, leaves every field unchanged.
            decimal vrac = 0;

            if (decimal.TryParse(txtVracno.Text, out vrac))
            {
                if (vrac > 0)
                {
                    // Zeroing the other field fires its TextChanged, but its value is then 0, so
                    // the > 0 guard stops the two handlers from undoing each other.
                    txtUzeto.Value = 0;
                    // A returned quantity is stored as negative, e.g. 2 returned gives a quantity
                    // of -2, and the price becomes editable.
                    txtKolicina.Value = (-1) * vrac;
                    // The price stays editable until Uzeto is used, which sets it read-only again.
                    txtCena.ReadOnly = false;
                }
            }
        }

        private void txtUzeto_TextChanged(object sender, EventArgs e)
        {
            decimal uz = 0;

            if (decimal.TryParse(txtUzeto.Text, out uz))
            {
                if (uz > 0)
                {
                    txtVracno.Value = 0;
                    // A taken quantity stays positive and is charged at the database price, which
                    // is made read-only.
                    txtKolicina.Value = uz;
                    txtCena.ReadOnly = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zaključi returns OK and starts disabled. Izlaz is the CancelButton, so Esc closes the
        /// dialog. KeyPreview sends keys to FormZamena_KeyDown first. The grid allows deleting rows
        /// but not editing them. stavkeBindingSource is chained to kasaBlokBindingSource through
        /// Stavke.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Label brojLabel;
            Label dokumentLabel;
            Label datumLabel;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormZamena));
            this.panel1 = new Panel();
            this.btnCancel = new C1Button();
            this.c1Label6 = new C1Label();
            this.txtUzeto = new C1TextBox();
            this.c1Label5 = new C1Label();
            this.txtVracno = new C1TextBox();
            this.btnZakljuci = new C1Button();
            this.c1Label4 = new C1Label();
            this.txtTotal = new C1TextBox();
            this.datumDateTimePicker = new DateTimePicker();
            this.kasaBlokBindingSource = new BindingSource(this.components);
            this.dokumentTextBox = new TextBox();
            this.c1TrueDBGrid1 = new C1TrueDBGrid();
            this.stavkeBindingSource = new BindingSource(this.components);
            this.brojTextBox = new TextBox();
            this.btnDodaj = new C1Button();
            this.c1Label3 = new C1Label();
            this.txtPopust = new C1TextBox();
            this.c1Label2 = new C1Label();
            this.txtCena = new C1TextBox();
            this.c1Label1 = new C1Label();
            this.txtKolicina = new C1TextBox();
            this.lblNazivArtikla = new C1Label();
            this.lblArtikal = new C1Label();
            this.txtArtikal = new C1TextBox();
            this.c1SuperTooltip1 = new C1SuperTooltip(this.components);
            brojLabel = new Label();
            dokumentLabel = new Label();
            datumLabel = new Label();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.btnCancel)).BeginInit();
            ((ISupportInitialize)(this.c1Label6)).BeginInit();
            ((ISupportInitialize)(this.txtUzeto)).BeginInit();
            ((ISupportInitialize)(this.c1Label5)).BeginInit();
            ((ISupportInitialize)(this.txtVracno)).BeginInit();
            ((ISupportInitialize)(this.btnZakljuci)).BeginInit();
            ((ISupportInitialize)(this.c1Label4)).BeginInit();
            ((ISupportInitialize)(this.txtTotal)).BeginInit();
            ((ISupportInitialize)(this.kasaBlokBindingSource)).BeginInit();
            ((ISupportInitialize)(this.c1TrueDBGrid1)).BeginInit();
            ((ISupportInitialize)(this.stavkeBindingSource)).BeginInit();
            ((ISupportInitialize)(this.btnDodaj)).BeginInit();
            ((ISupportInitialize)(this.c1Label3)).BeginInit();
            ((ISupportInitialize)(this.txtPopust)).BeginInit();
            ((ISupportInitialize)(this.c1Label2)).BeginInit();
            ((ISupportInitialize)(this.txtCena)).BeginInit();
            ((ISupportInitialize)(this.c1Label1)).BeginInit();
            ((ISupportInitialize)(this.txtKolicina)).BeginInit();
            ((ISupportInitialize)(this.lblNazivArtikla)).BeginInit();
            ((ISupportInitialize)(this.lblArtikal)).BeginInit();
            ((ISupportInitialize)(this.txtArtikal)).BeginInit();
            this.SuspendLayout();
            // 
            // brojLabel
            // 
            brojLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            brojLabel.AutoSize = true;
            brojLabel.Location = new Point(558, 74);
            brojLabel.Name = "brojLabel";
            brojLabel.Size = new Size(28, 13);
            brojLabel.TabIndex = 12;
            brojLabel.Text = "Broj:";
            // 
            // dokumentLabel
            // 
            dokumentLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            dokumentLabel.AutoSize = true;
            dokumentLabel.Location = new Point(527, 100);
            dokumentLabel.Name = "dokumentLabel";
            dokumentLabel.Size = new Size(59, 13);
            dokumentLabel.TabIndex = 14;
            dokumentLabel.Text = "Dokument:";
            // 
            // datumLabel
            // 
            datumLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            datumLabel.AutoSize = true;
            datumLabel.Location = new Point(545, 127);
            datumLabel.Name = "datumLabel";
            datumLabel.Size = new Size(41, 13);
            datumLabel.TabIndex = 16;
            datumLabel.Text = "Datum:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.c1Label6);
            this.panel1.Controls.Add(this.txtUzeto);
            this.panel1.Controls.Add(this.c1Label5);
            this.panel1.Controls.Add(this.txtVracno);
            this.panel1.Controls.Add(this.btnZakljuci);
            this.panel1.Controls.Add(this.c1Label4);
            this.panel1.Controls.Add(this.txtTotal);
            this.panel1.Controls.Add(datumLabel);
            this.panel1.Controls.Add(this.datumDateTimePicker);
            this.panel1.Controls.Add(dokumentLabel);
            this.panel1.Controls.Add(this.dokumentTextBox);
            this.panel1.Controls.Add(this.c1TrueDBGrid1);
            this.panel1.Controls.Add(brojLabel);
            this.panel1.Controls.Add(this.brojTextBox);
            this.panel1.Controls.Add(this.btnDodaj);
            this.panel1.Controls.Add(this.c1Label3);
            this.panel1.Controls.Add(this.txtPopust);
            this.panel1.Controls.Add(this.c1Label2);
            this.panel1.Controls.Add(this.txtCena);
            this.panel1.Controls.Add(this.c1Label1);
            this.panel1.Controls.Add(this.txtKolicina);
            this.panel1.Controls.Add(this.lblNazivArtikla);
            this.panel1.Controls.Add(this.lblArtikal);
            this.panel1.Controls.Add(this.txtArtikal);
            this.panel1.Location = new Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(729, 431);
            this.panel1.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(592, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 46);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Izlaz (Esc)";
            this.c1SuperTooltip1.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // c1Label6
            // 
            this.c1Label6.AutoSize = true;
            this.c1Label6.BorderStyle = BorderStyle.None;
            this.c1Label6.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.c1Label6.Location = new Point(13, 81);
            this.c1Label6.Name = "c1Label6";
            this.c1Label6.Size = new Size(52, 18);
            this.c1Label6.TabIndex = 4;
            this.c1Label6.Tag = null;
            this.c1Label6.Text = "Uzeto:";
            this.c1Label6.TextDetached = true;
            this.c1Label6.Value = "Uzeto:";
            // 
            // txtUzeto
            // 
            this.txtUzeto.DataType = typeof(decimal);
            this.txtUzeto.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtUzeto.Location = new Point(83, 78);
            this.txtUzeto.Name = "txtUzeto";
            this.txtUzeto.NumericInputKeys = NumericInputKeyFlags.Up | NumericInputKeyFlags.Down;
            this.txtUzeto.Size = new Size(65, 22);
            this.txtUzeto.TabIndex = 5;
            this.txtUzeto.Tag = null;
            this.c1SuperTooltip1.SetToolTip(this.txtUzeto, "Količina robe koja se uzima u zamjenu");
            this.txtUzeto.Value = 0m;
            this.txtUzeto.TextChanged += new EventHandler(this.txtUzeto_TextChanged);
            // 
            // c1Label5
            // 
            this.c1Label5.AutoSize = true;
            this.c1Label5.BorderStyle = BorderStyle.None;
            this.c1Label5.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.c1Label5.Location = new Point(13, 57);
            this.c1Label5.Name = "c1Label5";
            this.c1Label5.Size = new Size(67, 18);
            this.c1Label5.TabIndex = 2;
            this.c1Label5.Tag = null;
            this.c1Label5.Text = "Vraćeno:";
            this.c1Label5.TextDetached = true;
            this.c1Label5.Value = "Vraćeno:";
            // 
            // txtVracno
            // 
            this.txtVracno.DataType = typeof(decimal);
            this.txtVracno.DateTimeInput = false;
            this.txtVracno.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtVracno.Location = new Point(83, 54);
            this.txtVracno.MaxLength = 8;
            this.txtVracno.Name = "txtVracno";
            this.txtVracno.NumericInputKeys = NumericInputKeyFlags.Decimal | NumericInputKeyFlags.Up | NumericInputKeyFlags.Down;
            this.txtVracno.Size = new Size(65, 22);
            this.txtVracno.TabIndex = 3;
            this.txtVracno.Tag = null;
            this.c1SuperTooltip1.SetToolTip(this.txtVracno, "Količina vraćene robe");
            this.txtVracno.Value = 0m;
            this.txtVracno.TextChanged += new EventHandler(this.txtVracno_TextChanged);
            // 
            // btnZakljuci
            // 
            this.btnZakljuci.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZakljuci.DialogResult = DialogResult.OK;
            this.btnZakljuci.Enabled = false;
            this.btnZakljuci.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnZakljuci.Location = new Point(592, 338);
            this.btnZakljuci.Name = "btnZakljuci";
            this.btnZakljuci.Size = new Size(100, 46);
            this.btnZakljuci.TabIndex = 11;
            this.btnZakljuci.Text = "Zaključi";
            this.c1SuperTooltip1.SetToolTip(this.btnZakljuci, resources.GetString("btnZakljuci.ToolTip"));
            this.btnZakljuci.UseVisualStyleBackColor = true;
            // 
            // c1Label4
            // 
            this.c1Label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.c1Label4.AutoSize = true;
            this.c1Label4.BorderStyle = BorderStyle.None;
            this.c1Label4.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.c1Label4.Location = new Point(541, 396);
            this.c1Label4.Name = "c1Label4";
            this.c1Label4.Size = new Size(45, 18);
            this.c1Label4.TabIndex = 22;
            this.c1Label4.Tag = null;
            this.c1Label4.Text = "Total:";
            this.c1Label4.TextDetached = true;
            this.c1Label4.Value = "Total:";
            // 
            // txtTotal
            // 
            this.txtTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.txtTotal.DataType = typeof(decimal);
            this.txtTotal.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.txtTotal.FormatType = FormatTypeEnum.Currency;
            this.txtTotal.Location = new Point(592, 390);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new Size(100, 22);
            this.txtTotal.TabIndex = 23;
            this.txtTotal.TabStop = false;
            this.txtTotal.Tag = null;
            this.txtTotal.Value = 0m;
            // 
            // datumDateTimePicker
            // 
            this.datumDateTimePicker.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.datumDateTimePicker.DataBindings.Add(new Binding("Value", this.kasaBlokBindingSource, "Datum", true));
            this.datumDateTimePicker.Enabled = false;
            this.datumDateTimePicker.Format = DateTimePickerFormat.Short;
            this.datumDateTimePicker.Location = new Point(592, 123);
            this.datumDateTimePicker.Name = "datumDateTimePicker";
            this.datumDateTimePicker.Size = new Size(100, 20);
            this.datumDateTimePicker.TabIndex = 17;
            this.datumDateTimePicker.TabStop = false;
            // 
            // kasaBlokBindingSource
            // 
            this.kasaBlokBindingSource.DataSource = typeof(KasaBlok);
            // 
            // dokumentTextBox
            // 
            this.dokumentTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dokumentTextBox.DataBindings.Add(new Binding("Text", this.kasaBlokBindingSource, "Dokument", true));
            this.dokumentTextBox.Location = new Point(592, 97);
            this.dokumentTextBox.Name = "dokumentTextBox";
            this.dokumentTextBox.ReadOnly = true;
            this.dokumentTextBox.Size = new Size(100, 20);
            this.dokumentTextBox.TabIndex = 15;
            this.dokumentTextBox.TabStop = false;
            // 
            // c1TrueDBGrid1
            // 
            this.c1TrueDBGrid1.AllowDelete = true;
            this.c1TrueDBGrid1.AllowUpdate = false;
            this.c1TrueDBGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.c1TrueDBGrid1.DataSource = this.stavkeBindingSource;
            this.c1TrueDBGrid1.Images.Add(((Image)(resources.GetObject("c1TrueDBGrid1.Images"))));
            this.c1TrueDBGrid1.Location = new Point(13, 193);
            this.c1TrueDBGrid1.Name = "c1TrueDBGrid1";
            this.c1TrueDBGrid1.PreviewInfo.Location = new Point(0, 0);
            this.c1TrueDBGrid1.PreviewInfo.Size = new Size(0, 0);
            this.c1TrueDBGrid1.PreviewInfo.ZoomFactor = 75D;
            this.c1TrueDBGrid1.PrintInfo.MeasurementDevice = C1.Win.C1TrueDBGrid.PrintInfo.MeasurementDeviceEnum.Screen;
            this.c1TrueDBGrid1.PrintInfo.MeasurementPrinterName = null;
            this.c1TrueDBGrid1.Size = new Size(506, 221);
            this.c1TrueDBGrid1.TabIndex = 18;
            this.c1TrueDBGrid1.Text = "c1TrueDBGrid1";
            this.c1TrueDBGrid1.PropBag = resources.GetString("c1TrueDBGrid1.PropBag");
            // 
            // stavkeBindingSource
            // 
            this.stavkeBindingSource.DataMember = "Stavke";
            this.stavkeBindingSource.DataSource = this.kasaBlokBindingSource;
            // 
            // brojTextBox
            // 
            this.brojTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.brojTextBox.DataBindings.Add(new Binding("Text", this.kasaBlokBindingSource, "Broj", true));
            this.brojTextBox.Location = new Point(592, 71);
            this.brojTextBox.Name = "brojTextBox";
            this.brojTextBox.ReadOnly = true;
            this.brojTextBox.Size = new Size(100, 20);
            this.brojTextBox.TabIndex = 13;
            this.brojTextBox.TabStop = false;
            // 
            // btnDodaj
            // 
            this.btnDodaj.Enabled = false;
            this.btnDodaj.Location = new Point(386, 119);
            this.btnDodaj.Name = "btnDodaj";
            this.btnDodaj.Size = new Size(133, 46);
            this.btnDodaj.TabIndex = 10;
            this.btnDodaj.Text = "Dodaj";
            this.c1SuperTooltip1.SetToolTip(this.btnDodaj, resources.GetString("btnDodaj.ToolTip"));
            this.btnDodaj.UseVisualStyleBackColor = true;
            this.btnDodaj.Click += new EventHandler(this.btnDodaj_Click);
            // 
            // c1Label3
            // 
            this.c1Label3.AutoSize = true;
            this.c1Label3.BorderStyle = BorderStyle.None;
            this.c1Label3.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.c1Label3.Location = new Point(190, 122);
            this.c1Label3.Name = "c1Label3";
            this.c1Label3.Size = new Size(76, 18);
            this.c1Label3.TabIndex = 8;
            this.c1Label3.Tag = null;
            this.c1Label3.Text = "Popust %:";
            this.c1Label3.TextDetached = true;
            this.c1Label3.Value = "Popust:";
            // 
            // txtPopust
            // 
            this.txtPopust.DataType = typeof(decimal);
            this.txtPopust.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtPopust.Location = new Point(272, 119);
            this.txtPopust.Name = "txtPopust";
            this.txtPopust.Size = new Size(65, 22);
            this.txtPopust.TabIndex = 9;
            this.txtPopust.Tag = null;
            this.txtPopust.Value = 0m;
            // 
            // c1Label2
            // 
            this.c1Label2.AutoSize = true;
            this.c1Label2.BorderStyle = BorderStyle.None;
            this.c1Label2.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.c1Label2.Location = new Point(24, 122);
            this.c1Label2.Name = "c1Label2";
            this.c1Label2.Size = new Size(53, 18);
            this.c1Label2.TabIndex = 6;
            this.c1Label2.Tag = null;
            this.c1Label2.Text = "Cijena:";
            this.c1Label2.TextDetached = true;
            this.c1Label2.Value = "Cijena:";
            // 
            // txtCena
            // 
            this.txtCena.DataType = typeof(decimal);
            this.txtCena.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtCena.Location = new Point(81, 119);
            this.txtCena.Name = "txtCena";
            this.txtCena.Size = new Size(84, 22);
            this.txtCena.TabIndex = 7;
            this.txtCena.Tag = null;
            this.c1SuperTooltip1.SetToolTip(this.txtCena, resources.GetString("txtCena.ToolTip"));
            this.txtCena.Value = 0m;
            // 
            // c1Label1
            // 
            this.c1Label1.AutoSize = true;
            this.c1Label1.BorderStyle = BorderStyle.None;
            this.c1Label1.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.c1Label1.Location = new Point(202, 70);
            this.c1Label1.Name = "c1Label1";
            this.c1Label1.Size = new Size(64, 18);
            this.c1Label1.TabIndex = 20;
            this.c1Label1.Tag = null;
            this.c1Label1.Text = "Količina:";
            this.c1Label1.TextDetached = true;
            this.c1Label1.Value = "Količina:";
            // 
            // txtKolicina
            // 
            this.txtKolicina.DataType = typeof(decimal);
            this.txtKolicina.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtKolicina.Location = new Point(272, 67);
            this.txtKolicina.Name = "txtKolicina";
            this.txtKolicina.ReadOnly = true;
            this.txtKolicina.Size = new Size(65, 22);
            this.txtKolicina.TabIndex = 21;
            this.txtKolicina.TabStop = false;
            this.txtKolicina.Tag = null;
            this.txtKolicina.Value = 1m;
            // 
            // lblNazivArtikla
            // 
            this.lblNazivArtikla.BackColor = Color.WhiteSmoke;
            this.lblNazivArtikla.BorderStyle = BorderStyle.None;
            this.lblNazivArtikla.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblNazivArtikla.Location = new Point(215, 16);
            this.lblNazivArtikla.Name = "lblNazivArtikla";
            this.lblNazivArtikla.Size = new Size(477, 48);
            this.lblNazivArtikla.TabIndex = 19;
            this.lblNazivArtikla.Tag = null;
            // 
            // lblArtikal
            // 
            this.lblArtikal.AutoSize = true;
            this.lblArtikal.BorderStyle = BorderStyle.None;
            this.lblArtikal.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblArtikal.Location = new Point(13, 16);
            this.lblArtikal.Name = "lblArtikal";
            this.lblArtikal.Size = new Size(52, 18);
            this.lblArtikal.TabIndex = 0;
            this.lblArtikal.Tag = null;
            this.lblArtikal.Text = "Artikal:";
            this.lblArtikal.TextDetached = true;
            this.lblArtikal.Value = "Artikal:";
            // 
            // txtArtikal
            // 
            this.txtArtikal.ErrorInfo.ShowErrorMessage = false;
            this.txtArtikal.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtArtikal.Location = new Point(83, 13);
            this.txtArtikal.Name = "txtArtikal";
            this.txtArtikal.Size = new Size(126, 22);
            this.txtArtikal.TabIndex = 1;
            this.txtArtikal.Tag = null;
            this.txtArtikal.Validating += new CancelEventHandler(this.txtArtikal_Validating);
            // 
            // c1SuperTooltip1
            // 
            this.c1SuperTooltip1.Font = new Font("Tahoma", 8F);
            this.c1SuperTooltip1.RightToLeft = RightToLeft.Inherit;
            // 
            // FormZamena
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(753, 455);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FormZamena";
            this.Text = "Zamena Robe";
            this.KeyDown += new KeyEventHandler(this.FormZamena_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.btnCancel)).EndInit();
            ((ISupportInitialize)(this.c1Label6)).EndInit();
            ((ISupportInitialize)(this.txtUzeto)).EndInit();
            ((ISupportInitialize)(this.c1Label5)).EndInit();
            ((ISupportInitialize)(this.txtVracno)).EndInit();
            ((ISupportInitialize)(this.btnZakljuci)).EndInit();
            ((ISupportInitialize)(this.c1Label4)).EndInit();
            ((ISupportInitialize)(this.txtTotal)).EndInit();
            ((ISupportInitialize)(this.kasaBlokBindingSource)).EndInit();
            ((ISupportInitialize)(this.c1TrueDBGrid1)).EndInit();
            ((ISupportInitialize)(this.stavkeBindingSource)).EndInit();
            ((ISupportInitialize)(this.btnDodaj)).EndInit();
            ((ISupportInitialize)(this.c1Label3)).EndInit();
            ((ISupportInitialize)(this.txtPopust)).EndInit();
            ((ISupportInitialize)(this.c1Label2)).EndInit();
            ((ISupportInitialize)(this.txtCena)).EndInit();
            ((ISupportInitialize)(this.c1Label1)).EndInit();
            ((ISupportInitialize)(this.txtKolicina)).EndInit();
            ((ISupportInitialize)(this.lblNazivArtikla)).EndInit();
            ((ISupportInitialize)(this.lblArtikal)).EndInit();
            ((ISupportInitialize)(this.txtArtikal)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
