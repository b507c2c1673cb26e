/*
 * Runs the cash-register receipt: it checks a chosen article, adds it as a line to the open
 * receipt (RedKasaFp and its grid view dvStavke), changes or cancels lines, and cancels whole
 * receipts. Dodaj does the checks and hands the line to DodajStavku, which either keeps the line
 * in memory and saves the whole receipt through UpisRacuna (unsaved receipt, Broj <= 0) or inserts
 * it directly through _uow. NoviRacun opens a header when none exists, and UpisRacuna replaces
 * RedKasaFp with the record the data layer returns. The _zabraniUnos flag is shared state that
 * blocks nested article entry until the current one ends.
 */
using ZaltaRio.Data;
using ZaltaRio.Data.ViewModel;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Norvovik.Util.Forme;
using ZaltaRio.FP;
using ZaltaRio.EscPos;
using ZaltaRio.DataAccess;
using System.Text.Json;
using Fiskalizacija.Models;
using Microsoft.Extensions.Options;
using Serilog;
using System.Runtime.InteropServices;
using ViewModel = ZaltaRio.Data.ViewModel;


namespace ZaltaRio
{
	public partial class FormKasaEf : Form, Interfaces.IFormKasa, Interfaces.IFormBase
	{
		/// <summary>
		/// Adds one article to the receipt after a chain of checks (fiscal printer state, quantity,
		/// discount, price, stock, tax rate). Every early exit clears _zabraniUnos so the next
		/// entry is accepted. When redArtikal is null nothing is added and only the flag is
		/// cleared.
		/// </summary>
		private void Dodaj(string sSifraArtikla, decimal dKolicina, decimal dPopust, bool Storno)
		{
			// zabrani unos je uključen tokom toka prodaje
			if (_zabraniUnos)
			{
				return;
			}

			// Application.DoEvents below can process queued input; a nested call made then returns
			// at the top while this flag is set.
			_zabraniUnos = true;

			_barkodStop = true;

			if (timerSlobodnaKasa.Enabled)
			{
				timerSlobodnaKasa.Enabled = false;
				Application.DoEvents();
			}

			// With a timerUnos interval above 10 ms, a sale entry keeps the flag set and starts
			// the timer, while a storno entry stops the timer and clears the flag at once. With 10
			// ms or less the flag is cleared immediately.
			if (timerUnos.Interval > 10)
			{
				if (Storno)
				{
					timerUnos.Enabled = false;
					_zabraniUnos = false;
				}
				else
				{
					timerUnos.Enabled = true;
				}
			}
			else
			{
				_zabraniUnos = false;
			}


			// Opens a receipt on demand. NoviRacun can refuse (BrojFilter > 0), so RedKasaFp is
			// checked again before going on.
			if (RedKasaFp == null)
			{
				NoviRacun();
				if (RedKasaFp == null)
				{
					_zabraniUnos = false;
					return;
				}
			}

			// ovo je zamjena robe
			if (RedKasaFp.Zamena.GetValueOrDefault(false))
			{
				MsgBox.Show("Ovo je <b>Zamjena robe</b> pa nije moguće dodavanje Stavki. Ovaj račun možete samo naplatiti bez dodavanja stavki, ili stornirajte kompletan račun.",
					"Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				_zabraniUnos = false;
				return;
			}

			// An empty article code while payment is already enabled adds nothing.
			if (sSifraArtikla.Length == 0 && cmdGotovina.Enabled) // tek sada je pritisnuto dugme za naplatu i mogu se iscrtati
			{
				_zabraniUnos = false;
				return;
			}


			// Hard cap on receipt size. A receipt with 501 lines or more takes no further lines.
			if (dvStavke.Count > 500)
			{
				lblNaziv.Text = "Previše stavki na računu. Zaključite račun!!!";
				_zabraniUnos = false;
				return;
			}


			try
			{
				// Validation must run first, because the OK flags are read right after each
				// ValidateText call.
				KolicinaTextBox.ValidateText();
				if (!KolicinaOK)
				{
					_zabraniUnos = false;
					return;
				}

				PopustTextBox.ValidateText();
				if (!PopustOk)
				{
					_zabraniUnos = false;
					return;
				}

				// The discount is rounded to a whole number with decimal.Round's default
				// midpoint-to-even rule, so 12.5 becomes 12 and 13.5 becomes 14.
				dPopust = decimal.Round(dPopust, 0);

				if (redArtikal != null)
				{
					if (RedKasaFp == null || dvStavke == null)
					{
						NoviRacun();
						if (RedKasaFp == null)
						{
							MsgBox.Show("Račun nije pravilno otvoren. Nije moguće unositi stavke prodaje. Izađite iz Kase i probajte ponovo da je otvorite", "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
							_zabraniUnos = false;
							return;
						}
					}

					int iArtikal = redArtikal.Sifra;
					decimal dCijena = 0;

					// Fractional quantities need the article's Decimale flag. For example, 1.5 is
					// rejected for a whole-unit article, while 2.0 passes because Truncate(2.0)
					// equals 2.0.
					if (Math.Truncate(dKolicina) != dKolicina)
					{
						if (!redArtikal.Decimale)
						{
							MsgBox.Show("Za ovaj artikal su dozvoljene samo CELOBROJNE količine", "Greška",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							_zabraniUnos = false;
							return;
						}
					}



					// A fixed-price article uses Cena, with null becoming 0. A free-price article
					// takes the price typed in CijenaTextBox and, while the fiscal printer is
					// online, sends it to the printer display first.
					bool bSlobodanUnos = redArtikal.SlobodnaCena;
					// postavlja aktuelnu cijenu
					if (!bSlobodanUnos)
					{
						dCijena = redArtikal.Cena ?? 0m;
					}
					else
					{
						dCijena = (decimal)CijenaTextBox.Value;
						if (_fpOnline)
						{
							bool success = ArtikliFP.PrikaziNaDisplej(redArtikal, double.Parse(KolicinaTextBox.Value.ToString()), (double)dCijena);

							// An empty PosOdgovor means the printer did not answer, so the online
							// state is read again from _kasa1. Any answer means the printer is
							// reachable, and a failed display call then stops the entry.
							if (ArtikliFP.Kasa1.PosOdgovor.Equals(""))
							{
								// desila se greška u FP, najverovatnije je FP isključen.Skidamo cekic sa button-a
								FpOnline = _kasa1.IsOnLine();
							}
							else
							{
								if (!cmdGotovina.Enabled) FpOnline = true; // sigurno smo OnLine jer prodajemo i nije aktivna prodaja

								// ovde je povratak od slanja_display_cena. ako nije OK nazad izlaz, ako je sve OK prosto nastavim
								if (!success)
								{
									Kasa1_Poruka("ARTIKAL NIJE OTVOREN U FP!!!");
									_zabraniUnos = false;
									return;
								}
							}
						}
					}

					// A zero price stops the entry without a message. This also covers a
					// fixed-price article whose Cena is null.
					if (dCijena == 0)
					{
						_zabraniUnos = false;
						return;
					}

					// Only exactly zero is rejected here; negative quantities pass to the later
					// steps.
					if (dKolicina == 0)
					{
						MsgBox.Show(string.Format("Količina ne može biti {0} (nula) mora biti veća od nule. Resetujem na količina {1}", 0, 1), "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Error);
						KolicinaTextBox.Value = 1;
						_zabraniUnos = false;
						return;
					}

					// ovde mora doi provera zaliha tako da se ne mogu slati artikli u minus!
					if (!Properties.Settings.Default.ZaliheDozvoliMinus)
					{
						// Compares stock with the requested quantity. For example, stock 3 with
						// quantity 5 is refused, while any negative quantity passes this check.
						var z = redArtikal.Zalihe;
						if (z < dKolicina)
						{
							MsgBox.Show(string.Format("Nemate dovoljno na zalihama. Možete izdati samo {0:N2} {1} za ovaj artikal", redArtikal.Zalihe, redArtikal.Jm), "Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Error);
							_zabraniUnos = false;
							return;
						}
					}

					// The rate comes from the article's tariff unless ArtikliFP reports a wrong
					// tariff. In that case both the tariff code and its rate are taken from
					// ArtikliFP.TarifaA.
					decimal dStopaA = FP.StopePoreza.Stopa(redArtikal.Tarifa);
					string sTarifaA = redArtikal.Tarifa;

					if (ArtikliFP.PogresnaTarifa)
					{
						sTarifaA = ArtikliFP.TarifaA;
						dStopaA = FP.StopePoreza.Stopa(sTarifaA);
					}

					DodajStavku(iArtikal, dKolicina, dCijena, dPopust, sTarifaA, dStopaA, Storno);

					// Selects the newly added last row in the grid.
					var position = -1;
					dvStavke.Position = position > -1 ? position : dvStavke.Count - 1;
					grdKasa.Row = dvStavke.Position;
					if (position > 200)
					{
						lblNaziv.Text = "DOZVOLJENI BROJ STAVKI RAČUNA JE 200. ZAKLJUČITE OVAJ RAČUN!!!";
					}
					// Resets the entry fields for the next article. The discount returns to the
					// card discount in _popustKartica, and the payment buttons are switched on
					// with the first line.
					cmdStornoStavke.Enabled = true;
					cmdStorno.Enabled = true;
					ArtikalTextBox.Value = null;
					KolicinaTextBox.Value = 1;
					PopustTextBox.Value = _popustKartica;
					if (!cmdGotovina.Enabled)
					{
						StatusDugmadiNaplata(true);
					}
					_zabraniUnos = false;
					ArtikalTextBox.Focus();
				}
				else
				{
					_zabraniUnos = false;
				}
			}
			catch (Exception ex)
			{
				// Any exception from the steps above clears the article field and is shown to the
				// operator.
				ArtikalTextBox.Value = null;
				MsgBox.Show("Greška kod dodavanja artikla: " + ex.Message, "Prodaja", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds a line from already checked values and attaches it to RedKasaFp. It is also
		/// called by StornoSt with a negative quantity and storno set to true to add the cancelling
		/// line.
		/// </summary>
		private void DodajStavku(int sifra, decimal kolicina, decimal cena, decimal popust, string tarifaA, decimal stopa, bool storno)
		{
			if (timerSlobodnaKasa.Enabled)
			{
				timerSlobodnaKasa.Enabled = false;
				Application.DoEvents();
			}

			try
			{
				if (redArtikal == null)
				{
					// Falls back to finding the article by code in _artikliLista. If there is
					// still no match, nothing is added.
					redArtikal = _artikliLista.FirstOrDefault(a => a.Sifra == sifra);
				}

				if (redArtikal == null)
				{
					return;
				}

				popust = decimal.Round(popust, 0);

				// Each new line gets a negative RedBroj from the current line count; for example,
				// with 3 lines already present the new line gets -4.
				var novaStavka = new ViewModel.KasaFpStavkaViewModel
				{
					Broj = RedKasaFp.Broj,
					RedBroj = (RedKasaFp.Stavke.Count + 1) * (-1),					// ovo je šema sortiranja. Unos je negativan, a kada se upiše u bazu, dobija redni broj u plusu.
					Sifra = sifra,
					Cena = cena,
					TarifaA = tarifaA,
					Kolicina = kolicina,
					Rabat = popust,
					Stopa = stopa,
					Storno = storno,
				};

				// snimamo stavke u log
				LogujUnos(ViewModel.KasaFpStavkaViewModel.ToKasaFpSt(novaStavka));

				// novi red nije u bazi u tabeli KasaFpSt, već je to samo novi prodajni zapis
				// dakle, ne postoji u DB, te je odvojen proces Insert stavke prodaje
				if (RedKasaFp.Broj <= 0)
				{
					// For an unsaved receipt, the line goes into memory and UpisRacuna saves the
					// header together with its lines and reloads RedKasaFp.
					RedKasaFp.Stavke.Add(novaStavka);
					UpisRacuna();
				}
				else
				{
					KasaFpSt rs = ViewModel.KasaFpStavkaViewModel.ToKasaFpSt(novaStavka);

					// For a saved receipt, the line is inserted on its own, and the RedBroj and
					// Broj that the data layer assigns replace the temporary values before the
					// line is added to memory.
					KasaFpSt redStavka = _uow.InsertOrUpdateStavka(rs);

					novaStavka.RedBroj = redStavka.RedBroj;
					novaStavka.Broj = redStavka.Broj;

					RedKasaFp.Stavke.Add(novaStavka);
				}

				novaStavka.SetArtikal(redArtikal);
				// Marks the receipt as changed and shows the new total from GetZbir.
				hasChanges = true;

				decimal Zbir = RedKasaFp.GetZbir();
				lblTotal.Text = Zbir.ToString("n2");
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Shows the receipt total, or 0 when no receipt is open. The "n2" format follows the
		/// current culture.
		/// </summary>
		private void ZbirRacuna()
		{
			if (RedKasaFp != null)
			{
				decimal Zbir = RedKasaFp.GetZbir();
				lblTotal.Text = Zbir.ToString("n2");
			}
			else
			{
				lblTotal.Text = decimal.Zero.ToString("n2");
			}

		}

		/// <summary>
		/// Appends one tab-separated line per added item to a log file. The writer opens once, is
		/// kept in _logKase for all later calls, and is flushed after each line so entries reach
		/// the disk immediately.
		/// </summary>
		private void LogujUnos(Data.KasaFpSt redSt)
		{
			if (_logKase == null)
			{
				try
				{
					// The file name holds the register number and today's date in MMMddyy format
					// (month abbreviation, day, two-digit year) and is appended to the archive
					// directory.
					string sLogKaseData = $"\\KasaLog_{FP.Opcije.KasaBroj}_{DateTime.Today:MMMddyy}.log";
					var appDir = My.Application.ArhivaDirectory + sLogKaseData;
					_logKase = new StreamWriter(appDir, true);
				}
				catch (Exception ex)
				{
					// If the archive path cannot be opened, the error is logged and the same file
					// name is opened relative to the current working directory.
					_logger.LogError(ex, ex.Message);
					string plainLog = $"KasaLog_{FP.Opcije.KasaBroj}_{DateTime.Today:MMMddyy}.log";
					// init stream writer..
					_logKase = new StreamWriter(plainLog, true);
				}
			}


			var line = new StringBuilder();
			line.Append(DateTime.Now.ToString("dd.MM.yy HH.mm.ss"));
			line.Append("\t");
			line.Append(redSt.Broj);
			line.Append("\t");
			line.Append(redSt.Kasa);
			line.Append("\t");
			line.Append(redSt.Sifra);
			line.Append("\t");
			line.Append(redSt.Kolicina);
			line.Append("\t");
			line.Append(redSt.Cena);
			line.Append("\t");
			line.Append(redSt.Rabat);
			line.Append("\t");
			line.Append(redSt.Zakljucenje);
			line.Append("\t");
			line.Append(redSt.Operater);
			line.Append("\t");
			// The barcode column appears only when the line has ArtikliFp, so the number of
			// columns in a log line can vary.
			if (redSt.ArtikliFp != null)
			{
				line.Append(redSt.ArtikliFp.Barkod);
				line.Append("\t");
			}
			line.Append(redSt.NazivArtikla);
			line.Append(Environment.NewLine);

			_logKase.Write(line.ToString());
			_logKase.Flush();
		}

		/// <summary>
		/// Raises the current grid line's quantity by one, saves that line through _uow and
		/// refreshes the total. Cancelled lines are left as they are, and errors are ignored.
		/// </summary>
		private void KolicinaPlus1()
		{
			if (dvStavke == null || dvStavke.Current == null)
				return;

            if (dvStavke.List?.Count > 0 && dvStavke.Position > -1)
			{
				try
				{
					ViewModel.KasaFpStavkaViewModel redStavka = (ViewModel.KasaFpStavkaViewModel)dvStavke.Current;

					if (!redStavka.Storno.GetValueOrDefault(false))
					{
						redStavka.Kolicina++;
						KasaFpSt st = ViewModel.KasaFpStavkaViewModel.ToKasaFpSt(redStavka);
						_uow.InsertOrUpdateStavka(st);
						ZbirRacuna();
					}
				}
				catch (Exception)
				{
					// ovde nema potrebe za prihavatanjem greške
				}
			}
		}

		/// <summary>
		/// Lowers the selected line's quantity by one, saves it and refreshes the total. A quantity
		/// of 1 or less is left unchanged, so 2 becomes 1 and then stops. Cancelled lines are
		/// skipped.
		/// </summary>
		private void KolicinaMinus1()
		{
			int iMinus = 1;

			if (dvStavke == null || dvStavke.Current == null || dvStavke.Count <= 0 || dvStavke.Position <= -1)
				return;
			try
			{
				ViewModel.KasaFpStavkaViewModel redStavka = (ViewModel.KasaFpStavkaViewModel)dvStavke[dvStavke.Position];

				if (redStavka.Kolicina <= iMinus) return;

				if (redStavka.Storno.GetValueOrDefault(false)) return;

				// On a copy receipt the quantity is lowered once here, with the same floor.
				if (RedKasaFp.InvoiceFiskType == InvoiceFiskType.Kopija)
				{
					redStavka.Kolicina--;
					KasaFpSt st = ViewModel.KasaFpStavkaViewModel.ToKasaFpSt(redStavka);
					_uow.InsertOrUpdateStavka(st);
					ZbirRacuna();
					return;
				}

				redStavka.Kolicina--;
				KasaFpSt sta = ViewModel.KasaFpStavkaViewModel.ToKasaFpSt(redStavka);
				_uow.InsertOrUpdateStavka(sta);
				ZbirRacuna();
			}
			catch (Exception)
			{
				// ovde nema potrebe za prihavatanjem greške
			}
		}


		/// <summary>
		/// Prepares a receipt for entry. It is refused when BrojFilter &gt; 0, and it creates a
		/// header with cash payment and operator defaults only when RedKasaFp is null. It then
		/// clears the card discount, switches off the payment buttons and drops the cached payment
		/// block.
		/// </summary>
		private void NoviRacun()
		{
            if (BrojFilter > 0)
			{
				MsgBox.Show("Nije dozvoljeno otvaranje novog računa. Novi račun morate napraviti iz NorvovikPro-a",
					"ZaltaRioKasa", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			bool bHasChanges = false;


            if (RedKasaFp == null)
			{
				bHasChanges = true;
				RedKasaFp = new ViewModel.KasaFpViewModel
				{
					Kasa = ZaltaRio.DataAccess.OpcijeDataLib.KasaBroj,
					Objekat = ZaltaRio.DataAccess.OpcijeDataLib.Objekat,
					Operater = Convert.ToInt16(ZaltaRio.DataAccess.OpcijeDataLib.Operater),
					OperaterCode = OpcijeDataLib.OperaterCode,
					Placanje = (int)PlacanjeKasa.Gotovina,
					Promena = (int)PromeneKasaEnum.Gotovina,
					Stavke = new()
				};
				hasChanges = true;
			}

			// When a shop is configured, its fiscal codes and the unit and register settings
			// overwrite the header. This applies to an existing receipt as well as a new one.
			if (_shop != null)
			{
				RedKasaFp.BusinessUnitCode = _shop.BusinessUnitCode;
				RedKasaFp.TcrCode = _shop.TcrCode;
				RedKasaFp.OperaterCode = OpcijeDataLib.OperaterCode;
				RedKasaFp.Objekat = Properties.Settings.Default.Objekat;
				RedKasaFp.Kasa = Properties.Settings.Default.Kasa;
				RedKasaFp.Placanje = (int)PlacanjeKasa.Gotovina;
				RedKasaFp.Promena = (int)PromeneKasaEnum.Gotovina;
			}
		


			lblTotal.Text = "0.00";

			try
			{
				// A freshly created header gets an empty line list before the grid is rebound. An
				// existing receipt keeps its lines, and they are linked to articles again below.
				if (bHasChanges)
				{
					if (RedKasaFp.Stavke.Any()) PoveziArtikle(RedKasaFp); // u slučaju prisilnog refresha gridova, na primjer zamjena robe, ovi artikli su izgubljeni...

					lblTotal.Text = "0.00";
					RedKasaFp.Stavke = new();
					grdKasa.Rebind(true);
				}
				else
				{
					grdKasa.Rebind(true);
				}


			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "NoviRacun");
			}

			if (RedKasaFp.Stavke.Any())
				PoveziArtikle(RedKasaFp); // u slučaju prisilnog refresha gridova, na primjer zamjena robe, ovi artikli su izgubljeni...

			_popustKartica = 0;
			StatusDugmadiNaplata(false);
			naplata = null;
		}

		/// <summary>
		/// Saves the header and its lines through _uow.InserOrUpdate, then replaces RedKasaFp with
		/// a view model built from the returned record. Any reference held to the previous view
		/// model therefore no longer points to the current receipt.
		/// </summary>
		private void UpisRacuna()
		{
			try
			{
				if (RedKasaFp == null)
				{
					return;
				}

				if (RedKasaFp != null)
				{
					//provjeravamo da li je datum u prošlosti 
					//ako račun nije fiskalizovan onda stavljamo datum na današnji 
					//ovo može biti ako je operater ostavio račun na susped od prošlog dana 
					if (RedKasaFp.Datum < DateTime.Now)
					{
						if (RedKasaFp.DatumFiskal is null && string.IsNullOrWhiteSpace(RedKasaFp.Ikof))
						{
							RedKasaFp.Datum = DateTime.Now;
						}
					}

					if (RedKasaFp.Valuta < DateTime.Now)
					{
						RedKasaFp.Valuta = DateTime.Today;
					}
				}


				if (_shop != null)
				{
					RedKasaFp.BusinessUnitCode = _shop.BusinessUnitCode;
					RedKasaFp.TcrCode = _shop.TcrCode;
					RedKasaFp.OperaterCode = OpcijeDataLib.OperaterCode;
				}

				KasaFp redNova = _uow.InserOrUpdate(ViewModel.KasaFpViewModel.ToKasaFp(RedKasaFp), false);
				RedKasaFp = ViewModel.KasaFpViewModel.FromKasaFp(redNova);

				if (RedKasaFp.Stavke.Any()) PoveziArtikle(RedKasaFp); // u slučaju prisilnog refresha gridova, na primjer zamjena robe, ovi artikli su izgubljeni...

				hasChanges = false;

				try
				{
					// The payment block is built from UKasaBlok once per receipt and written with
					// ToXml. Failures here are ignored, and NoviRacun clears it so the next
					// receipt builds its own.
					if (naplata == null)
					{
						naplata = new(UKasaBlok());
						naplata.ToXml();
					}
				}
				catch (Exception)
				{
				}
			}
			catch (SqlException sqlEx)
			{
				// Database errors are shown and written to the status label, then rethrown to the
				// caller. Dodaj and DodajStavku pass them on to Dodaj's catch.
				ErrPoruka("Greška kod upisa računa: " + sqlEx.Message, "UpisRacuna");
				lblNaziv.Text = "GREŠKA kod upisa bloka u bazu podataka" + sqlEx.Message;
				throw sqlEx;
			}
			catch (Exception ex)
			{
				ErrPoruka("Greška kod upisa računa: " + ex.Message, "UpisRacuna");
				throw ex;
			}
		}



		/// <summary>
		/// Cancels the whole receipt, asking first unless bezPotvrde is set. It saves the receipt,
		/// deletes it by number, then opens a new one. The number is read before RedKasaFp is set
		/// to null, and RedKasaFp must be null so that NoviRacun creates a new header instead of
		/// reusing the old one.
		/// </summary>
		private void StornoRacuna(bool bezPotvrde = false)
		{
			try
			{
				if (dvStavke.Count == 0) return;

				if (!bezPotvrde)
				{
					if (MsgBox.Show("Da li želite Poništavanje Kompletnog Računa", "Storno Računa", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3, new string[] { "", "Storno", "Odustani (Esc)" }) == DialogResult.No)
					{
						return;
					}
				}

				//ovde se radi o robi koja je ubrana u memoriji, priviremeno za prodaju, ali nikako nije u bazi...

				// sve što nije u bazi, a to je otprilike sve, samo se zaobiđe !!!
				if (dvStavke.Cast<ViewModel.KasaFpStavkaViewModel>().Count(x => x.RedBroj <= 0) == dvStavke.Count)
				{
					RedKasaFp.Stavke.Clear();
				}

				// ovdje uvijek ide upisRacuna, jer kod prazne stavke opet ide bez stavki, samo račun čist...
				UpisRacuna();

				// brišemo zapis iz KasaFpSt
				KasaFp red = new() { Broj = RedKasaFp.Broj };
				// ne šalje se na FP !!!
				RedKasaFp = null; // mora se resetovati jer je uvijek u pamćenju
				_uow.DeleteKasaFp(red);

				// tada moram pozvati dugme za plaćanje i refresh gridova
				StatusDugmadiNaplata(false);

				NoviRacun();

				try
				{
					ArtikalTextBox.Value = null;
					KolicinaTextBox.Value = 1;
					PopustTextBox.Value = _popustKartica;
					CijenaTextBox.Value = 0;
					ArtikalTextBox.Enabled = true;
					ArtikalTextBox.Focus();
				}
				catch (Exception)
				{
					// ignorisati ovdje ništa
				}
			}
			catch (Exception ex)
			{
				ErrPoruka("Greška kod storniranja računa: " + ex.Message, "StornoRacuna");
			}
		}

		/// <summary>
		/// Cancels the selected grid line through the form's CurrencyManager for dvStavke. Unsaved
		/// lines are simply removed. A saved line with a positive quantity is either marked
		/// cancelled with a negative copy added, or deleted, depending on a setting. A saved line
		/// with a negative quantity is deleted.
		/// </summary>
		private void StornoSt()
		{
			try
			{
				// ako je u gridu, zabranjen je storno koji bi sto usporio rad sa gridom
				if (grdArtikli.Focused) return;

				if (RedKasaFp.Zamena.GetValueOrDefault(false))
				{
					MsgBox.Show("Nije moguće stornirati stavku sa Zamjene Robe",
						"Upozorenje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (BindingContext != null)
				{
					var cm = (CurrencyManager)BindingContext[dvStavke];

					// nema stavke
					if (cm.Position < 0) return;


					if (cm.Position > -1)
					{
						if (cm.Current != null)
						{
							ViewModel.KasaFpStavkaViewModel redStavka = (ViewModel.KasaFpStavkaViewModel)cm.Current;
							if (redStavka.Storno.GetValueOrDefault(false))
							{
								txtPoruka.Text = @"Stavka je već stornirana";
								return;
							}


							// samo za robu
							if (redStavka.Kolicina > 0)
							{
								// Only lines with a positive quantity ask for confirmation.
								if (MsgBox.Show($"Potvrdite Storno Stavke Artikal: {redStavka.Sifra} \r\n Naziv: {redStavka.NazivArtikla} \r\n Cijena: {redStavka.Cena:N2}", "Storno", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3, new string[] { "", "Storno", "Odustani (Esc)" })
									== DialogResult.No)
								{
									return;
								}
							}

							// stavka nije u bazi jer se upiše samo kompletan račun
							if (redStavka.RedBroj <= 0)
							{
								cm.List.Remove(redStavka);
								if (cm.Count > 0)
								{
									StatusDugmadiNaplata(true);
								}
								else
								{
									StatusDugmadiNaplata(false);
								}
								ZbirRacuna();
								return;
							}

							// stornira se
							if (redStavka.Kolicina >= 0)
							{
								// Storno is nullable, so a null value fails this comparison and
								// such a line skips the cancellation block. A true value was
								// already handled above.
								if (redStavka.Storno == false)
								{
									// Puts the negated quantity in the field and reloads the
									// article by code. If Artikal returns false, the cancellation
									// stops before anything changes.
									KolicinaTextBox.Value = -redStavka.Kolicina;
									if (!Artikal(redStavka.Sifra)) return;
									redStavka.Storno = true;
									CijenaTextBox.Value = redStavka.Cena;


									// Copies the line's values with the quantity negated, so a
									// line of 3 yields a cancelling line of -3. Nullable values
									// default to 0.
									decimal Kolicina = -redStavka.Kolicina ?? 0;
									decimal Cena = redStavka.Cena ?? 0;
									decimal Stopa = redStavka.Stopa ?? 0;
									decimal Rabat = redStavka.Rabat ?? 0;
									string Tarifa = redStavka.TarifaA;
									int Sifra = redStavka.Sifra;
									int RedBroj = redStavka.RedBroj;
									int Broj = redStavka.Broj;


									// When cancellations go to the fiscal printer, the original
									// line is marked in the database and a negative storno line is
									// added. Otherwise the line is deleted from the database, from
									// RedKasaFp.Stavke and from the grid list.
									if (Properties.Settings.Default.StornoStavkeSlanjeNaFP)
									{
										_uow.StornoStavke(Broj, RedBroj);
										DodajStavku(Sifra, Kolicina, Cena, Rabat, Tarifa, Stopa, true);
									}
									else
									{
										// brišemo iz baze
										_uow.StornoStavkeBrisi(Broj, RedBroj);
										// brišemo iz pamćenja
										ViewModel.KasaFpStavkaViewModel redBrisi = RedKasaFp.Stavke.FirstOrDefault(x => x.RedBroj == RedBroj);
										if (redBrisi != null) RedKasaFp.Stavke.Remove(redBrisi);
										// brišemo iz memorije
										cm.List.Remove(redStavka);
									}

									StatusDugmadiNaplata(false);
									KolicinaTextBox.Value = 1;
									grdKasa.Rebind(true);
									ZbirRacuna();
									ArtikalTextBox.Focus();
								}

							}

							// ovdje se na kasi unese pogrešno količina pa je radi toga popravka da se može obrisati + stavka
							if (redStavka.Kolicina < 0)
							{
								int redBroj = redStavka.RedBroj;
								int broj = redStavka.Broj;
								// brišemo iz baze
								_uow.StornoStavkeBrisi(broj, redBroj);
								// brišemo iz pamćenja
								ViewModel.KasaFpStavkaViewModel redBrisi = RedKasaFp.Stavke.FirstOrDefault(x => x.RedBroj == redBroj);
								if (redBrisi != null) RedKasaFp.Stavke.Remove(redBrisi);
								// brišemo iz memorije
								cm.List.Remove(redStavka);

								StatusDugmadiNaplata(false);
								KolicinaTextBox.Value = 1;
								grdKasa.Rebind(true);
								ZbirRacuna();
								ArtikalTextBox.Focus();

							}


						}

					}
				}
			}
			catch (Exception ex)
			{
				MsgBox.Greska("Stavka nije pravilno stornirana: " + ex.Message);
			}
		}

		/// <summary>
		/// Builds a KasaBlok snapshot of the open receipt, or returns null when there is none.
		/// Header values come from RedKasaFp, and the lines come from the grid view dvStavke in its
		/// current order, with nullable fields defaulting to 0 or false.
		/// </summary>
		private KasaBlok UKasaBlok()
		{
			try
			{
				if (RedKasaFp != null)
				{
					KasaBlok kasa = new(
						RedKasaFp.Broj,
						RedKasaFp.Dokument,
						RedKasaFp.Partner,
						RedKasaFp.Promena ?? 0,
						RedKasaFp.Placanje ?? 0,
						RedKasaFp.PartnerPopust,
						RedKasaFp.PopustNaRacun ?? 0,
						RedKasaFp.Kredit ?? 0,
						RedKasaFp.BrojRata ?? 0,
						RedKasaFp.Zamena ?? false)
					{
						Total = (double)RedKasaFp.Ukupno,
						Avans = RedKasaFp.Avans ?? 0
					};

					List<Stavka> lst = new();

					for (int i = 0; i < dvStavke.Count; i++)
					{
						ViewModel.KasaFpStavkaViewModel sVM = (ViewModel.KasaFpStavkaViewModel)dvStavke[i];

						Stavka st = new(
							sVM.Broj,
							sVM.RedBroj,
							sVM.Sifra,
							sVM.Kolicina ?? 0,
							sVM.Cena ?? 0,
							sVM.Rabat ?? 0,
							sVM.TarifaA,
							sVM.NazivArtikla,
							sVM.Plu,
							sVM.Stopa ?? 0,
							sVM.Storno ?? false,
							sVM.Jm)
						{
							Naziv = sVM.NazivArtikla
						};
						lst.Add(st);
					}
					kasa.Stavke = lst;
					kasa.Zbir();
					return kasa;
				}

				// nema nikog reda kase.
				return null;
			}
			catch (Exception bl)
			{
				throw bl;
			}
		}



		/// <summary>
		/// Radi se samo o providi da lista nema elemenata, pa se poziva metoda koja dodaje elemente u listu Partnera
		/// </summary>
		private void ProveriPartnere()
		{
			// Loads partners once, and again only while the list is null or empty. A load error is
			// shown and leaves the list as it was.
			if (_partneriLista == null || _partneriLista.Count == 0)
			{
				try
				{
					_partneriLista = _uow.Partneris.ToList();
				}
				catch (Exception ex)
				{
					ErrPoruka(ex.Message, "ProveriPartnere");
				}
			}
		}

	}
}
