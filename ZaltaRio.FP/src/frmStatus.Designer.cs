namespace ZaltaRio.FP
{
    partial class frmStatus
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.Label brzinaPrenosaNaPortJeZadataLabel;
            System.Windows.Forms.Label datumIVremeNisuZadatiLabel;
            System.Windows.Forms.Label dozvoljenoAutomatskoSecenjeLabel;
            System.Windows.Forms.Label fiskalnaMemorijaFormatiranaLabel;
            System.Windows.Forms.Label fiskalnaMemorijaReadOnlyLabel;
            System.Windows.Forms.Label fiskalnaMemorijeJePunaLabel;
            System.Windows.Forms.Label gresakaFiskMemorijeLabel;
            System.Windows.Forms.Label greskaKodUpisaUFMLabel;
            System.Windows.Forms.Label hitnoBrisanjeLabel;
            System.Windows.Forms.Label imaManjeOd50MestaZaUpisUFMLabel;
            System.Windows.Forms.Label kodPrimljeneKomandeNijeIspravanLabel;
            System.Windows.Forms.Label komandaNijeDozvoljenauFiskModuLabel;
            System.Windows.Forms.Label maloPapiraObeTrakeLabel;
            System.Windows.Forms.Label neispravanMehanizamLabel;
            System.Windows.Forms.Label nemaPapiraObeTrekeLabel;
            System.Windows.Forms.Label nemePapiraKontrolnaTrakaLabel;
            System.Windows.Forms.Label nePostojiModulFMLabel;
            System.Windows.Forms.Label nijePovezanSaDisplejemLabel;
            System.Windows.Forms.Label opstaGreskaLabel;
            System.Windows.Forms.Label otvorenFiskalniIsecakLabel;
            System.Windows.Forms.Label otvorenNefiskalniIsecakLabel;
            System.Windows.Forms.Label paripPriKrajuKontrolnaTrakaLabel;
            System.Windows.Forms.Label poklopacOtvorenLabel;
            System.Windows.Forms.Label programiraniJeSerBrojFMLabel;
            System.Windows.Forms.Label rAMUnistenLabel;
            System.Windows.Forms.Label sintaksnaGreskaLabel;
            System.Windows.Forms.Label stampacJeUFiskalnomRaduLabel;
            System.Windows.Forms.Label veciBrojZnakovaOdDozvoljenogLabel;
            System.Windows.Forms.Label zadajeTransparentniDisplejLabel;
            System.Windows.Forms.Label zadateSuPoreskeStopeLabel;
            this.brzinaPrenosaNaPortJeZadataCheckBox = new System.Windows.Forms.CheckBox();
            this.datumIVremeNisuZadatiCheckBox = new System.Windows.Forms.CheckBox();
            this.dozvoljenoAutomatskoSecenjeCheckBox = new System.Windows.Forms.CheckBox();
            this.fiskalnaMemorijaFormatiranaCheckBox = new System.Windows.Forms.CheckBox();
            this.fiskalnaMemorijaReadOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.fiskalnaMemorijeJePunaCheckBox = new System.Windows.Forms.CheckBox();
            this.gresakaFiskMemorijeCheckBox = new System.Windows.Forms.CheckBox();
            this.greskaKodUpisaUFMCheckBox = new System.Windows.Forms.CheckBox();
            this.hitnoBrisanjeCheckBox = new System.Windows.Forms.CheckBox();
            this.imaManjeOd50MestaZaUpisUFMCheckBox = new System.Windows.Forms.CheckBox();
            this.kodPrimljeneKomandeNijeIspravanCheckBox = new System.Windows.Forms.CheckBox();
            this.komandaNijeDozvoljenauFiskModuCheckBox = new System.Windows.Forms.CheckBox();
            this.maloPapiraObeTrakeCheckBox = new System.Windows.Forms.CheckBox();
            this.neispravanMehanizamCheckBox = new System.Windows.Forms.CheckBox();
            this.nemaPapiraObeTrekeCheckBox = new System.Windows.Forms.CheckBox();
            this.nemePapiraKontrolnaTrakaCheckBox = new System.Windows.Forms.CheckBox();
            this.nePostojiModulFMCheckBox = new System.Windows.Forms.CheckBox();
            this.nijePovezanSaDisplejemCheckBox = new System.Windows.Forms.CheckBox();
            this.opstaGreskaCheckBox = new System.Windows.Forms.CheckBox();
            this.otvorenFiskalniIsecakCheckBox = new System.Windows.Forms.CheckBox();
            this.otvorenNefiskalniIsecakCheckBox = new System.Windows.Forms.CheckBox();
            this.paripPriKrajuKontrolnaTrakaCheckBox = new System.Windows.Forms.CheckBox();
            this.poklopacOtvorenCheckBox = new System.Windows.Forms.CheckBox();
            this.programiraniJeSerBrojFMCheckBox = new System.Windows.Forms.CheckBox();
            this.rAMUnistenCheckBox = new System.Windows.Forms.CheckBox();
            this.sintaksnaGreskaCheckBox = new System.Windows.Forms.CheckBox();
            this.stampacJeUFiskalnomRaduCheckBox = new System.Windows.Forms.CheckBox();
            this.veciBrojZnakovaOdDozvoljenogCheckBox = new System.Windows.Forms.CheckBox();
            this.zadajeTransparentniDisplejCheckBox = new System.Windows.Forms.CheckBox();
            this.zadateSuPoreskeStopeCheckBox = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.statusBitsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            brzinaPrenosaNaPortJeZadataLabel = new System.Windows.Forms.Label();
            datumIVremeNisuZadatiLabel = new System.Windows.Forms.Label();
            dozvoljenoAutomatskoSecenjeLabel = new System.Windows.Forms.Label();
            fiskalnaMemorijaFormatiranaLabel = new System.Windows.Forms.Label();
            fiskalnaMemorijaReadOnlyLabel = new System.Windows.Forms.Label();
            fiskalnaMemorijeJePunaLabel = new System.Windows.Forms.Label();
            gresakaFiskMemorijeLabel = new System.Windows.Forms.Label();
            greskaKodUpisaUFMLabel = new System.Windows.Forms.Label();
            hitnoBrisanjeLabel = new System.Windows.Forms.Label();
            imaManjeOd50MestaZaUpisUFMLabel = new System.Windows.Forms.Label();
            kodPrimljeneKomandeNijeIspravanLabel = new System.Windows.Forms.Label();
            komandaNijeDozvoljenauFiskModuLabel = new System.Windows.Forms.Label();
            maloPapiraObeTrakeLabel = new System.Windows.Forms.Label();
            neispravanMehanizamLabel = new System.Windows.Forms.Label();
            nemaPapiraObeTrekeLabel = new System.Windows.Forms.Label();
            nemePapiraKontrolnaTrakaLabel = new System.Windows.Forms.Label();
            nePostojiModulFMLabel = new System.Windows.Forms.Label();
            nijePovezanSaDisplejemLabel = new System.Windows.Forms.Label();
            opstaGreskaLabel = new System.Windows.Forms.Label();
            otvorenFiskalniIsecakLabel = new System.Windows.Forms.Label();
            otvorenNefiskalniIsecakLabel = new System.Windows.Forms.Label();
            paripPriKrajuKontrolnaTrakaLabel = new System.Windows.Forms.Label();
            poklopacOtvorenLabel = new System.Windows.Forms.Label();
            programiraniJeSerBrojFMLabel = new System.Windows.Forms.Label();
            rAMUnistenLabel = new System.Windows.Forms.Label();
            sintaksnaGreskaLabel = new System.Windows.Forms.Label();
            stampacJeUFiskalnomRaduLabel = new System.Windows.Forms.Label();
            veciBrojZnakovaOdDozvoljenogLabel = new System.Windows.Forms.Label();
            zadajeTransparentniDisplejLabel = new System.Windows.Forms.Label();
            zadateSuPoreskeStopeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.statusBitsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // brzinaPrenosaNaPortJeZadataLabel
            // 
            brzinaPrenosaNaPortJeZadataLabel.AutoSize = true;
            brzinaPrenosaNaPortJeZadataLabel.Location = new System.Drawing.Point(12, 17);
            brzinaPrenosaNaPortJeZadataLabel.Name = "brzinaPrenosaNaPortJeZadataLabel";
            brzinaPrenosaNaPortJeZadataLabel.Size = new System.Drawing.Size(171, 13);
            brzinaPrenosaNaPortJeZadataLabel.TabIndex = 3;
            brzinaPrenosaNaPortJeZadataLabel.Text = "Brzina Prenosa Na Port Je Zadata:";
            // 
            // brzinaPrenosaNaPortJeZadataCheckBox
            // 
            this.brzinaPrenosaNaPortJeZadataCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "BrzinaPrenosaNaPortJeZadata", true));
            this.brzinaPrenosaNaPortJeZadataCheckBox.Location = new System.Drawing.Point(208, 12);
            this.brzinaPrenosaNaPortJeZadataCheckBox.Name = "brzinaPrenosaNaPortJeZadataCheckBox";
            this.brzinaPrenosaNaPortJeZadataCheckBox.Size = new System.Drawing.Size(104, 24);
            this.brzinaPrenosaNaPortJeZadataCheckBox.TabIndex = 4;
            this.brzinaPrenosaNaPortJeZadataCheckBox.TabStop = false;
            this.brzinaPrenosaNaPortJeZadataCheckBox.UseVisualStyleBackColor = true;
            // 
            // datumIVremeNisuZadatiLabel
            // 
            datumIVremeNisuZadatiLabel.AutoSize = true;
            datumIVremeNisuZadatiLabel.Location = new System.Drawing.Point(12, 47);
            datumIVremeNisuZadatiLabel.Name = "datumIVremeNisuZadatiLabel";
            datumIVremeNisuZadatiLabel.Size = new System.Drawing.Size(134, 13);
            datumIVremeNisuZadatiLabel.TabIndex = 5;
            datumIVremeNisuZadatiLabel.Text = "Datum IVreme Nisu Zadati:";
            // 
            // datumIVremeNisuZadatiCheckBox
            // 
            this.datumIVremeNisuZadatiCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "DatumIVremeNisuZadati", true));
            this.datumIVremeNisuZadatiCheckBox.Location = new System.Drawing.Point(208, 42);
            this.datumIVremeNisuZadatiCheckBox.Name = "datumIVremeNisuZadatiCheckBox";
            this.datumIVremeNisuZadatiCheckBox.Size = new System.Drawing.Size(104, 24);
            this.datumIVremeNisuZadatiCheckBox.TabIndex = 6;
            this.datumIVremeNisuZadatiCheckBox.TabStop = false;
            this.datumIVremeNisuZadatiCheckBox.UseVisualStyleBackColor = true;
            // 
            // dozvoljenoAutomatskoSecenjeLabel
            // 
            dozvoljenoAutomatskoSecenjeLabel.AutoSize = true;
            dozvoljenoAutomatskoSecenjeLabel.Location = new System.Drawing.Point(12, 77);
            dozvoljenoAutomatskoSecenjeLabel.Name = "dozvoljenoAutomatskoSecenjeLabel";
            dozvoljenoAutomatskoSecenjeLabel.Size = new System.Drawing.Size(164, 13);
            dozvoljenoAutomatskoSecenjeLabel.TabIndex = 7;
            dozvoljenoAutomatskoSecenjeLabel.Text = "Dozvoljeno Automatsko Secenje:";
            // 
            // dozvoljenoAutomatskoSecenjeCheckBox
            // 
            this.dozvoljenoAutomatskoSecenjeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "DozvoljenoAutomatskoSecenje", true));
            this.dozvoljenoAutomatskoSecenjeCheckBox.Location = new System.Drawing.Point(208, 72);
            this.dozvoljenoAutomatskoSecenjeCheckBox.Name = "dozvoljenoAutomatskoSecenjeCheckBox";
            this.dozvoljenoAutomatskoSecenjeCheckBox.Size = new System.Drawing.Size(104, 24);
            this.dozvoljenoAutomatskoSecenjeCheckBox.TabIndex = 8;
            this.dozvoljenoAutomatskoSecenjeCheckBox.TabStop = false;
            this.dozvoljenoAutomatskoSecenjeCheckBox.UseVisualStyleBackColor = true;
            // 
            // fiskalnaMemorijaFormatiranaLabel
            // 
            fiskalnaMemorijaFormatiranaLabel.AutoSize = true;
            fiskalnaMemorijaFormatiranaLabel.Location = new System.Drawing.Point(12, 107);
            fiskalnaMemorijaFormatiranaLabel.Name = "fiskalnaMemorijaFormatiranaLabel";
            fiskalnaMemorijaFormatiranaLabel.Size = new System.Drawing.Size(152, 13);
            fiskalnaMemorijaFormatiranaLabel.TabIndex = 9;
            fiskalnaMemorijaFormatiranaLabel.Text = "Fiskalna Memorija Formatirana:";
            // 
            // fiskalnaMemorijaFormatiranaCheckBox
            // 
            this.fiskalnaMemorijaFormatiranaCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "FiskalnaMemorijaFormatirana", true));
            this.fiskalnaMemorijaFormatiranaCheckBox.Location = new System.Drawing.Point(208, 102);
            this.fiskalnaMemorijaFormatiranaCheckBox.Name = "fiskalnaMemorijaFormatiranaCheckBox";
            this.fiskalnaMemorijaFormatiranaCheckBox.Size = new System.Drawing.Size(104, 24);
            this.fiskalnaMemorijaFormatiranaCheckBox.TabIndex = 10;
            this.fiskalnaMemorijaFormatiranaCheckBox.TabStop = false;
            this.fiskalnaMemorijaFormatiranaCheckBox.UseVisualStyleBackColor = true;
            // 
            // fiskalnaMemorijaReadOnlyLabel
            // 
            fiskalnaMemorijaReadOnlyLabel.AutoSize = true;
            fiskalnaMemorijaReadOnlyLabel.Location = new System.Drawing.Point(12, 137);
            fiskalnaMemorijaReadOnlyLabel.Name = "fiskalnaMemorijaReadOnlyLabel";
            fiskalnaMemorijaReadOnlyLabel.Size = new System.Drawing.Size(147, 13);
            fiskalnaMemorijaReadOnlyLabel.TabIndex = 11;
            fiskalnaMemorijaReadOnlyLabel.Text = "Fiskalna Memorija Read Only:";
            // 
            // fiskalnaMemorijaReadOnlyCheckBox
            // 
            this.fiskalnaMemorijaReadOnlyCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "FiskalnaMemorijaReadOnly", true));
            this.fiskalnaMemorijaReadOnlyCheckBox.Location = new System.Drawing.Point(208, 132);
            this.fiskalnaMemorijaReadOnlyCheckBox.Name = "fiskalnaMemorijaReadOnlyCheckBox";
            this.fiskalnaMemorijaReadOnlyCheckBox.Size = new System.Drawing.Size(104, 24);
            this.fiskalnaMemorijaReadOnlyCheckBox.TabIndex = 12;
            this.fiskalnaMemorijaReadOnlyCheckBox.TabStop = false;
            this.fiskalnaMemorijaReadOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // fiskalnaMemorijeJePunaLabel
            // 
            fiskalnaMemorijeJePunaLabel.AutoSize = true;
            fiskalnaMemorijeJePunaLabel.Location = new System.Drawing.Point(12, 167);
            fiskalnaMemorijeJePunaLabel.Name = "fiskalnaMemorijeJePunaLabel";
            fiskalnaMemorijeJePunaLabel.Size = new System.Drawing.Size(136, 13);
            fiskalnaMemorijeJePunaLabel.TabIndex = 13;
            fiskalnaMemorijeJePunaLabel.Text = "Fiskalna Memorije Je Puna:";
            // 
            // fiskalnaMemorijeJePunaCheckBox
            // 
            this.fiskalnaMemorijeJePunaCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "FiskalnaMemorijeJePuna", true));
            this.fiskalnaMemorijeJePunaCheckBox.Location = new System.Drawing.Point(208, 162);
            this.fiskalnaMemorijeJePunaCheckBox.Name = "fiskalnaMemorijeJePunaCheckBox";
            this.fiskalnaMemorijeJePunaCheckBox.Size = new System.Drawing.Size(104, 24);
            this.fiskalnaMemorijeJePunaCheckBox.TabIndex = 14;
            this.fiskalnaMemorijeJePunaCheckBox.TabStop = false;
            this.fiskalnaMemorijeJePunaCheckBox.UseVisualStyleBackColor = true;
            // 
            // gresakaFiskMemorijeLabel
            // 
            gresakaFiskMemorijeLabel.AutoSize = true;
            gresakaFiskMemorijeLabel.Location = new System.Drawing.Point(12, 197);
            gresakaFiskMemorijeLabel.Name = "gresakaFiskMemorijeLabel";
            gresakaFiskMemorijeLabel.Size = new System.Drawing.Size(117, 13);
            gresakaFiskMemorijeLabel.TabIndex = 15;
            gresakaFiskMemorijeLabel.Text = "Gresaka Fisk Memorije:";
            // 
            // gresakaFiskMemorijeCheckBox
            // 
            this.gresakaFiskMemorijeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "GresakaFiskMemorije", true));
            this.gresakaFiskMemorijeCheckBox.Location = new System.Drawing.Point(208, 192);
            this.gresakaFiskMemorijeCheckBox.Name = "gresakaFiskMemorijeCheckBox";
            this.gresakaFiskMemorijeCheckBox.Size = new System.Drawing.Size(104, 24);
            this.gresakaFiskMemorijeCheckBox.TabIndex = 16;
            this.gresakaFiskMemorijeCheckBox.TabStop = false;
            this.gresakaFiskMemorijeCheckBox.UseVisualStyleBackColor = true;
            // 
            // greskaKodUpisaUFMLabel
            // 
            greskaKodUpisaUFMLabel.AutoSize = true;
            greskaKodUpisaUFMLabel.Location = new System.Drawing.Point(12, 227);
            greskaKodUpisaUFMLabel.Name = "greskaKodUpisaUFMLabel";
            greskaKodUpisaUFMLabel.Size = new System.Drawing.Size(122, 13);
            greskaKodUpisaUFMLabel.TabIndex = 17;
            greskaKodUpisaUFMLabel.Text = "Greska Kod Upisa UFM:";
            // 
            // greskaKodUpisaUFMCheckBox
            // 
            this.greskaKodUpisaUFMCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "GreskaKodUpisaUFM", true));
            this.greskaKodUpisaUFMCheckBox.Location = new System.Drawing.Point(208, 222);
            this.greskaKodUpisaUFMCheckBox.Name = "greskaKodUpisaUFMCheckBox";
            this.greskaKodUpisaUFMCheckBox.Size = new System.Drawing.Size(104, 24);
            this.greskaKodUpisaUFMCheckBox.TabIndex = 18;
            this.greskaKodUpisaUFMCheckBox.TabStop = false;
            this.greskaKodUpisaUFMCheckBox.UseVisualStyleBackColor = true;
            // 
            // hitnoBrisanjeLabel
            // 
            hitnoBrisanjeLabel.AutoSize = true;
            hitnoBrisanjeLabel.Location = new System.Drawing.Point(12, 257);
            hitnoBrisanjeLabel.Name = "hitnoBrisanjeLabel";
            hitnoBrisanjeLabel.Size = new System.Drawing.Size(75, 13);
            hitnoBrisanjeLabel.TabIndex = 19;
            hitnoBrisanjeLabel.Text = "Hitno Brisanje:";
            // 
            // hitnoBrisanjeCheckBox
            // 
            this.hitnoBrisanjeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "HitnoBrisanje", true));
            this.hitnoBrisanjeCheckBox.Location = new System.Drawing.Point(208, 252);
            this.hitnoBrisanjeCheckBox.Name = "hitnoBrisanjeCheckBox";
            this.hitnoBrisanjeCheckBox.Size = new System.Drawing.Size(104, 24);
            this.hitnoBrisanjeCheckBox.TabIndex = 20;
            this.hitnoBrisanjeCheckBox.TabStop = false;
            this.hitnoBrisanjeCheckBox.UseVisualStyleBackColor = true;
            // 
            // imaManjeOd50MestaZaUpisUFMLabel
            // 
            imaManjeOd50MestaZaUpisUFMLabel.AutoSize = true;
            imaManjeOd50MestaZaUpisUFMLabel.Location = new System.Drawing.Point(12, 287);
            imaManjeOd50MestaZaUpisUFMLabel.Name = "imaManjeOd50MestaZaUpisUFMLabel";
            imaManjeOd50MestaZaUpisUFMLabel.Size = new System.Drawing.Size(183, 13);
            imaManjeOd50MestaZaUpisUFMLabel.TabIndex = 21;
            imaManjeOd50MestaZaUpisUFMLabel.Text = "Ima Manje Od50Mesta Za Upis UFM:";
            // 
            // imaManjeOd50MestaZaUpisUFMCheckBox
            // 
            this.imaManjeOd50MestaZaUpisUFMCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "ImaManjeOd50MestaZaUpisUFM", true));
            this.imaManjeOd50MestaZaUpisUFMCheckBox.Location = new System.Drawing.Point(208, 282);
            this.imaManjeOd50MestaZaUpisUFMCheckBox.Name = "imaManjeOd50MestaZaUpisUFMCheckBox";
            this.imaManjeOd50MestaZaUpisUFMCheckBox.Size = new System.Drawing.Size(104, 24);
            this.imaManjeOd50MestaZaUpisUFMCheckBox.TabIndex = 22;
            this.imaManjeOd50MestaZaUpisUFMCheckBox.TabStop = false;
            this.imaManjeOd50MestaZaUpisUFMCheckBox.UseVisualStyleBackColor = true;
            // 
            // kodPrimljeneKomandeNijeIspravanLabel
            // 
            kodPrimljeneKomandeNijeIspravanLabel.AutoSize = true;
            kodPrimljeneKomandeNijeIspravanLabel.Location = new System.Drawing.Point(12, 317);
            kodPrimljeneKomandeNijeIspravanLabel.Name = "kodPrimljeneKomandeNijeIspravanLabel";
            kodPrimljeneKomandeNijeIspravanLabel.Size = new System.Drawing.Size(187, 13);
            kodPrimljeneKomandeNijeIspravanLabel.TabIndex = 23;
            kodPrimljeneKomandeNijeIspravanLabel.Text = "Kod Primljene Komande Nije Ispravan:";
            // 
            // kodPrimljeneKomandeNijeIspravanCheckBox
            // 
            this.kodPrimljeneKomandeNijeIspravanCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "KodPrimljeneKomandeNijeIspravan", true));
            this.kodPrimljeneKomandeNijeIspravanCheckBox.Location = new System.Drawing.Point(208, 312);
            this.kodPrimljeneKomandeNijeIspravanCheckBox.Name = "kodPrimljeneKomandeNijeIspravanCheckBox";
            this.kodPrimljeneKomandeNijeIspravanCheckBox.Size = new System.Drawing.Size(104, 24);
            this.kodPrimljeneKomandeNijeIspravanCheckBox.TabIndex = 24;
            this.kodPrimljeneKomandeNijeIspravanCheckBox.TabStop = false;
            this.kodPrimljeneKomandeNijeIspravanCheckBox.UseVisualStyleBackColor = true;
            // 
            // komandaNijeDozvoljenauFiskModuLabel
            // 
            komandaNijeDozvoljenauFiskModuLabel.AutoSize = true;
            komandaNijeDozvoljenauFiskModuLabel.Location = new System.Drawing.Point(12, 347);
            komandaNijeDozvoljenauFiskModuLabel.Name = "komandaNijeDozvoljenauFiskModuLabel";
            komandaNijeDozvoljenauFiskModuLabel.Size = new System.Drawing.Size(190, 13);
            komandaNijeDozvoljenauFiskModuLabel.TabIndex = 25;
            komandaNijeDozvoljenauFiskModuLabel.Text = "Komanda Nije Dozvoljenau Fisk Modu:";
            // 
            // komandaNijeDozvoljenauFiskModuCheckBox
            // 
            this.komandaNijeDozvoljenauFiskModuCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "KomandaNijeDozvoljenauFiskModu", true));
            this.komandaNijeDozvoljenauFiskModuCheckBox.Location = new System.Drawing.Point(208, 342);
            this.komandaNijeDozvoljenauFiskModuCheckBox.Name = "komandaNijeDozvoljenauFiskModuCheckBox";
            this.komandaNijeDozvoljenauFiskModuCheckBox.Size = new System.Drawing.Size(104, 24);
            this.komandaNijeDozvoljenauFiskModuCheckBox.TabIndex = 26;
            this.komandaNijeDozvoljenauFiskModuCheckBox.TabStop = false;
            this.komandaNijeDozvoljenauFiskModuCheckBox.UseVisualStyleBackColor = true;
            // 
            // maloPapiraObeTrakeLabel
            // 
            maloPapiraObeTrakeLabel.AutoSize = true;
            maloPapiraObeTrakeLabel.Location = new System.Drawing.Point(12, 377);
            maloPapiraObeTrakeLabel.Name = "maloPapiraObeTrakeLabel";
            maloPapiraObeTrakeLabel.Size = new System.Drawing.Size(120, 13);
            maloPapiraObeTrakeLabel.TabIndex = 27;
            maloPapiraObeTrakeLabel.Text = "Malo Papira Obe Trake:";
            // 
            // maloPapiraObeTrakeCheckBox
            // 
            this.maloPapiraObeTrakeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "MaloPapiraObeTrake", true));
            this.maloPapiraObeTrakeCheckBox.Location = new System.Drawing.Point(208, 372);
            this.maloPapiraObeTrakeCheckBox.Name = "maloPapiraObeTrakeCheckBox";
            this.maloPapiraObeTrakeCheckBox.Size = new System.Drawing.Size(104, 24);
            this.maloPapiraObeTrakeCheckBox.TabIndex = 28;
            this.maloPapiraObeTrakeCheckBox.TabStop = false;
            this.maloPapiraObeTrakeCheckBox.UseVisualStyleBackColor = true;
            // 
            // neispravanMehanizamLabel
            // 
            neispravanMehanizamLabel.AutoSize = true;
            neispravanMehanizamLabel.Location = new System.Drawing.Point(12, 407);
            neispravanMehanizamLabel.Name = "neispravanMehanizamLabel";
            neispravanMehanizamLabel.Size = new System.Drawing.Size(121, 13);
            neispravanMehanizamLabel.TabIndex = 29;
            neispravanMehanizamLabel.Text = "Neispravan Mehanizam:";
            // 
            // neispravanMehanizamCheckBox
            // 
            this.neispravanMehanizamCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "NeispravanMehanizam", true));
            this.neispravanMehanizamCheckBox.Location = new System.Drawing.Point(208, 402);
            this.neispravanMehanizamCheckBox.Name = "neispravanMehanizamCheckBox";
            this.neispravanMehanizamCheckBox.Size = new System.Drawing.Size(104, 24);
            this.neispravanMehanizamCheckBox.TabIndex = 30;
            this.neispravanMehanizamCheckBox.TabStop = false;
            this.neispravanMehanizamCheckBox.UseVisualStyleBackColor = true;
            // 
            // nemaPapiraObeTrekeLabel
            // 
            nemaPapiraObeTrekeLabel.AutoSize = true;
            nemaPapiraObeTrekeLabel.Location = new System.Drawing.Point(12, 437);
            nemaPapiraObeTrekeLabel.Name = "nemaPapiraObeTrekeLabel";
            nemaPapiraObeTrekeLabel.Size = new System.Drawing.Size(125, 13);
            nemaPapiraObeTrekeLabel.TabIndex = 31;
            nemaPapiraObeTrekeLabel.Text = "Nema Papira Obe Treke:";
            // 
            // nemaPapiraObeTrekeCheckBox
            // 
            this.nemaPapiraObeTrekeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "NemaPapiraObeTreke", true));
            this.nemaPapiraObeTrekeCheckBox.Location = new System.Drawing.Point(208, 432);
            this.nemaPapiraObeTrekeCheckBox.Name = "nemaPapiraObeTrekeCheckBox";
            this.nemaPapiraObeTrekeCheckBox.Size = new System.Drawing.Size(104, 24);
            this.nemaPapiraObeTrekeCheckBox.TabIndex = 32;
            this.nemaPapiraObeTrekeCheckBox.TabStop = false;
            this.nemaPapiraObeTrekeCheckBox.UseVisualStyleBackColor = true;
            // 
            // nemePapiraKontrolnaTrakaLabel
            // 
            nemePapiraKontrolnaTrakaLabel.AutoSize = true;
            nemePapiraKontrolnaTrakaLabel.Location = new System.Drawing.Point(340, 17);
            nemePapiraKontrolnaTrakaLabel.Name = "nemePapiraKontrolnaTrakaLabel";
            nemePapiraKontrolnaTrakaLabel.Size = new System.Drawing.Size(150, 13);
            nemePapiraKontrolnaTrakaLabel.TabIndex = 33;
            nemePapiraKontrolnaTrakaLabel.Text = "Neme Papira Kontrolna Traka:";
            // 
            // nemePapiraKontrolnaTrakaCheckBox
            // 
            this.nemePapiraKontrolnaTrakaCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "NemePapiraKontrolnaTraka", true));
            this.nemePapiraKontrolnaTrakaCheckBox.Location = new System.Drawing.Point(536, 12);
            this.nemePapiraKontrolnaTrakaCheckBox.Name = "nemePapiraKontrolnaTrakaCheckBox";
            this.nemePapiraKontrolnaTrakaCheckBox.Size = new System.Drawing.Size(104, 24);
            this.nemePapiraKontrolnaTrakaCheckBox.TabIndex = 34;
            this.nemePapiraKontrolnaTrakaCheckBox.TabStop = false;
            this.nemePapiraKontrolnaTrakaCheckBox.UseVisualStyleBackColor = true;
            // 
            // nePostojiModulFMLabel
            // 
            nePostojiModulFMLabel.AutoSize = true;
            nePostojiModulFMLabel.Location = new System.Drawing.Point(340, 47);
            nePostojiModulFMLabel.Name = "nePostojiModulFMLabel";
            nePostojiModulFMLabel.Size = new System.Drawing.Size(108, 13);
            nePostojiModulFMLabel.TabIndex = 35;
            nePostojiModulFMLabel.Text = "Ne Postoji Modul FM:";
            // 
            // nePostojiModulFMCheckBox
            // 
            this.nePostojiModulFMCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "NePostojiModulFM", true));
            this.nePostojiModulFMCheckBox.Location = new System.Drawing.Point(536, 42);
            this.nePostojiModulFMCheckBox.Name = "nePostojiModulFMCheckBox";
            this.nePostojiModulFMCheckBox.Size = new System.Drawing.Size(104, 24);
            this.nePostojiModulFMCheckBox.TabIndex = 36;
            this.nePostojiModulFMCheckBox.TabStop = false;
            this.nePostojiModulFMCheckBox.UseVisualStyleBackColor = true;
            // 
            // nijePovezanSaDisplejemLabel
            // 
            nijePovezanSaDisplejemLabel.AutoSize = true;
            nijePovezanSaDisplejemLabel.Location = new System.Drawing.Point(340, 77);
            nijePovezanSaDisplejemLabel.Name = "nijePovezanSaDisplejemLabel";
            nijePovezanSaDisplejemLabel.Size = new System.Drawing.Size(137, 13);
            nijePovezanSaDisplejemLabel.TabIndex = 37;
            nijePovezanSaDisplejemLabel.Text = "Nije Povezan Sa Displejem:";
            // 
            // nijePovezanSaDisplejemCheckBox
            // 
            this.nijePovezanSaDisplejemCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "NijePovezanSaDisplejem", true));
            this.nijePovezanSaDisplejemCheckBox.Location = new System.Drawing.Point(536, 72);
            this.nijePovezanSaDisplejemCheckBox.Name = "nijePovezanSaDisplejemCheckBox";
            this.nijePovezanSaDisplejemCheckBox.Size = new System.Drawing.Size(104, 24);
            this.nijePovezanSaDisplejemCheckBox.TabIndex = 38;
            this.nijePovezanSaDisplejemCheckBox.TabStop = false;
            this.nijePovezanSaDisplejemCheckBox.UseVisualStyleBackColor = true;
            // 
            // opstaGreskaLabel
            // 
            opstaGreskaLabel.AutoSize = true;
            opstaGreskaLabel.Location = new System.Drawing.Point(340, 107);
            opstaGreskaLabel.Name = "opstaGreskaLabel";
            opstaGreskaLabel.Size = new System.Drawing.Size(75, 13);
            opstaGreskaLabel.TabIndex = 39;
            opstaGreskaLabel.Text = "Opsta Greska:";
            // 
            // opstaGreskaCheckBox
            // 
            this.opstaGreskaCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "OpstaGreska", true));
            this.opstaGreskaCheckBox.Location = new System.Drawing.Point(536, 102);
            this.opstaGreskaCheckBox.Name = "opstaGreskaCheckBox";
            this.opstaGreskaCheckBox.Size = new System.Drawing.Size(104, 24);
            this.opstaGreskaCheckBox.TabIndex = 40;
            this.opstaGreskaCheckBox.TabStop = false;
            this.opstaGreskaCheckBox.UseVisualStyleBackColor = true;
            // 
            // otvorenFiskalniIsecakLabel
            // 
            otvorenFiskalniIsecakLabel.AutoSize = true;
            otvorenFiskalniIsecakLabel.Location = new System.Drawing.Point(340, 137);
            otvorenFiskalniIsecakLabel.Name = "otvorenFiskalniIsecakLabel";
            otvorenFiskalniIsecakLabel.Size = new System.Drawing.Size(121, 13);
            otvorenFiskalniIsecakLabel.TabIndex = 41;
            otvorenFiskalniIsecakLabel.Text = "Otvoren Fiskalni Isecak:";
            // 
            // otvorenFiskalniIsecakCheckBox
            // 
            this.otvorenFiskalniIsecakCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "OtvorenFiskalniIsecak", true));
            this.otvorenFiskalniIsecakCheckBox.Location = new System.Drawing.Point(536, 132);
            this.otvorenFiskalniIsecakCheckBox.Name = "otvorenFiskalniIsecakCheckBox";
            this.otvorenFiskalniIsecakCheckBox.Size = new System.Drawing.Size(104, 24);
            this.otvorenFiskalniIsecakCheckBox.TabIndex = 42;
            this.otvorenFiskalniIsecakCheckBox.TabStop = false;
            this.otvorenFiskalniIsecakCheckBox.UseVisualStyleBackColor = true;
            // 
            // otvorenNefiskalniIsecakLabel
            // 
            otvorenNefiskalniIsecakLabel.AutoSize = true;
            otvorenNefiskalniIsecakLabel.Location = new System.Drawing.Point(340, 167);
            otvorenNefiskalniIsecakLabel.Name = "otvorenNefiskalniIsecakLabel";
            otvorenNefiskalniIsecakLabel.Size = new System.Drawing.Size(132, 13);
            otvorenNefiskalniIsecakLabel.TabIndex = 43;
            otvorenNefiskalniIsecakLabel.Text = "Otvoren Nefiskalni Isecak:";
            // 
            // otvorenNefiskalniIsecakCheckBox
            // 
            this.otvorenNefiskalniIsecakCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "OtvorenNefiskalniIsecak", true));
            this.otvorenNefiskalniIsecakCheckBox.Location = new System.Drawing.Point(536, 162);
            this.otvorenNefiskalniIsecakCheckBox.Name = "otvorenNefiskalniIsecakCheckBox";
            this.otvorenNefiskalniIsecakCheckBox.Size = new System.Drawing.Size(104, 24);
            this.otvorenNefiskalniIsecakCheckBox.TabIndex = 44;
            this.otvorenNefiskalniIsecakCheckBox.TabStop = false;
            this.otvorenNefiskalniIsecakCheckBox.UseVisualStyleBackColor = true;
            // 
            // paripPriKrajuKontrolnaTrakaLabel
            // 
            paripPriKrajuKontrolnaTrakaLabel.AutoSize = true;
            paripPriKrajuKontrolnaTrakaLabel.Location = new System.Drawing.Point(340, 197);
            paripPriKrajuKontrolnaTrakaLabel.Name = "paripPriKrajuKontrolnaTrakaLabel";
            paripPriKrajuKontrolnaTrakaLabel.Size = new System.Drawing.Size(155, 13);
            paripPriKrajuKontrolnaTrakaLabel.TabIndex = 45;
            paripPriKrajuKontrolnaTrakaLabel.Text = "Parip Pri Kraju Kontrolna Traka:";
            // 
            // paripPriKrajuKontrolnaTrakaCheckBox
            // 
            this.paripPriKrajuKontrolnaTrakaCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "ParipPriKrajuKontrolnaTraka", true));
            this.paripPriKrajuKontrolnaTrakaCheckBox.Location = new System.Drawing.Point(536, 192);
            this.paripPriKrajuKontrolnaTrakaCheckBox.Name = "paripPriKrajuKontrolnaTrakaCheckBox";
            this.paripPriKrajuKontrolnaTrakaCheckBox.Size = new System.Drawing.Size(104, 24);
            this.paripPriKrajuKontrolnaTrakaCheckBox.TabIndex = 46;
            this.paripPriKrajuKontrolnaTrakaCheckBox.TabStop = false;
            this.paripPriKrajuKontrolnaTrakaCheckBox.UseVisualStyleBackColor = true;
            // 
            // poklopacOtvorenLabel
            // 
            poklopacOtvorenLabel.AutoSize = true;
            poklopacOtvorenLabel.Location = new System.Drawing.Point(340, 227);
            poklopacOtvorenLabel.Name = "poklopacOtvorenLabel";
            poklopacOtvorenLabel.Size = new System.Drawing.Size(96, 13);
            poklopacOtvorenLabel.TabIndex = 47;
            poklopacOtvorenLabel.Text = "Poklopac Otvoren:";
            // 
            // poklopacOtvorenCheckBox
            // 
            this.poklopacOtvorenCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "PoklopacOtvoren", true));
            this.poklopacOtvorenCheckBox.Location = new System.Drawing.Point(536, 222);
            this.poklopacOtvorenCheckBox.Name = "poklopacOtvorenCheckBox";
            this.poklopacOtvorenCheckBox.Size = new System.Drawing.Size(104, 24);
            this.poklopacOtvorenCheckBox.TabIndex = 48;
            this.poklopacOtvorenCheckBox.TabStop = false;
            this.poklopacOtvorenCheckBox.UseVisualStyleBackColor = true;
            // 
            // programiraniJeSerBrojFMLabel
            // 
            programiraniJeSerBrojFMLabel.AutoSize = true;
            programiraniJeSerBrojFMLabel.Location = new System.Drawing.Point(340, 257);
            programiraniJeSerBrojFMLabel.Name = "programiraniJeSerBrojFMLabel";
            programiraniJeSerBrojFMLabel.Size = new System.Drawing.Size(140, 13);
            programiraniJeSerBrojFMLabel.TabIndex = 49;
            programiraniJeSerBrojFMLabel.Text = "Programirani Je Ser Broj FM:";
            // 
            // programiraniJeSerBrojFMCheckBox
            // 
            this.programiraniJeSerBrojFMCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "ProgramiraniJeSerBrojFM", true));
            this.programiraniJeSerBrojFMCheckBox.Location = new System.Drawing.Point(536, 252);
            this.programiraniJeSerBrojFMCheckBox.Name = "programiraniJeSerBrojFMCheckBox";
            this.programiraniJeSerBrojFMCheckBox.Size = new System.Drawing.Size(104, 24);
            this.programiraniJeSerBrojFMCheckBox.TabIndex = 50;
            this.programiraniJeSerBrojFMCheckBox.TabStop = false;
            this.programiraniJeSerBrojFMCheckBox.UseVisualStyleBackColor = true;
            // 
            // rAMUnistenLabel
            // 
            rAMUnistenLabel.AutoSize = true;
            rAMUnistenLabel.Location = new System.Drawing.Point(340, 287);
            rAMUnistenLabel.Name = "rAMUnistenLabel";
            rAMUnistenLabel.Size = new System.Drawing.Size(70, 13);
            rAMUnistenLabel.TabIndex = 51;
            rAMUnistenLabel.Text = "RAMUnisten:";
            // 
            // rAMUnistenCheckBox
            // 
            this.rAMUnistenCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "RAMUnisten", true));
            this.rAMUnistenCheckBox.Location = new System.Drawing.Point(536, 282);
            this.rAMUnistenCheckBox.Name = "rAMUnistenCheckBox";
            this.rAMUnistenCheckBox.Size = new System.Drawing.Size(104, 24);
            this.rAMUnistenCheckBox.TabIndex = 52;
            this.rAMUnistenCheckBox.TabStop = false;
            this.rAMUnistenCheckBox.UseVisualStyleBackColor = true;
            // 
            // sintaksnaGreskaLabel
            // 
            sintaksnaGreskaLabel.AutoSize = true;
            sintaksnaGreskaLabel.Location = new System.Drawing.Point(340, 317);
            sintaksnaGreskaLabel.Name = "sintaksnaGreskaLabel";
            sintaksnaGreskaLabel.Size = new System.Drawing.Size(94, 13);
            sintaksnaGreskaLabel.TabIndex = 53;
            sintaksnaGreskaLabel.Text = "Sintaksna Greska:";
            // 
            // sintaksnaGreskaCheckBox
            // 
            this.sintaksnaGreskaCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "SintaksnaGreska", true));
            this.sintaksnaGreskaCheckBox.Location = new System.Drawing.Point(536, 312);
            this.sintaksnaGreskaCheckBox.Name = "sintaksnaGreskaCheckBox";
            this.sintaksnaGreskaCheckBox.Size = new System.Drawing.Size(104, 24);
            this.sintaksnaGreskaCheckBox.TabIndex = 54;
            this.sintaksnaGreskaCheckBox.TabStop = false;
            this.sintaksnaGreskaCheckBox.UseVisualStyleBackColor = true;
            // 
            // stampacJeUFiskalnomRaduLabel
            // 
            stampacJeUFiskalnomRaduLabel.AutoSize = true;
            stampacJeUFiskalnomRaduLabel.Location = new System.Drawing.Point(340, 347);
            stampacJeUFiskalnomRaduLabel.Name = "stampacJeUFiskalnomRaduLabel";
            stampacJeUFiskalnomRaduLabel.Size = new System.Drawing.Size(153, 13);
            stampacJeUFiskalnomRaduLabel.TabIndex = 55;
            stampacJeUFiskalnomRaduLabel.Text = "Stampac Je UFiskalnom Radu:";
            // 
            // stampacJeUFiskalnomRaduCheckBox
            // 
            this.stampacJeUFiskalnomRaduCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "StampacJeUFiskalnomRadu", true));
            this.stampacJeUFiskalnomRaduCheckBox.Location = new System.Drawing.Point(536, 342);
            this.stampacJeUFiskalnomRaduCheckBox.Name = "stampacJeUFiskalnomRaduCheckBox";
            this.stampacJeUFiskalnomRaduCheckBox.Size = new System.Drawing.Size(104, 24);
            this.stampacJeUFiskalnomRaduCheckBox.TabIndex = 56;
            this.stampacJeUFiskalnomRaduCheckBox.TabStop = false;
            this.stampacJeUFiskalnomRaduCheckBox.UseVisualStyleBackColor = true;
            // 
            // veciBrojZnakovaOdDozvoljenogLabel
            // 
            veciBrojZnakovaOdDozvoljenogLabel.AutoSize = true;
            veciBrojZnakovaOdDozvoljenogLabel.Location = new System.Drawing.Point(340, 377);
            veciBrojZnakovaOdDozvoljenogLabel.Name = "veciBrojZnakovaOdDozvoljenogLabel";
            veciBrojZnakovaOdDozvoljenogLabel.Size = new System.Drawing.Size(177, 13);
            veciBrojZnakovaOdDozvoljenogLabel.TabIndex = 57;
            veciBrojZnakovaOdDozvoljenogLabel.Text = "Veci Broj Znakova Od Dozvoljenog:";
            // 
            // veciBrojZnakovaOdDozvoljenogCheckBox
            // 
            this.veciBrojZnakovaOdDozvoljenogCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "VeciBrojZnakovaOdDozvoljenog", true));
            this.veciBrojZnakovaOdDozvoljenogCheckBox.Location = new System.Drawing.Point(536, 372);
            this.veciBrojZnakovaOdDozvoljenogCheckBox.Name = "veciBrojZnakovaOdDozvoljenogCheckBox";
            this.veciBrojZnakovaOdDozvoljenogCheckBox.Size = new System.Drawing.Size(104, 24);
            this.veciBrojZnakovaOdDozvoljenogCheckBox.TabIndex = 58;
            this.veciBrojZnakovaOdDozvoljenogCheckBox.TabStop = false;
            this.veciBrojZnakovaOdDozvoljenogCheckBox.UseVisualStyleBackColor = true;
            // 
            // zadajeTransparentniDisplejLabel
            // 
            zadajeTransparentniDisplejLabel.AutoSize = true;
            zadajeTransparentniDisplejLabel.Location = new System.Drawing.Point(340, 407);
            zadajeTransparentniDisplejLabel.Name = "zadajeTransparentniDisplejLabel";
            zadajeTransparentniDisplejLabel.Size = new System.Drawing.Size(145, 13);
            zadajeTransparentniDisplejLabel.TabIndex = 59;
            zadajeTransparentniDisplejLabel.Text = "Zadaje Transparentni Displej:";
            // 
            // zadajeTransparentniDisplejCheckBox
            // 
            this.zadajeTransparentniDisplejCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "ZadajeTransparentniDisplej", true));
            this.zadajeTransparentniDisplejCheckBox.Location = new System.Drawing.Point(536, 402);
            this.zadajeTransparentniDisplejCheckBox.Name = "zadajeTransparentniDisplejCheckBox";
            this.zadajeTransparentniDisplejCheckBox.Size = new System.Drawing.Size(104, 24);
            this.zadajeTransparentniDisplejCheckBox.TabIndex = 60;
            this.zadajeTransparentniDisplejCheckBox.TabStop = false;
            this.zadajeTransparentniDisplejCheckBox.UseVisualStyleBackColor = true;
            // 
            // zadateSuPoreskeStopeLabel
            // 
            zadateSuPoreskeStopeLabel.AutoSize = true;
            zadateSuPoreskeStopeLabel.Location = new System.Drawing.Point(340, 437);
            zadateSuPoreskeStopeLabel.Name = "zadateSuPoreskeStopeLabel";
            zadateSuPoreskeStopeLabel.Size = new System.Drawing.Size(133, 13);
            zadateSuPoreskeStopeLabel.TabIndex = 61;
            zadateSuPoreskeStopeLabel.Text = "Zadate Su Poreske Stope:";
            // 
            // zadateSuPoreskeStopeCheckBox
            // 
            this.zadateSuPoreskeStopeCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.statusBitsBindingSource, "ZadateSuPoreskeStope", true));
            this.zadateSuPoreskeStopeCheckBox.Location = new System.Drawing.Point(536, 432);
            this.zadateSuPoreskeStopeCheckBox.Name = "zadateSuPoreskeStopeCheckBox";
            this.zadateSuPoreskeStopeCheckBox.Size = new System.Drawing.Size(104, 24);
            this.zadateSuPoreskeStopeCheckBox.TabIndex = 62;
            this.zadateSuPoreskeStopeCheckBox.TabStop = false;
            this.zadateSuPoreskeStopeCheckBox.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(266, 462);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(121, 37);
            this.button1.TabIndex = 0;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(536, 462);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(54, 37);
            this.button2.TabIndex = 63;
            this.button2.Text = "Izlaz";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // statusBitsBindingSource
            // 
            this.statusBitsBindingSource.AllowNew = false;
            this.statusBitsBindingSource.DataSource = typeof(FP.StatusBits);
            // 
            // frmStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(652, 508);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(brzinaPrenosaNaPortJeZadataLabel);
            this.Controls.Add(this.brzinaPrenosaNaPortJeZadataCheckBox);
            this.Controls.Add(datumIVremeNisuZadatiLabel);
            this.Controls.Add(this.datumIVremeNisuZadatiCheckBox);
            this.Controls.Add(dozvoljenoAutomatskoSecenjeLabel);
            this.Controls.Add(this.dozvoljenoAutomatskoSecenjeCheckBox);
            this.Controls.Add(fiskalnaMemorijaFormatiranaLabel);
            this.Controls.Add(this.fiskalnaMemorijaFormatiranaCheckBox);
            this.Controls.Add(fiskalnaMemorijaReadOnlyLabel);
            this.Controls.Add(this.fiskalnaMemorijaReadOnlyCheckBox);
            this.Controls.Add(fiskalnaMemorijeJePunaLabel);
            this.Controls.Add(this.fiskalnaMemorijeJePunaCheckBox);
            this.Controls.Add(gresakaFiskMemorijeLabel);
            this.Controls.Add(this.gresakaFiskMemorijeCheckBox);
            this.Controls.Add(greskaKodUpisaUFMLabel);
            this.Controls.Add(this.greskaKodUpisaUFMCheckBox);
            this.Controls.Add(hitnoBrisanjeLabel);
            this.Controls.Add(this.hitnoBrisanjeCheckBox);
            this.Controls.Add(imaManjeOd50MestaZaUpisUFMLabel);
            this.Controls.Add(this.imaManjeOd50MestaZaUpisUFMCheckBox);
            this.Controls.Add(kodPrimljeneKomandeNijeIspravanLabel);
            this.Controls.Add(this.kodPrimljeneKomandeNijeIspravanCheckBox);
            this.Controls.Add(komandaNijeDozvoljenauFiskModuLabel);
            this.Controls.Add(this.komandaNijeDozvoljenauFiskModuCheckBox);
            this.Controls.Add(maloPapiraObeTrakeLabel);
            this.Controls.Add(this.maloPapiraObeTrakeCheckBox);
            this.Controls.Add(neispravanMehanizamLabel);
            this.Controls.Add(this.neispravanMehanizamCheckBox);
            this.Controls.Add(nemaPapiraObeTrekeLabel);
            this.Controls.Add(this.nemaPapiraObeTrekeCheckBox);
            this.Controls.Add(nemePapiraKontrolnaTrakaLabel);
            this.Controls.Add(this.nemePapiraKontrolnaTrakaCheckBox);
            this.Controls.Add(nePostojiModulFMLabel);
            this.Controls.Add(this.nePostojiModulFMCheckBox);
            this.Controls.Add(nijePovezanSaDisplejemLabel);
            this.Controls.Add(this.nijePovezanSaDisplejemCheckBox);
            this.Controls.Add(opstaGreskaLabel);
            this.Controls.Add(this.opstaGreskaCheckBox);
            this.Controls.Add(otvorenFiskalniIsecakLabel);
            this.Controls.Add(this.otvorenFiskalniIsecakCheckBox);
            this.Controls.Add(otvorenNefiskalniIsecakLabel);
            this.Controls.Add(this.otvorenNefiskalniIsecakCheckBox);
            this.Controls.Add(paripPriKrajuKontrolnaTrakaLabel);
            this.Controls.Add(this.paripPriKrajuKontrolnaTrakaCheckBox);
            this.Controls.Add(poklopacOtvorenLabel);
            this.Controls.Add(this.poklopacOtvorenCheckBox);
            this.Controls.Add(programiraniJeSerBrojFMLabel);
            this.Controls.Add(this.programiraniJeSerBrojFMCheckBox);
            this.Controls.Add(rAMUnistenLabel);
            this.Controls.Add(this.rAMUnistenCheckBox);
            this.Controls.Add(sintaksnaGreskaLabel);
            this.Controls.Add(this.sintaksnaGreskaCheckBox);
            this.Controls.Add(stampacJeUFiskalnomRaduLabel);
            this.Controls.Add(this.stampacJeUFiskalnomRaduCheckBox);
            this.Controls.Add(veciBrojZnakovaOdDozvoljenogLabel);
            this.Controls.Add(this.veciBrojZnakovaOdDozvoljenogCheckBox);
            this.Controls.Add(zadajeTransparentniDisplejLabel);
            this.Controls.Add(this.zadajeTransparentniDisplejCheckBox);
            this.Controls.Add(zadateSuPoreskeStopeLabel);
            this.Controls.Add(this.zadateSuPoreskeStopeCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Status Fiskalnog Štampača";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStatus_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.statusBitsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox brzinaPrenosaNaPortJeZadataCheckBox;
        private System.Windows.Forms.CheckBox datumIVremeNisuZadatiCheckBox;
        private System.Windows.Forms.CheckBox dozvoljenoAutomatskoSecenjeCheckBox;
        private System.Windows.Forms.CheckBox fiskalnaMemorijaFormatiranaCheckBox;
        private System.Windows.Forms.CheckBox fiskalnaMemorijaReadOnlyCheckBox;
        private System.Windows.Forms.CheckBox fiskalnaMemorijeJePunaCheckBox;
        private System.Windows.Forms.CheckBox gresakaFiskMemorijeCheckBox;
        private System.Windows.Forms.CheckBox greskaKodUpisaUFMCheckBox;
        private System.Windows.Forms.CheckBox hitnoBrisanjeCheckBox;
        private System.Windows.Forms.CheckBox imaManjeOd50MestaZaUpisUFMCheckBox;
        private System.Windows.Forms.CheckBox kodPrimljeneKomandeNijeIspravanCheckBox;
        private System.Windows.Forms.CheckBox komandaNijeDozvoljenauFiskModuCheckBox;
        private System.Windows.Forms.CheckBox maloPapiraObeTrakeCheckBox;
        private System.Windows.Forms.CheckBox neispravanMehanizamCheckBox;
        private System.Windows.Forms.CheckBox nemaPapiraObeTrekeCheckBox;
        private System.Windows.Forms.CheckBox nemePapiraKontrolnaTrakaCheckBox;
        private System.Windows.Forms.CheckBox nePostojiModulFMCheckBox;
        private System.Windows.Forms.CheckBox nijePovezanSaDisplejemCheckBox;
        private System.Windows.Forms.CheckBox opstaGreskaCheckBox;
        private System.Windows.Forms.CheckBox otvorenFiskalniIsecakCheckBox;
        private System.Windows.Forms.CheckBox otvorenNefiskalniIsecakCheckBox;
        private System.Windows.Forms.CheckBox paripPriKrajuKontrolnaTrakaCheckBox;
        private System.Windows.Forms.CheckBox poklopacOtvorenCheckBox;
        private System.Windows.Forms.CheckBox programiraniJeSerBrojFMCheckBox;
        private System.Windows.Forms.CheckBox rAMUnistenCheckBox;
        private System.Windows.Forms.CheckBox sintaksnaGreskaCheckBox;
        private System.Windows.Forms.CheckBox stampacJeUFiskalnomRaduCheckBox;
        private System.Windows.Forms.CheckBox veciBrojZnakovaOdDozvoljenogCheckBox;
        private System.Windows.Forms.CheckBox zadajeTransparentniDisplejCheckBox;
        private System.Windows.Forms.CheckBox zadateSuPoreskeStopeCheckBox;
        private System.Windows.Forms.BindingSource statusBitsBindingSource;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
