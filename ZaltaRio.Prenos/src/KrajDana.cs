/*
 * Closes one object's sales day. It loads the day's closing records, documents and per-receipt
 * payment rows from the local database, totals them and compares the two totals. It then turns the
 * payment rows into sales documents and posts them. NapuniTabele drives the main path: OtvoriDB
 * fills the lists, Totali builds the summaries read by Razlika, Ispravan and Gotovina, and
 * Zakljuci, when requested, creates documents through KreirajRacunMp and hands them to
 * KnjiziProdaju. Zakljuci needs Totali to have run first, and KreirajRacunMp checks for duplicates
 * against the Izlaz0 list that OtvoriDB loaded. PosaljiPazarEF separately sends the day's sales
 * through PrenosCentralaEf and relays its messages and errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZaltaRio.Prenos.Data;
using ZaltaRio.Prenos.Tables;
using System.Data.SqlClient;
using System.Data.Entity;
using Dld.Util.Sql;

namespace ZaltaRio.Prenos
{
    /// <summary>
    /// Loaded rows and computed totals live in the fields below and persist between calls; Datum
    /// and Objekat, inherited from PrenosBase, select the day and object that every query and
    /// document uses.
    /// </summary>
    [System.CLSCompliant(false)]
    public class KrajDana : PrenosBase
    {
        /// <summary>
        /// Closing records for the day and object, read by OtvoriDB and summed by Totali into
        /// _zbirZakljucenja.
        /// </summary>
        List<Zakljucenja> _zakljucenjaList;
        /// <summary>
        /// Payment rows read from RekDanKase except InvoiceFiskType 2 and 3; they feed both Totali
        /// and Zakljuci.
        /// </summary>
        List<RekDanKase> _rekDanKaseLista;
        /// <summary>
        /// Documents of the day with Promena above 210; KreirajRacunMp matches new document names
        /// against this list and removes entries whose rows it deletes.
        /// </summary>
        List<Data.Izlaz0> _izlaz0List;
        /// <summary>
        /// Lines of the documents in _izlaz0List, selected through their Broj.
        /// </summary>
        List<Data.Izlaz> _izlazList;
        bool _zakljucenDan;
        /// <summary>
        /// Computed by Totali; a value set through Gotovina lasts only until Totali runs again.
        /// </summary>
        decimal _gotovina;
        /// <summary>
        /// One row per combination of Placanje, VrstaPlacanja, Objekat and InvoiceFiskType;
        /// Zakljuci groups these again by Placanje.
        /// </summary>
        List<RekapitulacijaPlacanja> _rekapPlacanja;
        Rekapitulacija _zbirRekDanKase;
        RekapitulacijaTraka _zbirZakljucenja;
        /// <summary>
        /// Documents created in the current Zakljuci run, in creation order; KnjiziProdaju posts
        /// exactly these.
        /// </summary>
        List<Tables.Izlaz0> _listaZaKnjizenje;
        /// <summary>
        /// Default archive name, exposed only through ZipFajl in this class.
        /// </summary>
        private string _zipFajl = "pazar.zip";

        public decimal Gotovina
        {
            get { return _gotovina; }
            set { _gotovina = value; }
        }

        /// <summary>
        /// Closing-record total minus payment-row total, for example 5000.40 - 5000.00 = 0.40; it
        /// is 0 until Totali has produced both sums.
        /// </summary>
        public decimal Razlika
        {
            get
            {
                if (_zbirRekDanKase != null)
                {
                    if (_zbirZakljucenja != null)
                    {
                        return _zbirZakljucenja.Total - _zbirRekDanKase.Svega;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Placanje codes that Zakljuci uses to choose a document type; Order and Avans have no
        /// branch there, so they create no documents.
        /// </summary>
        enum PlacanjeKasa
        {
            Racun = 1,
            Gotovina = 2,
            Kartica = 3,
            Kredit = 4,
            Order = 5,
            Avans = 6,
        };

        public bool ZakljucenDan
        {
            get { return _zakljucenDan; }
            set { _zakljucenDan = value; }
        }

        public string ZipFajl
        {
            get { return _zipFajl; }
            set { _zipFajl = value; }
        }

        public List<RekapitulacijaPlacanja> RekapPlacanja
        {
            get { return _rekapPlacanja; }
        }

        public Rekapitulacija ZbirRekDanKase
        {
            get { return _zbirRekDanKase; }
        }

        public RekapitulacijaTraka ZbirZakljucenja
        {
            get { return _zbirZakljucenja; }
        }

        /// <summary>
        /// True only when payment rows total something other than zero and the two totals differ by
        /// at most 1: a difference of 0.40 passes, 1.50 fails, and missing payment rows fail even
        /// if closing records exist.
        /// </summary>
        public bool Ispravan
        {
            get
            {
                if (_zbirRekDanKase == null)
                    return false;
                else if (_zbirRekDanKase.Svega == 0)
                    return false;
                else
                    return Math.Abs(Razlika) <= 1;
            }
        }

        public KrajDana()
        {
        }
        /// <summary>
        /// Both connection strings go to PrenosBase.
        /// </summary>
        public KrajDana(string konekcija, string konekcijaCentr) : base(konekcija, konekcijaCentr)
        {

        }

        /// <summary>
        /// The setters let a caller replace the loaded lists, but the next NapuniTabele reloads all
        /// four through OtvoriDB.
        /// </summary>
        public List<Zakljucenja> ZakljucenjaList { get => _zakljucenjaList; set => _zakljucenjaList = value; }
        public List<Data.Izlaz0> Izlaz0List { get => _izlaz0List; set => _izlaz0List = value; }
        public List<Data.Izlaz> IzlazList { get => _izlazList; set => _izlazList = value; }
        public List<RekDanKase> RekDanKaseLista { get => _rekDanKaseLista; set => _rekDanKaseLista = value; }
        /// <summary>
        /// Loads, totals and optionally closes the day; zakljuciOdmah = true runs Zakljuci straight
        /// after Totali.
        /// </summary>
        public void NapuniTabele(bool zakljuciOdmah)
        {
            // OtvoriDB has already reported the failure, so the method returns and the earlier
            // lists and totals stay in place.
            if (!OtvoriDB())
                return;
            OnPoruka("Popunjena tabela zaključenja");

            // No document above 210 means the day is not closed; otherwise the flag is only ever
            // raised, by any Promena of 212 or more, so a day with only 211 documents keeps its
            // previous flag value.
            if (_izlaz0List.Count == 0)
                _zakljucenDan = false;

            foreach (Data.Izlaz0 gat in _izlaz0List)
            {
                if (gat.Promena > 211)
                    _zakljucenDan = true;
            }

            OnPoruka(".");
            OnPoruka(".Popunjene tabele");
            // Totali must run after loading, because Zakljuci reads _rekapPlacanja, which only
            // Totali sets.
            Totali();
            if (zakljuciOdmah)
                Zakljuci();
        }

        /// <summary>
        /// Builds the per-payment summary, the cash figure, and the two grand totals that Razlika
        /// compares.
        /// </summary>
        private void Totali()
        {
            // Iznos2 of each row is summed into Doplata, which the cash figure below counts for
            // payment kinds other than cash.
            var placanjaList = _rekDanKaseLista.GroupBy(f => new { f.Placanje, f.VrstaPlacanja, f.Objekat, f.InvoiceFiskType })
                .Where(myGroup => myGroup.Count() > 0)
                .Select(group => new RekapitulacijaPlacanja()
            {
                Placanje = group.Key.Placanje,
                VrstaPlacanja = group.Key.VrstaPlacanja,
                Objekat = group.Key.Objekat,
                InvoiceFiskType = group.Key.InvoiceFiskType,
                Svega = group.Sum(m => m.Svega),
                IznosA = group.Sum(m => m.IznosA),
                PorezA = group.Sum(m => m.PorezA),
                IznosB = group.Sum(m => m.IznosB),
                PorezB = group.Sum(m => m.PorezB),
                IznosC = group.Sum(m => m.IznosC),
                PorezC = group.Sum(m => m.PorezC),
                IznosD = group.Sum(m => m.IznosD),
                PorezD = group.Sum(m => m.PorezD),
                IznosE = group.Sum(m => m.IznosE),
                PorezE = group.Sum(m => m.PorezE),
                Doplata = group.Sum(m => m.Iznos2),
                Avans=group.Sum(m=>m.Avans)
            });

            _rekapPlacanja = placanjaList.ToList<RekapitulacijaPlacanja>();

            // Cash rows count their total minus advance, and other kinds add their Doplata; for
            // example, cash 1000 with advance 200 plus a card row with Doplata 50 gives 800 + 50 =
            // 850.
            _gotovina = _rekapPlacanja.Where(r => r.Placanje == 2).Sum(m => m.Svega-m.Avans);
            _gotovina += _rekapPlacanja.Where(r => r.Placanje != 2).Sum(m => m.Doplata);

            // Sums over all summary rows, whatever their payment kind; its Svega is the figure
            // Razlika and Ispravan use.
            _zbirRekDanKase = new Rekapitulacija()
            {
                Svega = _rekapPlacanja.Sum(m => m.Svega),
                IznosA = _rekapPlacanja.Sum(m => m.IznosA),
                PorezA = _rekapPlacanja.Sum(m => m.PorezA),
                IznosB = _rekapPlacanja.Sum(m => m.IznosB),
                PorezB = _rekapPlacanja.Sum(m => m.PorezB),
                IznosC = _rekapPlacanja.Sum(m => m.IznosC),
                PorezC = _rekapPlacanja.Sum(m => m.PorezC),
                IznosD = _rekapPlacanja.Sum(m => m.IznosD),
                PorezD = _rekapPlacanja.Sum(m => m.PorezD),
                IznosE = _rekapPlacanja.Sum(m => m.IznosE),
                PorezE = _rekapPlacanja.Sum(m => m.PorezE),
                Doplata = _rekapPlacanja.Sum(m => m.Doplata),
                Avans=_rekapPlacanja.Sum(m=>m.Avans)
            };

            // Null amounts in the closing records count as zero, so a record with no Total adds
            // nothing.
            var zaklj = _zakljucenjaList.Select(z => z).ToList();
            _zbirZakljucenja = new RekapitulacijaTraka()
            {
                Total = zaklj.Sum(m => m.Total == null ? 0 : (decimal)m.Total),
                TaxA = zaklj.Sum(m => m.TaxA == null ? 0 : (decimal)m.TaxA),
                TaxB = zaklj.Sum(m => m.TaxB == null ? 0 : (decimal)m.TaxB),
                TaxC = zaklj.Sum(m => m.TaxC == null ? 0 : (decimal)m.TaxC),
                TaxD = zaklj.Sum(m => m.TaxD == null ? 0 : (decimal)m.TaxD),
                TaxE = zaklj.Sum(m => m.TaxE == null ? 0 : (decimal)m.TaxE),
                Gotovina = zaklj.Sum(m => m.Gotovina == null ? 0 : (decimal)m.Gotovina),
                Kartice = zaklj.Sum(m => m.Kartice == null ? 0 : (decimal)m.Kartice),
                Cek = zaklj.Sum(m => m.Cek == null ? 0 : (decimal)m.Cek),
                Kredit = zaklj.Sum(m => m.Kredit == null ? 0 : (decimal)m.Kredit)
            };

        }

        /// <summary>
        /// Returns false when the service test fails, otherwise the result of PosaljiPazar;
        /// exceptions are reported through OnGreska and then rethrown to the caller.
        /// </summary>
        public bool PosaljiPazarEF()
        {
            try
            {
                ToXml();

                PrenosCentralaEf centr = new PrenosCentralaEf();

                if (!centr.TestServisa())
                {
                    return false;
                }
                centr.Datum = Datum;
                centr.Objekat = Objekat;
                // Datum, Objekat and the transfer direction are set before PosaljiPazar is called.
                centr.SmerPrenosa = SmerPrenosaEnum.ProdavnicaCentrala;
                centr.Poruka += new PorukaHandler(pren_Poruka);
                centr.Greska += new ErrHandler(pren_Greska);
                bool result = centr.PosaljiPazar();
                // Removing with fresh delegate instances works because delegates compare equal by
                // target and method.
                centr.Poruka -= new PorukaHandler(pren_Poruka);
                centr.Greska -= new ErrHandler(pren_Greska);
                return result;
            }
            catch (Exception exc)
            {
                OnGreska(this, exc);
                throw exc;
            }
        }

        /// <summary>
        /// Relays errors raised by PrenosCentralaEf through this object's own error event.
        /// </summary>
        private void pren_Greska(object sender, Exception e)
        {
            OnGreska(sender, e);
        }

        /// <summary>
        /// Relays messages raised by PrenosCentralaEf through this object's own message event.
        /// </summary>
        private void pren_Poruka(string sPoruka)
        {
            OnPoruka(sPoruka);
        }

        /// <summary>
        /// Prepares the day's data and fills the four lists; on any exception it reports the error
        /// and returns false.
        /// </summary>
        bool OtvoriDB()
        {
            try
            {
                // The static connection string has to be set before the DldKonekcija calls that
                // follow.
                Dld.Util.DldKonekcija.ConString = Opcije.Konekcija;
                // Null and blank partners in KasaFP both become '0000' before the procedure runs.
                Dld.Util.DldKonekcija.ExecuteNonQuery("Update KasaFP set Partner = '0000' where Partner IS NULL");
                Dld.Util.DldKonekcija.ExecuteNonQuery("Update KasaFP set Partner = '0000' where TRIM(Partner) = ''");
                // The procedure receives the same Datum and Objekat and runs before the reads
                // below.
                Dld.Util.DldKonekcija.IzvrsiSQLKomandu("dbo.pos25_PazarDan", "@Datum", this.Datum, "@Objekat", this.Objekat);

                var kon = Opcije.Konekcija;
                var sql = "select * from Zakljucenja Where " +
                     "Datum BETWEEN @DatumOd and @DatumDo and (Objekat = @Objekat)";
                var sqli0 = "Select * from Izlaz0 Where " +
                     "Promena > 210 and Datum BETWEEN @DatumOd and @DatumDo " +
                     " and (Objekat = @Objekat)";
                var sqli = "Select * from Izlaz Where " +
                  "Broj IN (Select Broj From Izlaz0 Where Promena > 210 and Datum BETWEEN @DatumOd and @DatumDo " +
                  " and (Objekat = @Objekat)) ";
                // Unlike the other queries, this one has no date or object parameter; it excludes
                // only fiscal invoice types 2 and 3.
                var rek = "SELECT * FROM RekDanKase Where Not InvoiceFiskType IN (2,3)";
                // The range runs from midnight to midnight plus 86399 seconds, which is 23:59:59
                // of the same day.
                var parametri = new { DatumOd = this.Datum.Date, DatumDo = this.Datum.Date.AddSeconds(86399), Objekat = this.Objekat };
                using (var connection = Dld.Util.DldKonekcija.GetOpenConnection(kon))
                {
                    _zakljucenjaList = connection.Query<Zakljucenja>(sql, parametri).ToList();
                    _izlaz0List = connection.Query<Data.Izlaz0>(sqli0, parametri).ToList();
                    _izlazList = connection.Query<Data.Izlaz>(sqli, parametri).ToList();
                    _rekDanKaseLista = connection.Query<RekDanKase>(rek).ToList();
                }

                return true;
            }
            catch (Exception exc)
            {
                OnGreska(this, exc);
                // A false result makes NapuniTabele stop before Totali.
                return false;
            }

        }

        public void ToXml()
        {
        }


        /// <summary>
        /// Evidentira pazar dana u promenama 211 do 214
        /// </summary>
        /// <returns></returns>
        public bool Zakljuci()
        {
            // Stays false when an exception ends the run before the loop completes.
            bool rez = false;
            int promena = 212;

            // A fresh list on each run means KnjiziProdaju posts only the documents created in
            // this run.
            _listaZaKnjizenje = new List<Tables.Izlaz0>();

            try
            {
                // Each payment kind, its totals added over payment types and fiscal invoice types,
                // produces documents according to its type: 211 per receipt, 212 one cash
                // document, 213 and 214 one card or credit document. Other payment types create
                // nothing.
                foreach (var plac in _rekapPlacanja.GroupBy(r => r.Placanje).Select(g => new RekapitulacijaPlacanja { Placanje = g.Key, Objekat = g.First().Objekat, Svega = g.Sum(r => r.Svega), Avans = g.Sum(r => r.Avans) }))
                {
                    // One group per payment kind, which gives one card or credit document for the
                    // day's items of that kind.
                    var placanjaKasaList = _rekDanKaseLista.Where(f => f.Placanje == plac.Placanje).GroupBy(f => new { f.Placanje, f.Objekat })
                        .Where(myGroup => myGroup.Any())
                        .Select(group => new RekDanKase()
                    {
                        Placanje = group.Key.Placanje,
                        VrstaPlacanja = group.First().VrstaPlacanja,
                        Partner = group.First().Partner,
                        Objekat = group.Key.Objekat,
                        Svega = group.Sum(m => m.Svega),
                        IznosA = group.Sum(m => m.IznosA),
                        PorezA = group.Sum(m => m.PorezA),
                        IznosB = group.Sum(m => m.IznosB),
                        PorezB = group.Sum(m => m.PorezB),
                        IznosC = group.Sum(m => m.IznosC),
                        PorezC = group.Sum(m => m.PorezC),
                        IznosD = group.Sum(m => m.IznosD),
                        PorezD = group.Sum(m => m.PorezD),
                        IznosE = group.Sum(m => m.IznosE),
                        PorezE = group.Sum(m => m.PorezE),
                    });
                    var artikliDan = new List<ArtikliIzlaz>();
                    // The static connection string is set again before the item procedure is
                    // called.
                    Dld.Util.DldKonekcija.ConString = Opcije.Konekcija;
                    // The items sold that day are loaded for each payment kind; its cash, card or
                    // credit document gets this full list.
                    foreach (DataRow rara in
                    Dld.Util.DldKonekcija.IzvrsiSQLKomanduGetTable("dbo.pos4_ArtikliDan", "@Datum", this.Datum, "@Placanje", plac.Placanje,
                    "@Objekat", plac.Objekat).Rows)
                    {
                        ArtikliIzlaz art = new ArtikliIzlaz();
                        // Copies the row's columns into the new object through the field list of
                        // ArtikliIzlaz.
                        art.SetFields(art.GetFields(typeof(ArtikliIzlaz)), rara);
                        artikliDan.Add(art);
                    }



                    // The raw rows of this payment kind, one per receipt; only the receipt branch
                    // uses them.
                    var kasaList = _rekDanKaseLista.Where(oo => oo.Placanje == plac.Placanje).ToList();
                    string dokument = "";
                    // Receipts produce one Promena 211 document per payment row, each holding only
                    // that receipt's items.
                    if (plac.Placanje == (int)PlacanjeKasa.Racun)
                    {
                        dokument = "";
                        promena = 211;
                        foreach (RekDanKase kasaRow in kasaList)
                        {
                            // Items belong to the receipt when their Broj equals the row's Broj.
                            var artikliIzlaz = artikliDan.Where(a => a.Broj == kasaRow.Broj).ToList();
                            // A Dokument of seven or more characters is used as is; a shorter one
                            // gets a new seven-character number built from the prefix.
                            if (kasaRow.Dokument.Length < 7)
                            {
                                // The prefix configured for Promena 211 is used; when it is empty,
                                // the object code from Opcije is used instead.
                                var dtPromene = Dld.Util.DldKonekcija.GetDataTable("Select Prefiks from VrstePromena Where Promena = 211", Opcije.Konekcija);
                                if (dtPromene != null && dtPromene.Rows.Count > 0)
                                {
                                    var prefiksObjekta = dtPromene.Rows[0][0].ToString();
                                    if (string.IsNullOrEmpty(prefiksObjekta))
                                        prefiksObjekta = Opcije.Objekat;
                                    var novidtCount = new DataTable();
                                    // Takes the string maximum of the first seven characters among
                                    // 211 documents that carry the prefix; because the numbers are
                                    // zero-padded to a fixed width, the string maximum matches the
                                    // numeric one.
                                    using (var da = new SqlDataAdapter("Select Max(Left(Dokument,7)) maxdok from Izlaz0 Where Promena = 211 and Left(Dokument, @Duzina) = @Prefiks", Opcije.Konekcija))
                                    {
                                        da.SelectCommand.Parameters.AddWithValue("@Duzina", prefiksObjekta.Length);
                                        da.SelectCommand.Parameters.AddWithValue("@Prefiks", prefiksObjekta);
                                        da.Fill(novidtCount);
                                    }
                                    if (novidtCount == null || novidtCount.Rows.Count == 0 || novidtCount.Rows[0][0] == DBNull.Value)
                                    {
                                        // With no existing number, the first one is issued: prefix
                                        // "MP" gives "MP" + "00001" = "MP00001".
                                        dokument = prefiksObjekta + "0000001".Substring(prefiksObjekta.Length, 7 - prefiksObjekta.Length);
                                    }
                                    else
                                    {
                                        dokument = novidtCount.Rows[0][0].ToString();
                                        // Removes the prefix and keeps the numeric tail, for
                                        // example "MP00042" becomes "00042".
                                        dokument = dokument.Substring(prefiksObjekta.Length, 7 - prefiksObjekta.Length);
                                        int broj_dok = 0;
                                        if (int.TryParse(dokument, out broj_dok))
                                        {
                                            // The tail is incremented and padded to seven digits,
                                            // then cut after the prefix length again: 42 becomes
                                            // "0000043", then "00043".
                                            dokument = string.Format("{0:0000000}", broj_dok + 1);
                                            dokument = dokument.Substring(prefiksObjekta.Length, 7 - prefiksObjekta.Length);
                                        }
                                        else
                                        {
                                            // When the tail is not numeric, the receipt number
                                            // padded to seven digits supplies the tail instead,
                                            // still cut to fit after the prefix.
                                            dokument = kasaRow.Broj.ToString("0000000").Substring(prefiksObjekta.Length, 7 - prefiksObjekta.Length);
                                        }
                                        // Joining the prefix back gives the full number, "MP00043"
                                        // in the example.
                                        dokument = prefiksObjekta + dokument;
                                    }
                                    
                                }
                            }
                            else
                                dokument = kasaRow.Dokument;
                            // The row's own Dokument is passed as the receipt reference even when
                            // a new number replaced it, so the document description still names
                            // the fiscal receipt.
                            KreirajRacunMp(promena, plac.Placanje,
                                dokument, kasaRow.Partner, artikliIzlaz,
                                kasaRow.Kasa, kasaRow.Dokument, kasaRow.Svega, kasaRow.Avans, kasaRow.OtpremnicaRacun, kasaRow.InvoiceFiskType);
                        }
                    }
                    // Cash produces one Promena 212 document, named from the object code, the
                    // month and day, and "-G", holding every item sold that day for cash.
                    if (plac.Placanje == (int)PlacanjeKasa.Gotovina)
                    {
                        dokument = string.Format("{0}-{1:MMdd}-G", this.Objekat, this.Datum);
                        promena = 212;

                        // Kasa and the receipt reference are empty, so the document gets no
                        // receipt fields; partner "0000" is used.
                        KreirajRacunMp(promena, plac.Placanje,
                            dokument, "0000", artikliDan, "", "", plac.Svega, plac.Avans);
                    }

                    // Card payments produce Promena 213 documents named with "-C", one per object
                    // group built above.
                    if (plac.Placanje == (int)PlacanjeKasa.Kartica)
                    {
                        dokument = string.Format("{0}-{1:MMdd}-C", this.Objekat, this.Datum);
                        promena = 213;
                        // The grouped rows copy neither Kasa, Dokument nor Avans, so these
                        // documents get no receipt reference and an advance of 0.
                        foreach (RekDanKase kasaRow in placanjaKasaList.ToList())
                        {
                            if (kasaRow.Placanje == (int)PlacanjeKasa.Kartica)
                            {
                                var dokName = dokument;
                                // Each document receives its own copy of the day's item list for
                                // this payment kind.
                                KreirajRacunMp(promena, plac.Placanje,
                                    dokName, "0000", artikliDan.Select(a => a).ToList(), kasaRow.Kasa,
                                    kasaRow.Dokument, kasaRow.Svega, kasaRow.Avans);
                            }
                        }
                    }


                    // Credit follows the same pattern as card, with Promena 214 and "-K".
                    if (plac.Placanje == (int)PlacanjeKasa.Kredit)
                    {
                        dokument = string.Format("{0}-{1:MMdd}-K", this.Objekat, this.Datum);
                        promena = 214;
                        foreach (RekDanKase kasaRow in placanjaKasaList.ToList())
                        {
                            if (kasaRow.Placanje == (int)PlacanjeKasa.Kredit)
                            {
                                var dokName = dokument;
                                KreirajRacunMp(promena, plac.Placanje,
                                    dokName, "0000", artikliDan.Select(a => a).ToList(), kasaRow.Kasa,
                                    kasaRow.Dokument, kasaRow.Svega, kasaRow.Avans);
                            }
                        }
                    }

                }

                // Set before posting, so an exception thrown from KnjiziProdaju is reported and
                // Zakljuci still returns true; failures while creating documents return false.
                rez = true;

                // Posting runs only when at least one document was created.
                if (_listaZaKnjizenje.Count > 0)
                    KnjiziProdaju();
                return true;
            }
            catch (Exception exc)
            {
                // A failure while creating a document stops the remaining payment kinds; documents
                // saved before that point stay saved and are not posted.
                OnGreska(this, exc);
            }

            return rez;
        }

        /// <summary>
        /// Posts the documents created in this run inside one transaction, then updates stock
        /// levels.
        /// </summary>
        void KnjiziProdaju()
        {
            try
            {
                string dokument = "";
                // Konekcija comes from PrenosBase; the EF save in KreirajRacunMp uses the same
                // string.
                using (var conn = new SqlConnection(Konekcija))
                {
                    conn.Open();
                    // One transaction covers all postings, so either every document in the run is
                    // posted or none is.
                    var tran = conn.BeginTransaction();
                    try
                    {
                        using (var sqlNA = new SqlCommand("dbo.pos_KnjiziProdaju", conn, tran))
                        {
                            sqlNA.CommandType = CommandType.StoredProcedure;
                            foreach (Tables.Izlaz0 art in _listaZaKnjizenje.ToList())
                            {
                                dokument = art.Dokument;
                                // Clearing the parameters lets one command object be reused with
                                // exactly one @lBroj per document.
                                sqlNA.Parameters.Clear();
                                sqlNA.Parameters.Add(new SqlParameter("@lBroj", art.Broj));
                                sqlNA.ExecuteNonQuery();
                                OnPoruka(string.Format("Proknjižen dokument {0}", dokument));
                            }
                        }
                        tran.Commit();
                    }
                    catch (Exception exS)
                    {
                        // The rollback undoes every posting of this run; the error names the
                        // document being posted and is reported rather than thrown, so stock is
                        // still updated below.
                        tran.Rollback();
                        OnGreska(this, new Exception(string.Format("Greška kod knjiženja dokumenta {0}", dokument), exS));
                    }
                }

                // The stock update runs whether posting committed or rolled back; the version
                // taking @Objekat is preferred, then the parameterless one, and when neither
                // procedure exists nothing runs.
                if (Dld.Util.DldKonekcija.ProceduraPostoji("dbo.posAzurirajZalihe4", Konekcija))
                {
                    Dld.Util.DldKonekcija.IzvrsiSQLKomandu("dbo.posAzurirajZalihe4", "@Objekat", Objekat);
                }
                else
                {
                    if (Dld.Util.DldKonekcija.ProceduraPostoji("dbo.posAzurirajZalihe", Konekcija))
                        Dld.Util.DldKonekcija.ExecuteNonQuery("exec dbo.posAzurirajZalihe");
                }
            }
            catch (Exception exc1)
            {
                // Rethrown to the catch in Zakljuci.
                throw exc1;
            }
        }

        /// <summary>
        /// Writes one header with its item lines through Entity Framework and queues it for
        /// posting; an existing document with the same name either blocks creation or is deleted
        /// and replaced.
        /// </summary>
        bool KreirajRacunMp(int promena, short placanje, string dokument, string partner, List<ArtikliIzlaz> artikli,
            string kasa, string brojbona, decimal iznos, decimal avans, bool otpremnicaRacun = false, int invoiceFiskType = 0)
        {
            bool rez = false;
            try
            {
                // Duplicates are checked only against the list loaded by OtvoriDB; documents
                // created in this run are never added to it.
                if (Izlaz0List.Any(o => o.Dokument == dokument))
                {
                    var izlaz0 = Izlaz0List.Where(oo => oo.Dokument == dokument).FirstOrDefault();
                    // Replacement happens only for non-receipt documents not yet transferred whose
                    // amount differs by more than 0.1 (a null amount counts as 0): an existing
                    // 1000.00 against a new 1000.05 is skipped, against 1050 it is replaced.
                    if (izlaz0 != null && izlaz0.Placanje > (int)PlacanjeKasa.Racun && izlaz0.Prenet == 0 && Math.Abs((izlaz0.Iznos??0)-iznos)>new decimal(0.1))
                    {
                        if (_izlaz0List.FirstOrDefault(r => r.Broj == izlaz0.Broj) != null)
                        {
                            using (var conn = Dld.Util.DldKonekcija.GetOpenConnection(Dld.Util.DldKonekcija.ConString))
                            {
                                // Only the Izlaz0 row with that Broj is deleted here.
                                conn.ExecuteScalar("DELETE FROM Izlaz0 Where Broj = @broj", new { Broj = izlaz0.Broj });
                            }
                            OnPoruka(string.Format("Brisan dokumenat {0} zbog toga što već postoji a razlikuje mu se iznos", dokument));
                            // Removing the entry keeps the list in line with the database for
                            // later checks.
                            Izlaz0List.Remove(izlaz0);
                        }
                        else
                        {
                            OnPoruka(string.Format("Preskočeno kreiranje dokumenat {0} zbog toga što već postoji", dokument));
                            return false;
                        }

                    }
                    else
                    {
                        // Receipt documents, already transferred ones, and amounts within 0.1 are
                        // left as they are.
                        OnPoruka(string.Format("Preskočeno kreiranje dokumenat {0} zbog toga što već postoji", dokument));
                        return false;
                    }
                }

                int broj_max = 0;
                using (var conn = Dld.Util.DldKonekcija.GetOpenConnection(Dld.Util.DldKonekcija.ConString))
                {
                    // The new Broj is one more than the highest Broj in Izlaz0 at this moment,
                    // read on its own connection before the save.
                    var maxList = conn.Query<ZaltaRio.Prenos.Data.Izlaz0>("Select Max(Broj) Broj From Izlaz0").ToList();
                    if (maxList.Count > 0)
                        broj_max = maxList[0].Broj + 1;
                }
                ZaltaRio.Prenos.Data.Izlaz0 izlaz0Lokal = new ZaltaRio.Prenos.Data.Izlaz0();
                izlaz0Lokal.Broj = broj_max;
                izlaz0Lokal.Objekat = Objekat;
                izlaz0Lokal.Datum = Datum;
                izlaz0Lokal.Dokument = dokument;
                izlaz0Lokal.Promena = promena;
                izlaz0Lokal.Placanje = placanje;
                izlaz0Lokal.Partner = partner;
                // The due date is the same as the document date.
                izlaz0Lokal.Valuta = Datum;
                izlaz0Lokal.Prenet = 0;
                izlaz0Lokal.StatusD = 0;
                izlaz0Lokal.TipkPDV = 0;
                izlaz0Lokal.TipuPDV = 0;
                izlaz0Lokal.Iznos = iznos;
                izlaz0Lokal.Avans = avans;
                izlaz0Lokal.OtpremnicaRacun = otpremnicaRacun;
                izlaz0Lokal.InvoiceFiskType = invoiceFiskType;
                // Register, receipt number and description are filled only when a receipt
                // reference was passed, which holds for receipts but not for cash, card or credit
                // documents.
                if (!string.IsNullOrEmpty(brojbona))
                {
                    izlaz0Lokal.Kasa = kasa;
                    izlaz0Lokal.BrojBona = brojbona;
                    izlaz0Lokal.Opis = "Na osnovu fiskalnog bloka br. " + brojbona;
                }
                izlaz0Lokal.Placeno = false;
                izlaz0Lokal.ok = true;
                izlaz0Lokal.Knjizeno = false;
                izlaz0Lokal.Protokol = 0;
                izlaz0Lokal.Operater = 0;
                izlaz0Lokal.Smena = 0;
                izlaz0Lokal.SysDatum = System.DateTime.Now;
                // Line numbers start at 1 and follow the order of the item list.
                int redBroj = 0;
                foreach (var art in artikli)
                {

                    var izlazLocal = new ZaltaRio.Prenos.Data.Izlaz();
                    redBroj++;
                    izlazLocal.Broj = broj_max;
                    izlazLocal.RedBroj = redBroj;
                    izlazLocal.Sifra = art.Sifra;
                    izlazLocal.Kolicina = art.Kolicina;
                    izlazLocal.Cena = art.Cena;
                    izlazLocal.Stopa = art.Stopa;
                    izlazLocal.Tarifa = art.Tarifa;
                    // The line description takes the item's TarifaA value.
                    izlazLocal.Opis = art.TarifaA;
                    izlazLocal.Rabat = art.Rabat;
                    izlazLocal.Knjizeno = false;
                    izlazLocal.Protokol = 0;
                    izlazLocal.Iznos = art.Iznos;
                    izlazLocal.OKup = true;
                    izlazLocal.NabCena = 0;
                    izlazLocal.Operater = 0;
                    // Lines are attached through the header's Izlaz collection, so the single
                    // SaveChanges below writes the header and its lines together.
                    izlaz0Lokal.Izlaz.Add(izlazLocal);
                }

                var db = new ZaltaRio.Prenos.Data.Kasa2011Entities();
                // The context is pointed at Konekcija before anything is saved.
                db.Database.Connection.ConnectionString = Konekcija;
                db.Izlaz0.Add(izlaz0Lokal);
                db.SaveChanges();
                // The saved header is converted to the table type and queued for KnjiziProdaju.
                var izlaz0Tbl = ZaltaRio.Prenos.Tables.Izlaz0Extensions.Izlaz0ToTableIzlaz0(izlaz0Lokal);
                _listaZaKnjizenje.Add(izlaz0Tbl);
                OnPoruka(string.Format("Kreiran dokument: {0}", dokument));
            }
            catch (Exception exS)
            {
                rez = false;
                // Rethrown so the catch in Zakljuci reports it and stops the run.
                throw exS;
            }

            return rez;
        }
    }
}
