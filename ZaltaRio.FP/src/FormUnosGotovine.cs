/*
 * A modal cash-entry dialog that asks for one amount and, optionally, a date other than today. A
 * caller uses DepozitPlus for cash in or DepozitMinus for cash out. Each sets _jeUlaz and the
 * captions, then blocks in ShowDialog. While the dialog is open, Validating holds focus in the
 * amount box until its text parses. The OK click parses the text into _Ulaz or _Izlaz, as _jeUlaz
 * selects. After the dialog closes, the calling method copies the checkbox and picker state into
 * Datum and returns the amount.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZaltaRio.FP
{
    /// <summary>
    /// One-amount cash dialog. DepozitPlus records cash paid in and DepozitMinus cash taken out.
    /// _jeUlaz decides which of _Ulaz or _Izlaz the OK click fills.
    /// </summary>
    public class FormUnosGotovine : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must be set before ShowDialog, because btnOk_Click reads it during the dialog to pick
        /// the target field.
        /// </summary>
        private bool _jeUlaz;
        /// <summary>
        /// Kept even while "Za Danas" is checked, but the Datum getter hides it then.
        /// </summary>
        private DateTime? _datum; 
        private double _Ulaz;
        private double _Izlaz;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtIznos;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblDatum;
        private System.Windows.Forms.CheckBox chkDanas;
        private System.Windows.Forms.DateTimePicker dtDatum;

        public double Ulaz
        {
            get
            {
                return _Ulaz;
            }
        }

        public double Izlaz
        {
            get
            {
                return _Izlaz;
            }
        }

        /// <summary>
        /// Returns null whenever "Za Danas" is checked, whatever was stored. Null stands for today.
        /// </summary>
        public DateTime? Datum
        {
            get
            {
                if (chkDanas.Checked)
                    return null;
                return _datum;
            }
            set
            {
                _datum = value;
            }
        }

        public FormUnosGotovine()
        {
            InitializeComponent();
            // The picker starts at the current date and time.
            dtDatum.Value = DateTime.Now;
        }

        /// <summary>
        /// Pre-fills the box with defaultDeposit in the current culture's "f2" format. Returns the
        /// amount on OK. On cancel it returns 0 and zeroes both amounts.
        /// </summary>
        public double DepozitPlus(decimal defaultDeposit=0)
        {
            _jeUlaz = true;
            // Stored first so the box shows it. For example, 150 shows as "150.00" or "150,00",
            // depending on culture. An OK click then overwrites it with whatever was typed.
            _Ulaz = (double)defaultDeposit;
            label1.Text = "Depozit";
            this.Text = "Unos Gotovine / Depozit";
            txtIznos.Text = this._Ulaz.ToString("f2"); 
            this.ShowDialog(); 
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Read after the dialog has closed, so the date is whatever the picker held when
                // OK was pressed.
                if (!chkDanas.Checked)
                {
                    Datum = dtDatum.Value;
                }
                else
                {
                    Datum = null;
                }

                return Ulaz;
            }

            // After a cancel, Ulaz and Izlaz both read 0, not an earlier or default amount.
            _Ulaz = 0;
            _Izlaz = 0; 
            return 0;
        }

        /// <summary>
        /// Returns Izlaz on OK, otherwise 0.
        /// </summary>
        public double DepozitMinus()
        {
            // No text is set here, so the box keeps whatever it last held on this form instance;
            // the designer starts it at "0".
            _jeUlaz = false;
            label1.Text = "Izlaz Gotovine";
            this.Text = "Izlaz Gotovine / Podizanje novca";
            this.ShowDialog();
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Same date rule as DepozitPlus: a checked "Za Danas" gives null, otherwise the
                // picker value.
                Datum = chkDanas.Checked ? (DateTime?)null : dtDatum.Value;
                return Izlaz;
            }

            return 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Formatting 0.25 as "n2" gives "0.25" or "0,25", so the character at index 1 is the
            // culture's decimal separator. Either typed separator is then mapped to it, and "12.5"
            // and "12,5" both parse as 12.5.
            double dd = 0.25;
            string decimalSeparator = dd.ToString("n2").Substring(1, 1);
            string text = txtIznos.Text;
            if (decimalSeparator == ",")
            {
                text = text.Replace('.', ',');
            }
            else
            {
                text = text.Replace(',', '.');
            }

            if (_jeUlaz)
            {
                // If the text does not parse, TryParse writes 0 to the field.
                Double.TryParse(text, out this._Ulaz);
            }
            else
            {
                Double.TryParse(text, out this._Izlaz);
                
            }
        }

        private void txtIznos_Enter(object sender, EventArgs e)
        {
            // Selecting everything on entry lets the first keystroke replace the prefilled amount.
            txtIznos.SelectAll();
        }

        /// <summary>
        /// Cancelling keeps focus in the box until the text parses, using the same separator
        /// mapping as the OK click.
        /// </summary>
        private void txtIznos_Validating(object sender, CancelEventArgs e)
        {
            double provera = 0;
            double dd = 0.25;

            // Same separator mapping as the OK click. For example, in a comma culture "12.5"
            // becomes "12,5" and passes. A value such as "1.234,5" becomes "1,234,5" and is
            // rejected.
            string decimalSeparator = dd.ToString("n2").Substring(1, 1);
            string text = txtIznos.Text;
            if (decimalSeparator == ",")
            {
                text = text.Replace('.', ',');
            }
            else
            {
                text = text.Replace(',', '.');
            }

            if (!Double.TryParse(text, out provera))
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Unchecking shows the picker reset to now. Checking hides it and clears Datum.
        /// </summary>
        private void chkDanas_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDanas.Checked == false)
            {
                dtDatum.Enabled = true;
                // Each uncheck resets the picker, so a date chosen before re-checking is lost.
                dtDatum.Value = DateTime.Now;
                dtDatum.Visible = true; 
                dtDatum.Focus(); 
            }
            else
            {
                // Goes through the setter, so _datum itself is cleared as well as hidden.
                Datum = null;
                dtDatum.Enabled = false;
                dtDatum.Visible = false; 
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
        /// In the designer layout, chkDanas starts checked and dtDatum starts hidden, so a fresh
        /// dialog means today. The buttons carry OK and Cancel results, and AcceptButton and
        /// CancelButton map Enter and Esc to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtIznos = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblDatum = new System.Windows.Forms.Label();
            this.chkDanas = new System.Windows.Forms.CheckBox();
            this.dtDatum = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(22, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Depozit:";
            this.txtIznos.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtIznos.Location = new System.Drawing.Point(109, 56);
            this.txtIznos.Name = "txtIznos";
            this.txtIznos.Size = new System.Drawing.Size(130, 33);
            this.txtIznos.TabIndex = 1;
            this.txtIznos.Text = "0";
            this.txtIznos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIznos.Enter += new System.EventHandler(this.txtIznos_Enter);
            this.txtIznos.Validating += new System.ComponentModel.CancelEventHandler(this.txtIznos_Validating);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOk.Location = new System.Drawing.Point(109, 200);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(130, 39);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Upis";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCancel.Location = new System.Drawing.Point(338, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(126, 39);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Odustani (Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.lblDatum.AutoSize = true;
            this.lblDatum.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDatum.Location = new System.Drawing.Point(22, 141);
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Size = new System.Drawing.Size(81, 25);
            this.lblDatum.TabIndex = 4;
            this.lblDatum.Text = "Datum:";
            this.lblDatum.Visible = false;
            this.chkDanas.AutoSize = true;
            this.chkDanas.Checked = true;
            this.chkDanas.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDanas.Location = new System.Drawing.Point(109, 95);
            this.chkDanas.Name = "chkDanas";
            this.chkDanas.Size = new System.Drawing.Size(108, 27);
            this.chkDanas.TabIndex = 5;
            this.chkDanas.Text = "Za Danas";
            this.chkDanas.UseVisualStyleBackColor = true;
            this.chkDanas.CheckedChanged += new System.EventHandler(this.chkDanas_CheckedChanged);
            this.dtDatum.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dtDatum.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDatum.Location = new System.Drawing.Point(109, 137);
            this.dtDatum.Name = "dtDatum";
            this.dtDatum.Size = new System.Drawing.Size(355, 30);
            this.dtDatum.TabIndex = 6;
            this.dtDatum.Visible = false;
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(476, 251);
            this.Controls.Add(this.dtDatum);
            this.Controls.Add(this.chkDanas);
            this.Controls.Add(this.lblDatum);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtIznos);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUnosGotovine";
            this.Text = "Unos Gotovine / Depozit";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
