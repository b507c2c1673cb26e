namespace ZaltaRio.Forme
{
    partial class FormPartner
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource partnerBindingSource;
        private System.Windows.Forms.TextBox pibTextBox;
        private System.Windows.Forms.TextBox nazivTextBox;
        private System.Windows.Forms.TextBox mestoTextBox;
        private System.Windows.Forms.TextBox adresaTextBox;
        private System.Windows.Forms.Button btnSnimi;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox partnerTextBox;
        private System.Windows.Forms.CheckBox chkAnonimni;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label pibLabel;
            System.Windows.Forms.Label lblNaziv;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            this.partnerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pibTextBox = new System.Windows.Forms.TextBox();
            this.nazivTextBox = new System.Windows.Forms.TextBox();
            this.mestoTextBox = new System.Windows.Forms.TextBox();
            this.adresaTextBox = new System.Windows.Forms.TextBox();
            this.btnSnimi = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.partnerTextBox = new System.Windows.Forms.TextBox();
            this.chkAnonimni = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            pibLabel = new System.Windows.Forms.Label();
            lblNaziv = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.partnerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // pibLabel
            // 
            pibLabel.AutoSize = true;
            pibLabel.Location = new System.Drawing.Point(41, 58);
            pibLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            pibLabel.Name = "pibLabel";
            pibLabel.Size = new System.Drawing.Size(25, 13);
            pibLabel.TabIndex = 0;
            pibLabel.Text = "Pib:";
            // 
            // lblNaziv
            // 
            lblNaziv.AutoSize = true;
            lblNaziv.Location = new System.Drawing.Point(41, 84);
            lblNaziv.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblNaziv.Name = "lblNaziv";
            lblNaziv.Size = new System.Drawing.Size(37, 13);
            lblNaziv.TabIndex = 3;
            lblNaziv.Text = "Naziv:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(41, 114);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 13);
            label1.TabIndex = 5;
            label1.Text = "Mjesto:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(41, 144);
            label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(43, 13);
            label2.TabIndex = 7;
            label2.Text = "Adresa:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(41, 31);
            label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(31, 13);
            label3.TabIndex = 11;
            label3.Text = "Šifra:";
            // 
            // partnerBindingSource
            // 
            this.partnerBindingSource.DataSource = typeof(ZaltaRio.Data.Partneri);
            // 
            // pibTextBox
            // 
            this.pibTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.partnerBindingSource, "Pib", true));
            this.pibTextBox.Location = new System.Drawing.Point(87, 56);
            this.pibTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pibTextBox.MaxLength = 13;
            this.pibTextBox.Name = "pibTextBox";
            this.pibTextBox.Size = new System.Drawing.Size(89, 20);
            this.pibTextBox.TabIndex = 1;
            this.pibTextBox.TextChanged += new System.EventHandler(this.pibTextBox_TextChanged);
            this.pibTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.pibTextBox_Validating);
            // 
            // nazivTextBox
            // 
            this.nazivTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.partnerBindingSource, "NazivFirme", true));
            this.nazivTextBox.Location = new System.Drawing.Point(87, 83);
            this.nazivTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nazivTextBox.MaxLength = 100;
            this.nazivTextBox.Name = "nazivTextBox";
            this.nazivTextBox.Size = new System.Drawing.Size(327, 20);
            this.nazivTextBox.TabIndex = 4;
            this.nazivTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nazivTextBox_Validating);
            // 
            // mestoTextBox
            // 
            this.mestoTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.partnerBindingSource, "Mesto", true));
            this.mestoTextBox.Location = new System.Drawing.Point(87, 112);
            this.mestoTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.mestoTextBox.MaxLength = 20;
            this.mestoTextBox.Name = "mestoTextBox";
            this.mestoTextBox.Size = new System.Drawing.Size(177, 20);
            this.mestoTextBox.TabIndex = 6;
            this.mestoTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.mestoTextBox_Validating);
            // 
            // adresaTextBox
            // 
            this.adresaTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.partnerBindingSource, "Ulica", true));
            this.adresaTextBox.Location = new System.Drawing.Point(87, 142);
            this.adresaTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.adresaTextBox.MaxLength = 40;
            this.adresaTextBox.Name = "adresaTextBox";
            this.adresaTextBox.Size = new System.Drawing.Size(327, 20);
            this.adresaTextBox.TabIndex = 8;
            // 
            // btnSnimi
            // 
            this.btnSnimi.Location = new System.Drawing.Point(313, 205);
            this.btnSnimi.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(100, 42);
            this.btnSnimi.TabIndex = 9;
            this.btnSnimi.Text = "Snimi";
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(87, 205);
            this.button1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 42);
            this.button1.TabIndex = 10;
            this.button1.Text = "Odustani";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // partnerTextBox
            // 
            this.partnerTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.partnerBindingSource, "Partner", true));
            this.partnerTextBox.Location = new System.Drawing.Point(87, 29);
            this.partnerTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.partnerTextBox.MaxLength = 13;
            this.partnerTextBox.Name = "partnerTextBox";
            this.partnerTextBox.Size = new System.Drawing.Size(89, 20);
            this.partnerTextBox.TabIndex = 12;
            // 
            // chkAnonimni
            // 
            this.chkAnonimni.AutoSize = true;
            this.chkAnonimni.Location = new System.Drawing.Point(205, 57);
            this.chkAnonimni.Name = "chkAnonimni";
            this.chkAnonimni.Size = new System.Drawing.Size(174, 17);
            this.chkAnonimni.TabIndex = 14;
            this.chkAnonimni.Text = "Anonimno fizičko lice bez PIB-a";
            this.chkAnonimni.UseVisualStyleBackColor = true;
            this.chkAnonimni.CheckedChanged += new System.EventHandler(this.chkAnonimni_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FormPartner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(477, 272);
            this.Controls.Add(this.chkAnonimni);
            this.Controls.Add(label3);
            this.Controls.Add(this.partnerTextBox);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnSnimi);
            this.Controls.Add(label2);
            this.Controls.Add(this.adresaTextBox);
            this.Controls.Add(label1);
            this.Controls.Add(this.mestoTextBox);
            this.Controls.Add(lblNaziv);
            this.Controls.Add(this.nazivTextBox);
            this.Controls.Add(pibLabel);
            this.Controls.Add(this.pibTextBox);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "FormPartner";
            this.Text = "Unos Kupca";
            this.Load += new System.EventHandler(this.FormPartner_Load);
            ((System.ComponentModel.ISupportInitialize)(this.partnerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
