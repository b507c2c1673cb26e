/*
 * Builds a copy of an Izlaz0 header and its Izlaz items as new objects. Nullable header and item
 * fields that hold null become their type's default value in the copy. Valuta falls back to Datum
 * before the default.
 */
using System;
using ZaltaRio.Prenos.Data;

namespace ZaltaRio.Prenos.Helpers
{
    /// <summary>
    /// Pomocne metode za entity klase
    /// </summary>
    public static class EntityExtensions
    {
        /// <summary>
        /// Kloniranje Izlaz0 zajedno sa stavkama
        /// </summary>
        public static Izlaz0 Izlaz0Clone(this Izlaz0 izlaz0)
        {
            // A null source gives a null result instead of an exception.
            if (izlaz0 == null)
                return null;

            // Null fields collapse to defaults: Iznos null becomes 0 and Datum null becomes
            // DateTime.MinValue. Valuta checks Valuta, then Datum, then the default, so a null
            // Valuta with a set Datum copies that Datum.
            Izlaz0 novaIzlaz0 = new Izlaz0
            {
                Broj = izlaz0.Broj,
                Objekat = izlaz0.Objekat,
                Dokument = izlaz0.Dokument,
                Datum = izlaz0.Datum ?? default(DateTime),
                Partner = izlaz0.Partner,
                Iznos = izlaz0.Iznos ?? default(decimal),
                BrojBona = izlaz0.BrojBona,
                Kasa = izlaz0.Kasa,
                Operater = izlaz0.Operater ?? default(short),
                Opis = izlaz0.Opis,
                Promena = izlaz0.Promena ?? default(int),
                Placanje = izlaz0.Placanje ?? default(int),
                Smena = izlaz0.Smena ?? default(short),
                TekstPosle = izlaz0.TekstPosle,
                TekstPre = izlaz0.TekstPre,
                StatusD = izlaz0.StatusD ?? default(byte),
                Putnik = izlaz0.Putnik,
                Placeno = izlaz0.Placeno,
                Ikof = izlaz0.Ikof,
                Jikr = izlaz0.Jikr,
                Avans = izlaz0.Avans,
                Knjizeno = izlaz0.Knjizeno,
                ok = izlaz0.ok,
                Prenet = izlaz0.Prenet,
                SysDatum = izlaz0.SysDatum,
                OtpremnicaRacun = izlaz0.OtpremnicaRacun,
                Valuta = izlaz0.Valuta ?? izlaz0.Datum ?? default(DateTime),
                Doplata = izlaz0.Doplata ?? default(decimal),
                BuCode = izlaz0.BuCode,
                DatumFiskal = izlaz0.DatumFiskal,
                InvoiceFiskType = izlaz0.InvoiceFiskType,
                OperaterCode = izlaz0.OperaterCode,
                TcrCode = izlaz0.TcrCode,
                QrCode = izlaz0.QrCode
            };

            // Kloniranje stavki
            foreach (Izlaz stavka in izlaz0.Izlaz)
            {
                // Each item is a new Izlaz, so the clone's items are separate objects from the
                // source's items. A null Porez becomes false.
                Izlaz novaStavka = new Izlaz
                {
                    Broj = stavka.Broj,
                    RedBroj = stavka.RedBroj,
                    Sifra = stavka.Sifra,
                    Kolicina = stavka.Kolicina,
                    Cena = stavka.Cena,
                    Rabat = stavka.Rabat,
                    Tarifa = stavka.Tarifa,
                    OKup = stavka.OKup,
                    Opis = stavka.Opis,
                    Stopa = stavka.Stopa,
                    Iznos = stavka.Iznos,
                    Porez = stavka.Porez ?? default(bool),
                    Protokol = stavka.Protokol
                };
                // Items are added in the order the source collection enumerates them.
                novaIzlaz0.Izlaz.Add(novaStavka);
            }

            // The source header and its item collection are left unchanged.
            return novaIzlaz0;
        }
    }
}
