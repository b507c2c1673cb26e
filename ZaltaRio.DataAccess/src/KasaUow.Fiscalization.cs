/*
 * Reads and writes fiscalization records through the shared _context: per-day counts of receipts
 * that have an IKOF but no JIKR, Firma insert or update, a storno check for a fiscalized receipt,
 * RacunIkofRef lookups and saves, and fiscalized KasaFp rows for a periodic invoice. Save
 * behaviour differs: UpsertFirma and UpdateRacunIkofRefs save at once, while InsertRacunIkofRefs
 * only adds to the context and leaves saving to a later call.
 */
using ZaltaRio.Data;
using ZaltaRio.Data.Models;
using ZaltaRio.DataAccess.Context;
using Fiskalizacija.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ZaltaRio.DataAccess
{
    public partial class KasaUow : IKasaUow
    {
		public IEnumerable<OfflineRacunDatum> GetOfflineRacuni()
		{
			CheckConnection();
			// When Kasa is set, the filter gains Kasa = @p0 and its value becomes the single query
			// parameter; otherwise the query runs with no parameters.
			string vNadkasa = "";
			var parametri = new List<object>();
			if (!string.IsNullOrWhiteSpace(Kasa))
			{
				vNadkasa = " Kasa = @p0 and ";
				parametri.Add(Kasa);
			}
			// Style 104 formats the date as dd.mm.yyyy, so the round trip drops the time: rows at
			// 09:15 and 18:40 on one day fall into one group at midnight of that day. A row counts
			// when ikof is filled but jikr is empty.
			var data = _context.Database.SqlQuery<OfflineRacunDatum>(
				"select convert(datetime, convert(nvarchar(10), datum, 104), 104) Datum, " +
				"count(*) BrojOfflineRacuna " +
				"from KasaFp where " + vNadkasa
				+ " IsNULL(ikof, '') <> '' and IsNULL(jikr, '') = '' " +
				"group by convert(datetime, convert(nvarchar(10), datum, 104), 104) " +
				"having count(*) > 0 " +
				"order by 1", parametri.ToArray()).ToList();
			return data;
		}

		public Firma UpsertFirma(Firma firma)
		{
			// Insert
			if (firma.Id <= 0)
			{
				var f = _context.Firmas.Add(firma);
				SaveChanges();
				return f;
			}

			// Update
			var update = _context.Firmas.FirstOrDefault(x => x.Sifra == firma.Sifra);
			if (update != null)
			{
				update.Naziv = firma.Naziv;
				update.Ime = firma.Ime;
				update.Adresa = firma.Adresa;
				update.Mesto = firma.Mesto;
				update.Telefon = firma.Telefon;
				update.Email = firma.Email;
				update.Pib = firma.Pib;
				update.RegBroj = firma.RegBroj;
				update.ZiroRacun = firma.ZiroRacun;
				update.Banka = firma.Banka;
				update.ZiroRacun1 = firma.ZiroRacun1;
				update.Banka1 = firma.Banka1;
				update.ZiroRacun2 = firma.ZiroRacun2;
				update.Banka2 = firma.Banka2;
				update.Slika = firma.Slika;
			}

			SaveChanges();
			return update;
		}

		public bool ProveriPostojStorno(int broj)
		{
			// Throws when the number is unknown or has no JIKR yet; otherwise reports whether any
			// storno rows point back to it by KasaABroj and carry its IKOF in Opis.
			var orgRacun = _context.KasaFps.FirstOrDefault(x => x.Broj == broj);
			if (orgRacun == null)
			{
				throw new Exception("Ne postoji originalni račun");
			}
			if (string.IsNullOrWhiteSpace(orgRacun.Jikr))
			{
				throw new Exception("Originalni račun nije fiskalizovan");
			}

			string org_ikof = orgRacun.Ikof;

			var stornirani =
				_context.KasaFps.Where(x => x.KasaABroj == broj)
					.Where(x => x.Opis == org_ikof)
					.Where(x => x.Stornirano == true);

			if (stornirani.Any())
			{
				
				decimal? totalStorno = stornirani.Sum(x => x.Iznos);

				decimal? sumOri = orgRacun.Iznos + totalStorno;

				return true;
				
			}

			return false;
		}

		/// <summary>
		/// Adds without saving; the row reaches the database on the next SaveChanges.
		/// </summary>
		public void InsertRacunIkofRefs(RacunIkofRef novi)
		{
			_context.RacunIkofRefs.Add(novi);
		}

		public void UpdateRacunIkofRefs(Data.RacunIkofRef postojeci)
		{
			_context.Entry(postojeci).State = EntityState.Modified;
			_context.SaveChanges();
		}

		public RacunIkofRef GetRacunIkofRefsByIkof(string ikof)
		{
			var rac = _context.RacunIkofRefs.FirstOrDefault(x => x.Ikof == ikof);
			return rac;
		}

		public List<Data.RacunIkofRef> GetRacunIkofRefsByBroj(int broj)
		{
			var rac = _context.RacunIkofRefs.Where(x => x.Broj == broj).ToList();
			return rac;
		}

		public List<KasaFp> GetKasaFpZaPeriodicniRacun(string partner, DateTime odDatuma, DateTime doDatuma)
		{
			CheckConnection();

			// Rows of these four types are excluded; other types inside the inclusive date range
			// with both IKOF and JIKR set are returned, ordered by date.
			var list = new List<InvoiceFiskType>
			{
			    InvoiceFiskType.NormalInvoice,
			    InvoiceFiskType.AdvanceInvoice,
			    InvoiceFiskType.FinalInvoice,
			    InvoiceFiskType.TraineeInvoice,
			};
			if (string.IsNullOrWhiteSpace(partner))
			{
				// A blank partner returns matching rows of every partner; AsNoTracking means edits
				// to them are not saved by the context.
				var bezPartnera = KasaFpsSaKasaFps.AsNoTracking()
												  .Where(f => list.Contains(f.InvoiceFiskType) == false && f.Datum >= odDatuma)
												  .Where(f => f.Datum <= doDatuma)
												  .Where(f => !string.IsNullOrEmpty(f.Ikof) && !string.IsNullOrEmpty(f.Jikr))
												  .OrderBy(x => x.Datum)
												  .ToList();

				return bezPartnera;
			}

			var result = KasaFpsSaKasaFps.AsNoTracking()
										 .Where(f => list.Contains(f.InvoiceFiskType) == false && f.Partner == partner && f.Datum >= odDatuma)
										 .Where(f => !string.IsNullOrEmpty(f.Ikof) && !string.IsNullOrEmpty(f.Jikr))
										 .Where(f => f.Datum <= doDatuma)
										 .OrderBy(x => x.Datum)
										 .ToList();

			return result;
		}

		public string ValidatePartner(string text)
		{
			var result = _context.Partneris.FirstOrDefault(f => f.Partner == text);
			// Null when no partner has that code.
			return result?.NazivFirme;
		}
		public IQueryable<Firma> Firmas { get { CheckConnection();  return _context.Firmas; } }
	}
}
