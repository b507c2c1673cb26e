/*
 * Turns a stored sales document, or a KasaBlok passed in by the caller, into a cash-register
 * receipt (a KasaFp with KasaFpSt lines) and saves it through the IKasaUow repository. RacunMP and
 * RacunVP read a header and its items with Dapper into _zaglavlje and _stavke. NoviRacun then
 * finds or creates the KasaFp for this register, maps each item to an article and saves it with
 * UpisRacuna. DodajRacun does the same for a KasaBlok, then takes payment and prints through
 * KasaA. Between calls, _redKasaFp, _dvZaglavlje and _broj hold the current receipt, so NoviRacun
 * depends on the header and items being loaded first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Data.SqlClient;
using ZaltaRio.Data;
using ZaltaRio.FP;
using Norvovik.Util;
using Dapper;
using ZaltaRio.DataAccess;


namespace ZaltaRio
{
  public class PreuzmiDokument
  {
    /// <summary>
    /// Article found by the last Artikal call; callers read it right after Artikal returns true, to
    /// take its Tarifa.
    /// </summary>
    ArtikliFp _redArtikal = null;
    /// <summary>
    /// Filled from the repository on the first Artikal call and reused for every later lookup on
    /// this instance.
    /// </summary>
    List<ArtikliFp> _artikliFp;
    KasaFp _redKasaFp = null;
    /// <summary>
    /// First filled by FillSveNeposlate, then replaced by the narrower query in NoviRacun or
    /// DodajRacun; callers treat null or empty as no receipt.
    /// </summary>
    List<KasaFp> _dvZaglavlje;
    /// <summary>
    /// Loaded on the first StopaTarifa call and kept for later calls.
    /// </summary>
    List<Tarife> dtTarife;
    IKasaUow _repository;


    /// <summary>
    /// Number of the current receipt. NoviRacun sets it to -1 when the document is already marked
    /// as sent, RacunMP and RacunVP set it to 0 when there are no items, and DodajRacun sets it to
    /// -2 when an exception occurs.
    /// </summary>
    int _broj = 0;
    public int Broj { 
      get { return _broj; }
      set { _broj = value; }
    }
    int _brojExternogDok = 0;
    Izlaz0 _zaglavlje;
    public Izlaz0 Zaglavlje
    {
			get
			{
				return _zaglavlje;
			}
		}
		List<Izlaz> _stavke;
    public List<Izlaz> Stavke {
     get
        {
          return _stavke;
        }
    }

    /// <summary>
    /// Creates a KasaUow on first read when none was assigned, so methods that use Repository
    /// always get an instance.
    /// </summary>
    public IKasaUow Repository {
			get
			{
          if (_repository == null)
            _repository = new KasaUow();

          return _repository;
			}
      set
      {
        _repository = value;
      }
		}

    public Naplata NaplataDok { get; set; }

    public PreuzmiDokument()
    {
      try
      {
        // Options are read before they are copied into the static KasaUow.Kasa and Objekat, which
        // the new KasaUow below relies on.
        OpcijeLok.ProcitajOpcije();

        KasaUow.Kasa = Opcije.KasaBroj;
        KasaUow.Objekat = Opcije.Objekat; 
        Repository = new KasaUow();
      }
      catch (Exception ex)
      {

        throw ex;
      }
    }
    public PreuzmiDokument(IKasaUow repo)
    {
      try
      {
        OpcijeLok.ProcitajOpcije();

        KasaUow.Kasa = Opcije.KasaBroj;
        KasaUow.Objekat = Opcije.Objekat;
        // The given repository is stored as is; no KasaUow is created here.
        _repository = repo;
      }
      catch (Exception ex)
      {

        throw ex;
      }
    }
    public PreuzmiDokument(string konekcija)
    {
      try
      {
        OpcijeLok.ProcitajOpcije();

        // Set after ProcitajOpcije so that the passed connection string replaces the one just
        // read; RacunVP opens its SqlConnection with it.
        OpcijeLok.Konekcija = konekcija;
        KasaUow.Kasa = Opcije.KasaBroj;
        KasaUow.Objekat = Opcije.Objekat;
        Repository = new KasaUow();
      }
      catch (Exception ex)
      {

        throw ex;
      }
    }
    /// <summary>
    /// Loads the Izlaz0 header and Izlaz items for broj, checks that the repository also has that
    /// Izlaz0, then builds and saves the receipt with NoviRacun. Returns true only when items
    /// exist, a receipt row exists and _broj is not negative. It never marks the receipt as sent or
    /// prints it.
    /// </summary>
    public bool RacunMP(int broj)
    {
      _poslatNaFp = false;
      _brojExternogDok = broj;
     _poslatNaFp = false;
      _brojExternogDok = broj;

      string sqlZag = string.Format("Select Broj, Dokument, Datum, Partner, Placanje, Objekat, Promena, TekstPre From Izlaz0 Where Broj = {0}", broj);
      string sqlStv = string.Format("Select Broj, RedBroj, Sifra, Kolicina, Cena, Rabat as Rabat, Stopa From Izlaz Where Broj = {0} Order By RedBroj", broj);
      try
      {
        using (var con = NorvovikKonekcija.GetOpenConnection())
        {
          _zaglavlje = con.QueryFirstOrDefault<Izlaz0>(sqlZag);

          _stavke = con.Query<Izlaz>(sqlStv, buffered: true).ToList();
        }
         // This repository lookup is separate from the Dapper query above; if it finds no row, the
         // method returns false even when the query returned data.
         Izlaz0  row = Repository.Izlazi.FirstOrDefault(i => i.Broj == broj);
        if (row == null)
        {
          return false;
        }
        // Reading .Value throws when Promena or Placanje is null, so a header without them ends in
        // an exception here.
        int promena = _zaglavlje.Promena.Value;
        int placanje = _zaglavlje.Placanje.Value;
      }
      catch (Exception ex)
      {
        throw ex;
      }
      if (_stavke != null && _stavke.Count > 0)
      {
        try
        {
          _poslatNaFp = false;
          NoviRacun();
          if (_dvZaglavlje == null || _dvZaglavlje.Count == 0)
            return false;

          // A negative _broj here means NoviRacun found TekstPre starting with POSLATO NA KASU and
          // built nothing.
          if (_broj < 0 || _redKasaFp == null)
            return false;
        }
        catch (Exception ex)
        {

          throw ex;
        }

        return true;
      }
      else
      {
        _broj = 0;
        return false;
      }

    }
    /// <summary>
    /// Resolves the Racun0 number (from dokument when broj is 0), loads header and items, builds
    /// the receipt, marks it Ok with the external number and Promena, saves it again, and writes a
    /// sent marker into Racun0.TekstPre. Returns false when no number can be found or there are no
    /// items.
    /// </summary>
    public bool RacunVP(int broj,string dokument = null)
    {
      _poslatNaFp = false;
      _brojExternogDok = broj;
      using (SqlConnection dbc = new SqlConnection(OpcijeLok.Konekcija))
      {
        dbc.Open();

        using (SqlCommand cmd1 = new SqlCommand("Select Broj from Racun0 Where Dokument = @dokument", dbc))
        {
          cmd1.Parameters.AddWithValue("@dokument", dokument);
          // The dokument lookup runs only when broj is 0; a nonzero broj ignores dokument, and an
          // empty dokument with broj 0 returns false.
          if (broj == 0)
          {
            if (string.IsNullOrEmpty(dokument))
              return false;
            else
            {
              object val = cmd1.ExecuteScalar();
              if (val == null)
                return false;
              broj = Convert.ToInt32(val);
            }
          }
        }
        if (broj == 0)
          return false;

        _brojExternogDok = broj;
        string sqlZag = string.Format("Select Broj, Dokument, Datum, Partner, Placanje, Objekat, Promena, TekstPre From Racun0 Where Broj = {0}", broj); 
        // Item prices are turned into prices with tax: Cena 100 and Stopa 20 give Round(100 * 1.2,
        // 2) = 120.00.
        string sqlStv = string.Format("Select RedBroj, Sifra, Kolicina, Round([Cena] * (1 + (Stopa / 100)),2) as Cena, CAST(Rabat AS money) as Rabat, Stopa From Racun Where Broj = {0} Order By RedBroj", broj);
        try
        {
          _zaglavlje = dbc.QueryFirstOrDefault<Izlaz0>(sqlZag);


          _stavke = dbc.Query<Izlaz>(sqlStv, buffered: true).ToList();
          int promena = _zaglavlje.Promena.Value;
          int placanje = _zaglavlje.Placanje.Value;

        }
        catch (Exception ex)
        {

          throw ex;
        }
      }

      if (_stavke != null && _stavke.Count > 0)
      {
        try
        {
          _poslatNaFp = false;
          NoviRacun();
           if (_dvZaglavlje == null || _dvZaglavlje.Count == 0)
            return false;

          if (_broj < 0 || _redKasaFp == null)
            return false;

          Application.DoEvents();
          _redKasaFp.Ok = true;
          _redKasaFp.ExterniBroj = broj;
          _redKasaFp.ExterniPromena = (short?)_zaglavlje.Promena;
          UpisRacuna();
          _poslatNaFp = true;
          // NoviRacun checks for this text (uppercased), so a later RacunVP for the same number
          // sets _broj to -1 and returns false.
          NorvovikKonekcija.ExecuteNonQuery(string.Format("UPDATE Racun0 Set TekstPre = 'POSLATO NA KASU, kasa blok: {1} iznos: {2}' Where Broj = {0}", broj,_redKasaFp.Broj,_redKasaFp.Ukupno.ToString("n2")));
        }
        catch (Exception ex)
        {

          throw ex;
        }

        return true;
      }
      else
      {
        _broj = 0;
        return false;
      }

    }


    /// <summary>
    /// Loads the unsent receipts of this register and returns false on any exception. Both callers
    /// overwrite _dvZaglavlje right after a true result, so the result mainly gates whether they go
    /// on.
    /// </summary>
    bool FillSveNeposlate()
    {
      try
      {
        _dvZaglavlje = Repository.KasaFps.Where(k => k.Kasa == Opcije.KasaBroj).Where(k => k.PoslatNaFp == false).ToList();
         return true;
      }
      catch (Exception)
      {

        return false;
      }
      
    }

    /// <summary>
    /// Builds and saves a receipt from blok, runs payment and printing through KasaA, and returns
    /// the receipt number. Returns 0 when the repository check fails, and -1 when the chosen
    /// payment step fails. On an exception it sets _broj to -2 and rethrows. When printing fails,
    /// the saved receipt stays without Ok and the number is still returned.
    /// </summary>
    public int DodajRacun(KasaBlok blok)
    {
      try
      {
         if (!FillSveNeposlate())
          return 0;

        _dvZaglavlje = Repository.KasaFpsSaKasaFps.Where(k => k.Kasa == Opcije.KasaBroj).Where(k => k.ExterniBroj == blok.ExterniBroj).ToList();
        _redKasaFp = null;
        // When there is no match, a new receipt is created and added to the list. When the latest
        // match already has items, a new receipt is created but not added. Otherwise the latest,
        // empty receipt is reused.
        if (_dvZaglavlje.Count == 0)
        {
          _redKasaFp = new KasaFp();
          _dvZaglavlje.Add(_redKasaFp);
        }
        else if (_dvZaglavlje[_dvZaglavlje.Count - 1].KasaFpSts.ToList().Count > 0)
        {
          _redKasaFp = new KasaFp();
        }
        else
          _redKasaFp = _dvZaglavlje[_dvZaglavlje.Count - 1];


        _broj = _redKasaFp.Broj;
        if (_redKasaFp != null)
        {

          _redKasaFp.Opis = "Po otpremnici broj " + blok.Dokument;
          _redKasaFp.Promena = blok.Promena;
          _redKasaFp.Partner = blok.Partner;
          _redKasaFp.Placanje = blok.Placanje;
          _redKasaFp.Objekat = blok.Objekat;
          _redKasaFp.ExterniBroj = blok.ExterniBroj;
          _redKasaFp.ExterniPromena = (short)blok.Promena;
          foreach (var stavka in blok.Stavke)
          {
            int iSifra = stavka.Sifra;
            decimal kolicina = stavka.Kolicina;
            decimal popust = stavka.Popust;
            decimal cena = stavka.Cena;
            string tarifa = stavka.Tarifa;
            decimal stopa = stavka.Stopa;

            // An item whose article is neither cached nor importable goes under code 1 and tariff
            // A when stopa is above 10, otherwise code 2 and tariff B (stopa 10 gives 2 and B).
            // For a known article, the rate is recomputed from its tariff and written back into
            // the item.
            if (!Artikal(iSifra, cena))
            {
              iSifra = stopa > 10 ? 1 : 2;
              tarifa = stopa > 10 ? "A" : "B";
            }
            else
            {
                tarifa = _redArtikal.Tarifa;
                stavka.Stopa = StopaTarifa(tarifa);
                stopa = stavka.Stopa;
            }

            
              KasaFpSt red = DodajStavku(iSifra, kolicina, cena, popust, tarifa, stopa);
               _redKasaFp.KasaFpSts.Add(red);
          }

          // upisi sve, procitaj uneseni racun i posalji kasi na slanje i stampu
          UpisRacuna();

          if (_dvZaglavlje == null || _dvZaglavlje.Count<1)
            return 0;

          // The receipt built above is the one printed and updated after printing.
          KasaFp dvRac1 = _redKasaFp;

          if (dvRac1 == null)
            return 0;

          List<PlKartice> dtPl = Repository.PlKartices.ToList();
          List<ZaltaRio.Data.Partneri> dtPartneri = Repository.Partneris.ToList();

          KasaA kas6 = new KasaA(dtPl,dtPartneri);

          kas6.RedRacun = _redKasaFp;

          // Placanje 1 runs Faktura, 2 GotovinskaNaplata and 3 Kartica. Any other value skips
          // payment, as does a NaplataDok set by the caller.
          short placanje = short.Parse(blok.Placanje.ToString());

          FormStatus status = new FormStatus();
          kas6.PrenosProgress += new PrenosEventHandler(status.slanje_PrenosProgress);
          if (NaplataDok != null)
            kas6.NaplataDok = NaplataDok;
          else
          {
            switch (placanje)
            {
              case 1:
                if (!kas6.Faktura())
                  return -1;
                break;
              case 2:
                if (!kas6.GotovinskaNaplata())
                  return -1;
                break;
              case 3:
                if (!kas6.Kartica())
                  return -1;

                break;
            }
          }

          status.Show();
          Application.DoEvents();

          // Only a successful print records the block in KasaA, sets Ok, saves again, sets
          // _poslatNaFp and closes the status form.
          if (kas6.StampaRacuna())
          {

            kas6.KasaBlokA.BlokUKasaA(_redKasaFp);
            _redKasaFp.Ok = true;
            _redKasaFp.ExterniBroj = blok.ExterniBroj;
            UpisRacuna();
            _poslatNaFp = true;
            kas6.PrenosProgress -= new PrenosEventHandler(status.slanje_PrenosProgress);
            status.Close();

          }
          // Kas6.Kasa1 is disposed whether or not printing succeeded.
          kas6.Kasa1.Dispose();
          return _broj;
        }
        else
          return -2;


      }
      catch (Exception ex)
      {

        _broj = -2;
        throw ex;
      }


    }
    /// <summary>
    /// Does nothing when FillSveNeposlate fails, and sets _broj to -1 when TekstPre starts with
    /// POSLATO NA KASU. It matches receipts on this register, the header's Promena and
    /// _brojExternogDok. The receipt gets fixed values (Promena 212, Placanje 2, Partner 0000)
    /// rather than the header's own values.
    /// </summary>
    void NoviRacun()
    {
      if (!FillSveNeposlate())
        return;
      string tekstPre = _zaglavlje.TekstPre;
      tekstPre = tekstPre?.ToUpper();
      if(!string.IsNullOrEmpty(tekstPre) && tekstPre.StartsWith("POSLATO NA KASU"))
      {
        _broj = -1;
        return;
      }
      _dvZaglavlje = Repository.KasaFpsSaKasaFps.Where(k => k.Kasa == Opcije.KasaBroj).Where(k => k.Promena == _zaglavlje.Promena.Value).Where(k => k.ExterniBroj == _brojExternogDok).ToList();
      _redKasaFp = null;
      if (_dvZaglavlje.Count == 0)
      {
        _redKasaFp = new KasaFp();
        _dvZaglavlje.Add(_redKasaFp);
      }
      else if (_dvZaglavlje[_dvZaglavlje.Count - 1].KasaFpSts.ToList().Count > 0)
      {
        _redKasaFp = new KasaFp();
      }
      else
         _redKasaFp = _dvZaglavlje[_dvZaglavlje.Count - 1];

      _broj = _redKasaFp.Broj;
      if (_redKasaFp != null)
      {

        _redKasaFp.Opis = "Po otpremnici broj:" + _zaglavlje.Dokument;
        _redKasaFp.Promena = 212;
        _redKasaFp.Placanje = 2;
        _redKasaFp.Partner = "0000";
        _redKasaFp.Objekat = Opcije.Objekat;
        _redKasaFp.Kasa = Opcije.KasaBroj;
        _redKasaFp.BrojCash = 0;
        _redKasaFp.BrojNoCash = 0;
        _redKasaFp.PoslatNaFp = false;
        _redKasaFp.ExterniBroj = _brojExternogDok;

        foreach (Izlaz trd in _stavke)
        {
          int iSifra = trd.Sifra.GetValueOrDefault();
          decimal kolicina = trd.Kolicina.GetValueOrDefault();
          decimal popust;
          
          try
          {
            // A Rabat that cannot be converted becomes a discount of 0 instead of stopping the
            // receipt.
            popust = Convert.ToDecimal(trd.Rabat);

          }
          catch (Exception)
          {
            popust = 0;

          }

          decimal cena = trd.Cena.GetValueOrDefault();
          decimal stopa = trd.Stopa.GetValueOrDefault();
          string tarifa = "A";
          if (!Artikal(iSifra, cena))
          {
            iSifra = stopa > 10 ? 1 : 2;
            tarifa =  stopa > 10 ? "A" : "B";
          }
          else
          {
            tarifa = _redArtikal.Tarifa;
          }

          KasaFpSt red = DodajStavku(iSifra, kolicina, cena, popust, tarifa, stopa);
          _redKasaFp.KasaFpSts.Add(red);
        }

        UpisRacuna();
      }
    }

    /// <summary>
    /// Builds an unsaved line. RedBroj counts down from the number of lines already on the receipt:
    /// the first line gets -1, the second -2. The call to Artikal refreshes _redArtikal, and its
    /// result is not used here.
    /// </summary>
    KasaFpSt DodajStavku(int iSifra, decimal kolicina, decimal cena, decimal popust, string tarifaA, decimal stopa)
    {
      KasaFpSt redFpStavka = new KasaFpSt();
      redFpStavka.Broj = _broj;
      redFpStavka.RedBroj = -1 * (_redKasaFp.KasaFpSts.Count + 1);
      redFpStavka.Sifra = iSifra;
      redFpStavka.Cena = cena;
      redFpStavka.TarifaA = tarifaA;
      redFpStavka.Kolicina = kolicina;
      redFpStavka.Rabat = popust;
      redFpStavka.Stopa = stopa;
      Artikal(iSifra, cena);
      return redFpStavka;
    }
    /// <summary>
    /// Code 0 gives false. Otherwise it searches the cached article list; a missing code is passed
    /// with the price to ArtikalImport, and true means _redArtikal now holds the article.
    /// </summary>
    bool Artikal(int iSifra, decimal cena)
    {

      if (iSifra == 0)
        return false;
      if (iSifra.ToString().Length == 0)
        return false;
      if (_artikliFp == null)
        _artikliFp = Repository.ArtikliFps.ToList();
      ArtikliFp artikal = _artikliFp.FirstOrDefault(a => a.Sifra == iSifra);
      if (artikal == null)
      {
        ArtikliFp artNew = _repository.ArtikalImport(iSifra, cena);
        _redArtikal = artNew;
        if (artNew != null)
          return true;
        else
          return false;
      }
      else
      {
        _redArtikal = artikal;
        return true;
      }
    }

    /// <summary>
    /// Returns the ZbirnaStopa of the last tariff entry whose TarifaA matches, or 0 when nothing
    /// matches or the tariff is null or empty; for example, "A" with ZbirnaStopa 20 gives 20.
    /// </summary>
    decimal StopaTarifa(string tarifaA)
    {
      if (tarifaA == null || tarifaA.Length == 0)
        return 0;

      if (dtTarife == null)
        dtTarife = Repository.Tarife;
      decimal stopaA;
      stopaA = 0;
      for (int i = 0; i < dtTarife.Count; i++)
      {
        if (dtTarife[i].TarifaA == tarifaA)
          stopaA = Convert.ToDecimal(dtTarife[i].ZbirnaStopa);
      }
      return stopaA;
    }

    void UpisRacuna()
    {
      try
      {
        // After the save, _broj is copied from the receipt's Broj, so later lines and return
        // values use the number the receipt holds once stored.
        Repository.InserOrUpdate(_redKasaFp,false);
        if (_redKasaFp != null)
         _broj=_redKasaFp.Broj;
      }
      catch (Exception ex)
      {

        throw ex;
      }
    }

    /// <summary>
    /// Set true only by RacunVP after the sent marker is written and by DodajRacun after a
    /// successful print; every build resets it to false.
    /// </summary>
    bool _poslatNaFp = false;

    public bool PoslatNaFp { get { return _poslatNaFp; } set { _poslatNaFp = value; } }

  }
}
