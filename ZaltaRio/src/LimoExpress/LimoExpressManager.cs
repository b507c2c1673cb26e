/*
 * Fetches bookings from an external booking service, turns the finished ones not yet recorded
 * locally into RacunLimo rows, and turns a chosen set of rows into one cash-register receipt with
 * one line per booking. The client list is cached in klijenti, and the first load also copies
 * clients into the local partner table, so bookings can be matched to a client and its partner
 * code. CreateKasaFpFromBooking takes its first row as the reference for client PIB and payment
 * method and refuses rows that differ. After saving the receipt it records each accepted booking
 * as a Rezervacija, which GetBookingAsync then skips on later fetches.
 */
using ZaltaRio.Data;
using ZaltaRio.DataAccess;
using ZaltaRio.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZaltaRio.LimoExpress
{
    public class LimoManager
    {
        private readonly LimoExpressService _limoExpressService;
        /// <summary>
        /// Cached client page: null until the first GetClientsAsync, then replaced by every later
        /// call, so a search call narrows what later bookings can be matched against.
        /// </summary>
        ClientsResponse klijenti;
        private readonly IKasaUow _kasaUow;

        public LimoManager(string apiKey, IKasaUow kasaUow)
        {
            _limoExpressService = new LimoExpressService(apiKey);
            _kasaUow = kasaUow;
            // These static KasaUow values are read again when receipt lines are built, so they
            // must be set before CreateKasaFpFromBooking runs.
            KasaUow.Kasa = Settings.Default.Kasa;
            KasaUow.Objekat = Settings.Default.Objekat;

        }


        /// <summary>
        /// Only the first page of up to 100 bookings and 100 clients is read, so a booking whose
        /// client lies beyond that page keeps empty client fields. Fetch errors are shown in a
        /// message box, and the rows collected up to that point are returned.
        /// </summary>
        public async Task<List<RacunLimo>> GetBookingAsync(DateTime odDatuma, DateTime doDatuma, string klijentId = "", string search = "")
        {
            List<RacunLimo> lista = new List<RacunLimo>();
            try
            {
                // Clients load once per manager, before any booking is matched against them.
                if (klijenti == null)
                    klijenti = await GetClientsAsync("", 1, 100);

                Bookings rezervacije = await _limoExpressService.GetBookingsAsync(odDatuma, doDatuma, klijentId, search, 1, 100);

                if (rezervacije == null)
                {
                    MessageBox.Show("Greška prilikom dohvaćanja rezervacija.");
                    return lista;
                }

                foreach (Booking b in rezervacije.Data)
                {
                    // Guid.Parse throws on an id that is not a GUID, which sends control to the
                    // catch below with the rows gathered so far.
                    string id = b.id.ToString();
                    Guid rid = Guid.Parse(id);
                    //Provera da li rezervacija postoji u bazi
                    if (_kasaUow.Rezervacije.FirstOrDefault(r => r.RezervacijaId == rid) != null)
                        continue;

                    // The locations arrive as JSON text, and only their names are kept, written
                    // back over the booking's own fields.
                    FromLocation from = JsonConvert.DeserializeObject<FromLocation>(b.from_location);
                    FromLocation to = JsonConvert.DeserializeObject<FromLocation>(b.to_location);
                    b.from_location = from.name ?? "";
                    b.to_location = to.name ?? "";




                    RacunLimo racun = new RacunLimo();
                    racun.RezervacijaId = id;
                    racun.Iznos = (decimal)b.price;
                    racun.BrojRezervacije = b.internal_number;
                    racun.IdRezervacije = b.number;
                    // Non-transfer bookings keep Sifra 0, the int default.
                    if (b.booking_type?.name == "Transfer")
                    {
                        racun.Sifra = 17;
                    }
                    racun.StopaPdv = (decimal)b.vat_percentage;
                    // Rates other than 0, 7 and 21 keep the property's default tariff "B"; for
                    // example, 21 gives "A" and 0 gives "C".
                    if (racun.StopaPdv == 0)
                        racun.Tarifa = "C";
                    else if (racun.StopaPdv == 7)
                        racun.Tarifa = "B";
                    else if (racun.StopaPdv == 21)
                        racun.Tarifa = "A";

                    racun.Relacija = b.from_location + " - " + b.to_location;

                    racun.Vozilo = b.vehicle != null ? b.vehicle.brand + " " + b.vehicle.plate_number : "";
                    if (b.client != null)
                    {
                        // The client is matched by id within the cached page only.
                        var kl = klijenti.Data.FirstOrDefault(k => k.Id == b.client.id);
                        if (kl != null)
                        {
                            racun.Klijent = kl;
                            racun.KlijentNaziv = kl?.Name;
                            racun.KlijentPib = kl?.CompanyId;
                        }
                    }
                    string dateStr = b.pickup_time;
                    DateTime parsedDate;
                    // Without a parseable pickup time Datum stays DateTime.MinValue; TryParse
                    // reads the text with the current culture.
                    if ((!String.IsNullOrEmpty(dateStr)) && DateTime.TryParse(dateStr, out parsedDate))
                    {
                        racun.Datum = parsedDate;
                    }
                    racun.NacinPlacanja = b.payment_method != null ? b.payment_method.name : "";

                    racun.Status = b.booking_status != null ? b.booking_status.name : "";
                    // Every booking is converted, but only those with status "Finished" are
                    // returned.
                    if (b.booking_status?.name == "Finished")
                        lista.Add(racun);


                }
                return lista;


            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška prilikom dohvaćanja rezervacija: " + ex.Message);
                return lista;
            }
        }

        public async Task<Bookings> GetReservationsAsync(DateTime pickupDateFrom, DateTime pickupDateTo, string klijentId, string search = "", int page = 1, int perPage = 100)
        {
            return await _limoExpressService.GetBookingsAsync(pickupDateFrom, pickupDateTo, klijentId, search, page, perPage);
        }

        public async Task<InvoiceResponse> GetInvoicesAsync(string searchString, int page = 1, int perPage = 10)
        {
            return await _limoExpressService.GetInvoicesAsync(searchString, page, perPage);
        }

        /// <summary>
        /// The import flag is decided before the cache is replaced, so partners are imported only
        /// when the cache was null or empty beforehand; a later search call never imports.
        /// </summary>
        public async Task<ClientsResponse> GetClientsAsync(string searchString, int page = 1, int perPage = 100)
        {
            bool proveraUInternojBazi = false;
            if (klijenti == null)
                proveraUInternojBazi = true;
            else if (klijenti.Data.Length == 0)
                proveraUInternojBazi = true;
           
            klijenti = await _limoExpressService.GetClientsAsync(searchString, page, perPage);
            
            if (proveraUInternojBazi)
                DodajKlijente(klijenti);
            return klijenti;
        }

        /// <summary>
        /// Clients whose CompanyId already exists as a partner PIB are skipped; each new one gets
        /// the next free "L" code.
        /// </summary>
        public void DodajKlijente(ClientsResponse clients)
        {
            foreach (Klijent k in clients.Data)
            {
                if (_kasaUow.Partneris.FirstOrDefault(x => x.Pib == k.CompanyId) != null)
                    continue;
                string sif = "L001";
                // Ordering is by length, then by string, so L999 sorts before L1000 and the next
                // code after L999 is L1000. Parsing fails if any "L" code has a non-numeric tail.
                Partneri p = _kasaUow.Partneris.Where(x => x.Partner.StartsWith("L")).OrderBy(x => x.Partner.Length).ThenBy(x => x.Partner).ToArray().LastOrDefault();
                if (p != null)
                {
                    // D3 pads to at least three digits: from L041 the next code is L042, and from
                    // L999 it is L1000.
                    sif = "L" + (int.Parse(p.Partner.Substring(1)) + 1).ToString("D3");
                }
                Partneri partner = new Partneri
                {
                    Partner = sif,
                    Pib = k.CompanyId,
                    NazivFirme = k.Name,
                    Ulica = k.Address,
                    Mesto = "Podgorica",
                    Telefon = k.Phone,
                    Kupac = true,
                    Dobavljac = false,
                    Bonitet = 1,
                    EMail = k.Email
                };
                // The address is split at its last space into street and town: "Street 5 Town"
                // gives Ulica "Street 5" and Mesto "Town", cut to 30 and 20 characters. Without a
                // space the default town stays and the street is kept whole.
                int index = partner.Ulica?.LastIndexOf(" ") ?? -1;
                if (index != -1)
                {
                    partner.Mesto = partner.Ulica.Substring(index + 1);
                    partner.Mesto = partner.Mesto.Trim().Substring(0, Math.Min(20, partner.Mesto.Trim().Length));
                    partner.Ulica = partner.Ulica.Substring(0, index);
                    partner.Ulica = partner.Ulica.Trim().Substring(0, Math.Min(30, partner.Ulica.Trim().Length));
                }
                _kasaUow.PartneriInsert(partner);
                _kasaUow.SaveChanges();
            }
            _kasaUow.SaveChanges();
        }

        /// <summary>
        /// The first row gives the client, payment method and article for the whole receipt; rows
        /// that differ in PIB or payment method are refused with a warning. Returns null when every
        /// row is refused.
        /// </summary>
        public KasaFp CreateKasaFpFromBooking(List<RacunLimo> racuniLimo)
        {
            int kolicina = 1;

            RacunLimo rl = racuniLimo.FirstOrDefault();
            // "0000" is the partner used for cash and card, and whenever no partner matches the
            // first row's PIB.
            string partner = "0000";
            Partneri pr = _kasaUow.Partneris.FirstOrDefault(p => p.Pib == rl.KlijentPib);
            // Iznos holds the first row's amount only until it is replaced by the sum of accepted
            // rows further down. Valuta is seven days after today.
            KasaFp kasaFp = new KasaFp()
            {
                Broj = -1,
                Datum = DateTime.Now,
                Valuta = DateTime.Now.Date.AddDays(7),
                Iznos = rl.Iznos,
                Opis = null,
                Partner = partner,
                BrojKarte = rl.BrojRezervacije?.Substring(0, Math.Min(30, rl.BrojRezervacije?.Length ?? 0)),
                ExterniDokument = rl.RezervacijaId,
                PoslatNaFp = false
            };
            PlacanjeKasa placanje = PlacanjeKasa.Racun;
            PromeneKasaEnum promena = PromeneKasaEnum.Racun;
            if (pr != null)
            {
                partner = pr.Partner;
            }

            // "Faktura" and any unknown method give an invoice charged to the client's partner;
            // cash and card force partner "0000".
            string racun = racuniLimo.FirstOrDefault()?.NacinPlacanja;
            switch (racun)
            {
                case "Faktura":
                    {
                        placanje = PlacanjeKasa.Racun;
                        promena = PromeneKasaEnum.Racun;
                        break;
                    }
                case "Cash - Gotovina":
                    {
                        placanje = PlacanjeKasa.Gotovina;
                        promena = PromeneKasaEnum.Gotovina;
                        partner = "0000";
                        break;
                    }
                case "Card - Kartica":
                    {
                        placanje = PlacanjeKasa.Kartica;
                        promena = PromeneKasaEnum.Kartica;
                        partner = "0000";
                        break;
                    }
                default:
                    {
                        placanje = PlacanjeKasa.Racun;
                        promena = PromeneKasaEnum.Racun;
                        break;
                    }
            }

            kasaFp.Partner = partner;
            kasaFp.Placanje = (int)(placanje);
            kasaFp.Promena = (int)promena;
            // Only one of Gotovina, Racun and Kartica gets the amount, chosen by the payment type;
            // all three are set again once the total is known.
            kasaFp.Gotovina = (placanje == PlacanjeKasa.Gotovina) ? kasaFp.Iznos : 0;

            kasaFp.Racun = (placanje == PlacanjeKasa.Racun) ? kasaFp.Iznos : 0;
            kasaFp.Kartica = (placanje == PlacanjeKasa.Kartica) ? kasaFp.Iznos : 0;
            kasaFp.Kasa = Settings.Default.Kasa;
            kasaFp.Objekat = Settings.Default.Objekat;
            kasaFp.Operater = Convert.ToInt16(OpcijeDataLib.Operater);
            kasaFp.OperaterCode = OpcijeDataLib.OperaterCode;

            // Every line uses this article's Sifra, falling back to the row's own Sifra when no
            // article matches.
            ArtikliFp artikl = _kasaUow.ArtikliFps.FirstOrDefault(a => a.Sifra == rl.Sifra);
            string opis = null;

            List<KasaFpSt> lstavke = new List<KasaFpSt>();
            int redBr = 1;
            decimal iznos = 0;
            foreach (RacunLimo r in racuniLimo)
            {
                // A refused row is marked Selektovan = false, which keeps it out of the header
                // description and out of the Rezervacija records. A row with an empty PIB passes
                // the PIB check.
                if (r.Iznos <= 0)
                {
                    MessageBox.Show("Rezervacija " + r.BrojRezervacije + " ima iznos 0, neće biti dodata u račun.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    r.Selektovan = false;
                    continue;
                }
                if (r.KlijentPib != null && r.KlijentPib.Length > 0 && r.KlijentPib != rl.KlijentPib)
                {
                    MessageBox.Show("Rezervacija " + r.BrojRezervacije + " ima različit PIB klijenta, neće biti dodata u račun.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    r.Selektovan = false;
                    continue;
                }
                if (r.NacinPlacanja != rl.NacinPlacanja)
                {
                    MessageBox.Show("Rezervacija " + r.BrojRezervacije + " ima različit način plaćanja, neće biti dodata u račun.", "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    r.Selektovan = false;
                    continue;
                }

                // Built as "Rez: number [id] | dd.MM.yyyy HH:mm | Vozilo: ..." with the route on a
                // second line, then cut to 150 characters.
                opis = (r.BrojRezervacije.Length > 0 ? "Rez: " + r.BrojRezervacije + " [" + r.IdRezervacije + "] | " + r.Datum.ToString("dd.MM.yyyy HH:mm") : "") + " | Vozilo: " + r.Vozilo + Environment.NewLine + r.Relacija;
                opis = opis.Substring(0, Math.Min(150, opis.Length));
                // Broj -1 and the negative order numbers -1, -2, -3 are what each line carries
                // when handed to InserOrUpdate.
                KasaFpSt stavka = new KasaFpSt()
                {
                    Broj = -1,
                    RedBroj = -1 * (redBr++),
                    Sifra = artikl?.Sifra ?? r.Sifra,
                    Kolicina = kolicina,
                    Rabat = r.Rabat,
                    Cena = r.Iznos,
                    Stopa = r.StopaPdv,
                    TarifaA = r.Tarifa,
                    Kasa = KasaUow.Kasa,
                    Opis = opis,
                    Operater = Convert.ToInt16(OpcijeDataLib.Operater)
                };
                lstavke.Add(stavka);
                // Sums the amounts of accepted rows only; this total replaces the header amount.
                iznos += r.Iznos;
            }
            // With every booking refused there is no receipt to save.
            if (lstavke.Count == 0)
                return null;
            // The description names the accepted bookings only.
            string opisGlava = null;
            // Decided by the count of rows passed in, not by how many were accepted; booking
            // numbers of rows still selected are joined with ", " and cut to 120 characters.
            if (racuniLimo.Count > 1)
            {
                opisGlava = "Rezervacije: ";
                foreach (RacunLimo r in racuniLimo.Where(x => x.Selektovan))
                    opisGlava += r.BrojRezervacije.Length > 0 ? r.BrojRezervacije + ", " : "";
                if (opisGlava.EndsWith(", "))
                    opisGlava = opisGlava.Substring(0, opisGlava.Length - 2);
                opisGlava = opisGlava.Substring(0, Math.Min(120, opisGlava.Length));
            }
            else
            {
                // Assumes BrojRezervacije is not null, unlike the null-conditional use in the
                // initializer above.
                opisGlava = (rl.BrojRezervacije.Length > 0 ? "Rezervacija: " + rl.BrojRezervacije + " " : "") + "Vozilo: " + rl.Vozilo + " Relacija: " + rl.Relacija;
                opisGlava = opisGlava.Substring(0, Math.Min(120, opisGlava.Length));
            }
            kasaFp.Opis = opisGlava;
            kasaFp.KasaFpSts = lstavke;
            kasaFp.Iznos = iznos;
            kasaFp.Gotovina = (placanje == PlacanjeKasa.Gotovina) ? iznos : 0;
            kasaFp.Racun = (placanje == PlacanjeKasa.Racun) ? iznos : 0;
            kasaFp.Kartica = (placanje == PlacanjeKasa.Kartica) ? iznos : 0;
            // The returned object supplies the receipt number Broj that each Rezervacija record
            // below refers to.
            KasaFp obj = _kasaUow.InserOrUpdate(kasaFp, false);

          // Only rows whose Selektovan is still true are recorded.
          foreach (RacunLimo r in racuniLimo)
            {
                if (r.Selektovan == false)
                    continue;
                Rezervacija rez = new Rezervacija()
                {
                    Broj = obj.Broj,
                    RezervacijaId = Guid.Parse(r.RezervacijaId),
                    RezervacijaBroj = r.BrojRezervacije,
                    IdRezervacije = r.IdRezervacije,
                    Datum = kasaFp.Datum ?? DateTime.Now,
                    PocetakVoznje = r.Datum,
                    Iznos = r.Iznos,
                    KlijentNaziv = r.KlijentNaziv,
                    KlijentPib = r.KlijentPib,
                    Relacija = r.Relacija,
                    Vozilo = r.Vozilo,
                    Vozac = r.Vozac,
                    
                };
                _kasaUow.RezervacijaInsert(rez);


            }
            try
            {
                // The receipt and the booking records are saved in this single SaveChanges call,
                // and database errors are passed on to the caller.
                _kasaUow.SaveChanges(true);

            }
            catch (GreskaBazeException eg)
            {
                throw eg;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return kasaFp;

        }
    }
    /// <summary>
    /// One booking row prepared for a receipt; Selektovan marks rows chosen for and kept on the
    /// receipt.
    /// </summary>
    public class RacunLimo
    {

        public bool Selektovan { get; set;}

        [Browsable(false)]
        public string RezervacijaId { get; set; }

        public DateTime Datum { get; set; }

        public decimal Iznos { get; set; }
        public decimal Rabat { get; set; }

        public string Relacija { get; set; }

        public string Vozilo { get; set; }

        public string Vozac { get; set; }

        [Browsable(false)]
        public Klijent Klijent { get; set; }
        public string KlijentNaziv { get; set; }
        public string KlijentPib { get; set; }

        public string NacinPlacanja { get; set; }
        public string BrojRezervacije { get; set; }

        public string IdRezervacije { get; set; }

        public int Sifra { get; set; }

        public decimal StopaPdv { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Defaults to "B", which GetBookingAsync keeps for VAT rates other than 0, 7 and 21.
        /// </summary>
        public string Tarifa { get; set; } = "B";


    }
}
