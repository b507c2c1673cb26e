using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using ZaltaRio.Data;
using ZaltaRio.DataAccess;
using ZaltaRio.FP;
using ViewModel = ZaltaRio.Data.ViewModel;

namespace ZaltaRio
{
	/// <summary>
	/// The register screen: its state, start-up, printer messages and the keys and buttons that drive the
	/// receipt methods of FormKasaEf.cs.
	/// </summary>
	public partial class FormKasaEf
	{
		private readonly IKasaUow _uow;
		private readonly ILogger<FormKasaEf> _logger;
		private IKasa _kasa1;
		private ArtikliFP ArtikliFP;
		private IEnumerable<ArtikliFp> _artikliLista;
		private List<Partneri> _partneriLista;
		private ArtikliFp redArtikal;
		private ViewModel.KasaFpViewModel _redKasaFp;
		private Naplata naplata;
		private StreamWriter _logKase;
		private decimal _popustKartica;
		private bool _zabraniUnos;
		private bool _barkodStop;
		private bool _fpOnline;
		private bool hasChanges;
		private bool KolicinaOK = true;
		private bool PopustOk = true;
		/// <summary>The shop's codes from the fiscal service; this register runs without one, so it stays null.</summary>
		private Shop _shop;

		private class Shop
		{
			public string BusinessUnitCode;
			public string TcrCode;
		}

		/// <summary>When set, the screen works on that one document and opens no new receipt.</summary>
		public int BrojFilter { get; set; }

		public FormKasaEf(IKasaUow uow, ILogger<FormKasaEf> logger)
		{
			_uow = uow;
			_logger = logger;
			InitializeComponent();
		}

		/// <summary>The receipt on the screen; the line grid follows it.</summary>
		private ViewModel.KasaFpViewModel RedKasaFp
		{
			get { return _redKasaFp; }
			set
			{
				if (_redKasaFp != null) _redKasaFp.PropertyChanged -= RedKasaFp_PropertyChanged;
				_redKasaFp = value;
				if (_redKasaFp != null) _redKasaFp.PropertyChanged += RedKasaFp_PropertyChanged;
				dvStavke.DataSource = (object)_redKasaFp?.Stavke ?? typeof(ViewModel.KasaFpStavkaViewModel);
			}
		}

		private void RedKasaFp_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ViewModel.KasaFpViewModel.Stavke)) dvStavke.DataSource = _redKasaFp.Stavke;
		}

		/// <summary>Whether the fiscal printer answers; shown in the title.</summary>
		public bool FpOnline
		{
			get { return _fpOnline; }
			set
			{
				_fpOnline = value;
				Text = $"ZaltaRio Kasa {Opcije.KasaBroj}" + (value ? "" : " - fiskalni printer nije na vezi");
			}
		}

		private void FormKasaEf_Load(object sender, EventArgs e)
		{
			_artikliLista = _uow.ArtikliFps.ToList();
			grdArtikli.DataSource = _artikliLista;
			ProveriPartnere();

			_kasa1 = ArtikliFP.NovaKasa();
			_kasa1.Poruka += Kasa1_Poruka;
			ArtikliFP = new ArtikliFP(_kasa1);
			FpOnline = _kasa1.SpremiPort() && _kasa1.IsOnLine();

			NoviRacun();
			ArtikalTextBox.Focus();
		}

		/// <summary>The entry log and the printer's port are let go with the screen.</summary>
		private void FormKasaEf_FormClosed(object sender, FormClosedEventArgs e)
		{
			_logKase?.Dispose();
			_kasa1?.Dispose();
		}

		/// <summary>Finds the article by its code; false (and nothing chosen) when there is none.</summary>
		private bool Artikal(int sifra)
		{
			redArtikal = _artikliLista.FirstOrDefault(a => a.Sifra == sifra);
			if (redArtikal == null)
			{
				lblNaziv.Text = $"Nepostojeći artikal: {sifra}";
				return false;
			}
			lblNaziv.Text = $"{redArtikal.NazivArtikla}  {redArtikal.Cena:N2}";
			return true;
		}

		private void ArtikalTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter) return;
			e.SuppressKeyPress = true;
			string sifra = ArtikalTextBox.Text.Trim();
			if (!int.TryParse(sifra, out int iSifra) || !Artikal(iSifra))
			{
				if (sifra.Length > 0) lblNaziv.Text = $"Nepostojeći artikal: {sifra}";
				ArtikalTextBox.Value = null;
				return;
			}
			Dodaj(sifra, KolicinaTextBox.Value as decimal? ?? 0, PopustTextBox.Value as decimal? ?? 0, false);
		}

		private void KolicinaTextBox_Validating(object sender, CancelEventArgs e)
		{
			KolicinaOK = KolicinaTextBox.Value is decimal;
			if (!KolicinaOK) lblNaziv.Text = "Neispravna količina";
		}

		private void PopustTextBox_Validating(object sender, CancelEventArgs e)
		{
			PopustOk = PopustTextBox.Value is decimal p && p >= 0 && p <= 100;
			if (!PopustOk) lblNaziv.Text = "Popust mora biti od 0 do 100";
		}

		/// <summary>+ and − on the numeric keypad raise and lower the current line's quantity.</summary>
		private void FormKasaEf_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Add:
					KolicinaPlus1();
					break;
				case Keys.Subtract:
					KolicinaMinus1();
					break;
				default:
					return;
			}
			grdKasa.Refresh();
			e.SuppressKeyPress = true;
		}

		private void cmdStornoStavke_Click(object sender, EventArgs e)
		{
			StornoSt();
		}

		private void cmdStorno_Click(object sender, EventArgs e)
		{
			StornoRacuna();
		}

		/// <summary>
		/// Cash: the receipt is paid and printed on the fiscal printer (KasaA), saved as sent, and a new receipt
		/// begins. When the printer does not close it, the receipt stays on the screen to be paid again.
		/// </summary>
		private void cmdGotovina_Click(object sender, EventArgs e)
		{
			if (RedKasaFp == null || RedKasaFp.Broj <= 0) return;
			KasaFp racun = _uow.KasaFps.Include(k => k.KasaFpSts).First(k => k.Broj == RedKasaFp.Broj);
			racun.SetArtikliLista(_artikliLista.ToList());
			var kasa = new KasaA(_uow.PlKartices.ToList(), _partneriLista) { RedRacun = racun, Kasa1 = _kasa1 };
			if (!kasa.GotovinskaNaplata() || !kasa.StampaRacuna())
			{
				ErrPoruka("Račun nije odštampan na fiskalnom printeru. Naplatite ga ponovo.", "Gotovina");
				return;
			}
			kasa.KasaBlokA.BlokUKasaA(racun);
			racun.Ok = true;
			_uow.InserOrUpdate(racun);
			RedKasaFp = null;
			NoviRacun();
			lblNaziv.Text = $"Naplaćeno: {racun.Gotovina:N2}";
			ArtikalTextBox.Focus();
		}

		/// <summary>Payment is possible only with lines on the receipt.</summary>
		private void StatusDugmadiNaplata(bool omoguci)
		{
			cmdGotovina.Enabled = omoguci;
			timerSlobodnaKasa.Enabled = !omoguci;
		}

		/// <summary>Attaches the articles to the lines of a receipt read from the database.</summary>
		private void PoveziArtikle(ViewModel.KasaFpViewModel racun)
		{
			foreach (var st in racun.Stavke.Where(s => s.ArtikliFp == null))
			{
				var art = _artikliLista.FirstOrDefault(a => a.Sifra == st.Sifra);
				if (art != null) st.SetArtikal(art);
			}
		}

		/// <summary>Logs an error and shows it in the message line.</summary>
		private void ErrPoruka(string poruka, string izvor)
		{
			_logger.LogError("{Izvor}: {Poruka}", izvor, poruka);
			txtPoruka.Text = poruka;
		}

		/// <summary>A message from the fiscal printer.</summary>
		private void Kasa1_Poruka(string poruka)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<string>(Kasa1_Poruka), poruka);
				return;
			}
			txtPoruka.Text = poruka;
		}

		/// <summary>The entry lock set by Dodaj ends with this tick.</summary>
		private void timerUnos_Tick(object sender, EventArgs e)
		{
			timerUnos.Enabled = false;
			_zabraniUnos = false;
		}

		/// <summary>While the register is idle the printer's display shows the time.</summary>
		private void timerSlobodnaKasa_Tick(object sender, EventArgs e)
		{
			if (_fpOnline && !_zabraniUnos) _kasa1.DisplejVreme();
		}
	}
}
