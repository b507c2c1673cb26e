/*
 * Drives a Galeb fiscal printer through a GalebDriver built on the base class's serial port. Each
 * operation becomes one or more numbered commands with a text payload, and fields of the driver's
 * answer decide the result: a first field of F or N marks failure or a missing record, and P marks
 * success. Amounts come in as integer hundredths and quantities as thousandths, and are scaled
 * before sending; totals read back are scaled the same way. Connect must run first, because it
 * queries status and caches PIB and IBFM. Several methods read the three status bytes first, to
 * learn whether a fiscal or non-fiscal receipt is open.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;

using Dld;
namespace ZaltaRio.FP.Pos.FiscalPrinters
{
	/// <summary> Sadrzi kljucne metode za komunikaciju sa fiskalnim stampacem Galeb </summary>
	internal class Galeb : FiscalPrinter
	{
		private GalebDriver _driver;
		public Galeb()
		{
			// Receives the base class's _port, which the base constructor has already created by
			// the time this body runs.
			_driver = new GalebDriver(_port);
			_type = Pos.Define.PrinterType.Galeb;
		}

		/// <summary>
		/// Picks one message by fixed priority and returns at the first match: open fiscal receipt,
		/// open non-fiscal receipt, low paper, display status, cover, clock. With none of these set
		/// it returns the ready message. status must hold at least three bytes.
		/// </summary>
		private string GetWarning(byte[] status, bool OpenFiscal, bool OpenNonFiscal)
		{
			if (OpenFiscal)
			{
				return Pos.Define.ServiceDefine.CreateErrorMessage("Otvoren fiskalni račun!");
			}
			if (OpenNonFiscal)
			{
				return Pos.Define.ServiceDefine.CreateErrorMessage("Otvoren nefiskalni račun!");
			}
			if ((status[2] & GalebDriver.BIT_MASK_1) > 0)
			{
				// With bit 1 of status[2] set, bit 4 selects the roll that is low: clear means the
				// receipt roll, set means the control roll.
				if ((status[2] & GalebDriver.BIT_MASK_4) == 0)
				{
					return Pos.Define.ServiceDefine.CreateWarningMessage("Preostalo malo papira na traci za isečke.");
				}
				else
				{
					return Pos.Define.ServiceDefine.CreateWarningMessage("Preostalo malo papira na kontrolnoj traci.");
				}
			}
			if ((status[0] & GalebDriver.BIT_MASK_3) > 0)
			{
				return Pos.Define.ServiceDefine.CreateWarningMessage(Messages.ERROR_STATUS_PRINTER_DISPLAY);
			}
			if ((status[1] & MAX_NAME_LEN) > 0)
			{
				return Pos.Define.ServiceDefine.CreateWarningMessage("Otvoren poklopac štampača");
			}
			if ((status[0] & GalebDriver.BIT_MASK_2) > 0)
			{
				// This message is returned as it is, not passed through CreateWarningMessage like
				// the others.
				return Messages.ERROR_STATUS_PRINTER_RTC;
			}

			return Pos.Define.ServiceDefine.CreateOKMessage("Štampač spreman...");
		}

		#region OVERRIDE METODE
		/// <summary>
		/// Character and record limits reported through the abstract properties and used to cut
		/// item names, operator names, display lines and advertising lines.
		/// </summary>
		internal const int MAX_NAME_LEN = 32;
		internal const int MAX_OPERATOR_NAME_LEN = 24;
		internal const int DISPLAY_MAX_LEN = 20;
		internal const int HEADER_LINES_COUNT = 6;
		internal const int ADVERTISING_LINES_COUNT = 4;
		internal const int HEADER_MAX_LEN = 36;
		internal const int ITEMS_MAX_COUNT = 65000;
		internal const int RECEIPT_LINE_MAX = 200;
		public override int TextMaxLength {get{ return Galeb.MAX_NAME_LEN; }}
		public override int DisplayMaxLength {get{ return Galeb.DISPLAY_MAX_LEN; }}
		public override int RecordsMax {get{ return Galeb.ITEMS_MAX_COUNT; }}
		public override int ReceiptLineMax {get{ return Galeb.RECEIPT_LINE_MAX; }}
		#region Paketske metore za komunikaciju
		/// <summary>
		/// Order matters here. The port is opened, a status query is sent, and only then are PIB
		/// and IBFM read into the cached fields behind the PIB, IBFM and IBK properties. Returns 0,
		/// and errors come only as exceptions from the calls inside.
		/// </summary>
		public override int Connect(string ComPort, int BaudRate)
		{
			_driver.Connect(ComPort, BaudRate);
			//ANSWER MODE ZA SVE KOMADNE ODMAH U SISTEMU
			_driver.SendAndReceiveNative(74, string.Empty);
			//ODMAH POSLE SE CITAJU PIB I IBFM
			GetInfo(out this._pib, out this._ibfm);
			return 0;
		}
		public override int CloseConnection()
		{
			_driver.Close();
			return 0;
		}
		public override int Reconnect()
		{
			// Reopens the port with the name and baud rate stored on it and repeats the status
			// query. The cached PIB and IBFM are kept, not read again.
			_driver.Connect(_port.PortName, _port.BaudRate);
			_driver.SendAndReceiveNative(74, string.Empty);
			return 0;
		}
		public override int GetInfo(out string PIB, out string IBFM)
		{
			// Command 99 answers with PIB in field 0, and command 90 answers with IBFM in field 4.
			// Only the IBFM read is wrapped, so a short answer there becomes a
			// FiscalPrinterException, while a short PIB answer throws the plain index error.
			string[] current = _driver.SendAndReceive(99, string.Empty);
			PIB = current[0];
			current = _driver.SendAndReceive(90, string.Empty);
			try
			{
				IBFM = current[4];
			}
			catch ( Exception ex)
			{
				throw new FiscalPrinterException("Greška pri očitavanju IBFM-a." + ex.Message , ex);
			}
			return 0;
		}
		public override int CheckPrinterStatus(out string WarningMessage)
		{
			// The raw answer to command 74 is the status byte array; the flags below and
			// GetWarning read bytes 0 to 2 of it.
			byte[] status = _driver.SendAndReceiveNative(74, string.Empty);
			_driver.CheckStatus(status);
			bool OpenFiscal = ((status[2] & GalebDriver.BIT_MASK_3) != 0);
			bool OpenNonFiscal = ((status[2] & MAX_NAME_LEN) != 0);
			// Whatever the status returned, the method gives 0; the state is carried only by
			// WarningMessage.
			WarningMessage = GetWarning(status, OpenFiscal, OpenNonFiscal);
			return 0;
		}
		#endregion Paketske metore za komunikaciju
		#region Nivo1 metode
		public override int LoginOperator(string OperatorName)
		{
			// The operator name is passed through Unicode2Printer with a limit of 24 and appended
			// to the fixed prefix.
			_driver.SendAndReceive(102, "1,0000," + GalebDriver.Unicode2Printer(OperatorName, Galeb.MAX_OPERATOR_NAME_LEN));
			return 0;
		}
		public override int OpenFiscalReceipt()
		{
			// Reads status first. An open fiscal receipt stops the call with an exception, and an
			// open non-fiscal one is ended with command 39. Only then does command 48 open the new
			// fiscal receipt.
			byte[] status = _driver.SendAndReceiveNative(74, string.Empty);
			_driver.CheckStatus(status);
			bool OpenFiscal = ((status[2] & GalebDriver.BIT_MASK_3) != 0);
			bool OpenNonFiscal = ((status[2] & MAX_NAME_LEN) != 0);
			//ukoliko je otvoren fiskalni predji na limitne provare stanja fiskalnog računa
			if (OpenFiscal)
			{
				// Command 76 with T returns the open receipt's item count, amount due and amount
				// paid in fields 1 to 3, with both amounts in hundredths. For example, fields 1500
				// and 1000 report 15 due and 10 paid.
				string[] readAns = _driver.SendAndReceive(76, "T");
				int receiptItemCount = int.Parse(readAns[1]);
				throw new FiscalPrinterException("Otvoren fiskalni račun sa iznosom za uplatu: " + (decimal.Round((decimal.Parse(readAns[2]) / 100), 2, MidpointRounding.AwayFromZero)).ToString("N2") + ". Uplaćen iznos: " + (decimal.Round((decimal.Parse(readAns[3]) / 100), 2, MidpointRounding.AwayFromZero)).ToString("N2"));
			}
			//ukoliko je otvoren nefiskalni
			if (OpenNonFiscal)
			{
				_driver.SendAndReceive(39, string.Empty);
			}
			_driver.SendAndReceive(48, "1;0000,1");
			return 0;
		}
		public override int FiscalTransactionStatus(out bool OpenFiscal, out bool OpenNonFiscal, out int Items, out decimal Amount, out decimal Tender)
		{
			// Outputs are zeroed first so the failure return leaves defined values. If parsing
			// stops partway, the fields parsed so far keep their values.
			Items = 0;
			Amount = 0;
			Tender = 0;
			byte[] status = _driver.SendAndReceiveNative(74, string.Empty);
			_driver.CheckStatus(status);
			OpenFiscal = ((status[2] & GalebDriver.BIT_MASK_3) != 0);
			OpenNonFiscal = ((status[2] & MAX_NAME_LEN) != 0);
			// This read happens even when no receipt is open. Any parse or index failure on the
			// answer gives return 1 rather than an exception.
			string[] readAns = _driver.SendAndReceive(76, "T");
			try
			{
				Items = int.Parse(readAns[1]);
				Amount = Decimal.Round((decimal.Parse(readAns[2]) / 100), 2, MidpointRounding.AwayFromZero);
				Tender = Decimal.Round((decimal.Parse(readAns[3]) / 100), 2, MidpointRounding.AwayFromZero);
				return 0;
			}
			catch
			{
				return 1;
			}
		}
		public override int CheckSubTotal(long SubTotal)
		{
			// Command 51 returns the device's subtotal in hundredths in field 0, and it is
			// compared exactly with SubTotal, which is also in hundredths. The method returns 0
			// only on a match; every other outcome throws.
			string[] ans = _driver.SendAndReceive(51, string.Empty);
			long amt;
			try
			{
				amt = long.Parse(ans[0]);
			}
			catch (Exception ex)
			{
				if (ans != null && ans.Length != 0)
					throw new FiscalPrinterException("Greška u očitavanju međusume: " + ans[0] , ex);
				else
					throw new FiscalPrinterException("Greška u očitavanju međusume!" , ex);
			}
			// Example: SubTotal 12345 against a device answer of 12340 throws a message showing
			// 123.45 expected and 123.40 received.
			if (amt == SubTotal)
				return 0;
			else
				throw new FiscalPrinterException("Greška u iznosu sume za naplatu. Očekivana vrednost: " + ((decimal)SubTotal / 100).ToString("0.00") + ". Dobijena vrednost: " + ((decimal)amt / 100).ToString("0.00") + "!");
		}
		/// <summary>
		/// Payments go out with command 53 in the order card (D), cheque (C), cash (P), each only
		/// when its amount in hundredths is above zero. An F answer to any of them throws before
		/// the receipt is closed.
		/// </summary>
		public override int CloseFiscalReceipt(out int Allreceipts, out int Fiscalreceipts, int Cash, int Cheque, int Card)
		{
			Allreceipts = 0;
			Fiscalreceipts = 0;
			string[] ans;
            // Example: Cash 1000, Cheque 0, Card 500 sends D with 5.00 and then P with 10.00; the
            // cheque is skipped.
            if (Card > 0)
            {
                decimal _payamt = decimal.Round((decimal)Card / 100, 2);
                ans = _driver.SendAndReceive(53, "D" + _payamt.ToString(Pos.Define.Digits.Neutral));
                if (ans[0] == "F")
                    throw new FiscalPrinterException("Greška pri uplati iznosa: " + _payamt.ToString() + " karticom!");
            }
            if (Cheque > 0)
            {
                decimal _payamt = decimal.Round((decimal)Cheque / 100, 2);
                ans = _driver.SendAndReceive(53, "C" + _payamt.ToString(Pos.Define.Digits.Neutral));
                if (ans[0] == "F")
                    throw new FiscalPrinterException("Greška pri uplati iznosa: " + _payamt.ToString() + " čekom!");
            }
            if (Cash > 0 || (Cash == 0 && Cheque == 0 && Card == 0))//u slučaju da je plaćanje 0 gotovina plaćanje neka bude default plaćanje
            {
                decimal _payamt = decimal.Round((decimal)Cash / 100, 2);
                ans = _driver.SendAndReceive(53, "P" + _payamt.ToString(Pos.Define.Digits.Neutral));
                if (ans[0] == "F")
                    throw new FiscalPrinterException("Greška pri uplati iznosa: " + _payamt.ToString() + " gotovinom!");
            }
			// Command 56 closes the receipt and answers with the two receipt counters in fields 0
			// and 1. If either can't be parsed, both outputs are reset and an exception is thrown.
			ans = _driver.SendAndReceive(56, string.Empty);
			try
			{
				Allreceipts = int.Parse(ans[0]);
				Fiscalreceipts = int.Parse(ans[1]);
			}
			catch
			{
				Allreceipts = 0;
				Fiscalreceipts = 0;
				throw new FiscalPrinterException("Greška pri zatvaranju fiskalnog računa!");
			}
			return 0;
		}
		public override int Drawer()
		{
			// Sends command 106 and ignores the answer; always returns 0.
			_driver.SendAndReceiveNative(106, string.Empty);
			return 0;
		}
		#endregion Nivo1 metode
		#region Nivo2 metode
		/// <summary>
		/// Writes the item first so its record and price exist on the device, and ignores write
		/// errors unless the stored price still differs; the price passed in is used only for that
		/// write. The quantity is in thousandths
		/// and the sign is dropped, so -1500 sells 1.500.
		/// </summary>
		public override int Sell(string Name, int Price, int Plu, string Barcode, int Vat, int Quantity)
		{
			try
			{
				WritePlu(Plu, Name, Barcode, Price, Vat);
			}
			catch
			{
				string _storedName;
				decimal _storedPrice;
				decimal _storedCount;
				int _storedVat;
				// If the item can't be read back and ReadPlu returns 1, the write error is
				// swallowed too and the sale goes ahead. An exception from ReadPlu replaces the
				// original one.
				if (ReadPlu(Plu.ToString(), out _storedName, out _storedPrice, out _storedCount, out _storedVat) == 0
					&& _storedPrice != decimal.Round((decimal)Price / 100, 2))
					throw;
			}
			decimal price = decimal.Round((decimal)Price / 100, 2);
			decimal count = decimal.Round((decimal)Quantity / 1000, 3);
			// Example: Plu 15 with Quantity 2500 sends S+15* followed by 2.500 formatted with
			// Digits.Neutral. The answer is not checked.
			string[] ans = _driver.SendAndReceive(58, "S+" + Plu + "*" + Math.Abs(count).ToString(Pos.Define.Digits.Neutral));

			return 0;
		}
		/// <summary>
		/// Returns 1 without sending anything when the device can't read the item. Otherwise it
		/// sends S- with the item and the absolute quantity in thousandths and ignores the answer,
		/// so Quantity -1500 sends 1.500.
		/// </summary>
		public override int Storno(string UniqueID, int Quantity)
		{
			string _itemName = "";
			decimal _itemPrice = 0;
			decimal _itemQuantity = 0;
			int _itemVat = 0;

			decimal count = decimal.Round((decimal)Quantity / 1000, 3);
			if (ReadPlu(UniqueID, out _itemName, out _itemPrice, out _itemQuantity, out _itemVat) == 1)
				return 1;

			string[] ans = _driver.SendAndReceive(58, "S-" + UniqueID + "*" + Math.Abs(count).ToString(Pos.Define.Digits.Neutral) );
			return 0;
		}
		/// <summary>
		/// An existing record only gets its price changed, with command 107 and C, and only when
		/// the price differs. A missing record is programmed in full with P, the code from
		/// GalebDriver.Tariff(Vat), the item number, the price and the converted name. Either write
		/// throws unless the answer is P.
		/// </summary>
		public override int WritePlu(int PluCode, string Name, string Barcode, int Price, int Vat)
		{
			string _itemName = "";
			decimal _itemPrice = 0;
			decimal _itemQuantity = 0;
			int _itemVat = 0;

			// Price is in hundredths, so 12345 becomes 123.45, which is compared directly with the
			// price ReadPlu parsed from the device.
			decimal price = decimal.Round((decimal)Price / 100, 2);
			if (ReadPlu(PluCode.ToString(), out _itemName, out _itemPrice, out _itemQuantity, out _itemVat) == 0)
			{
				if (_itemPrice != price)
				{
					string[] priceProgAns = _driver.SendAndReceive(107, "C" + PluCode + "," + price.ToString(Pos.Define.Digits.Neutral));
					if (priceProgAns[0] != "P")
						throw new FiscalPrinterException("Greška pri promeni cene artrikla: " + Name);
				}
				return 0;
			}
			string[] progAns = _driver.SendAndReceive(107, "P" + GalebDriver.Tariff(Vat) + PluCode + "," + price.ToString(Pos.Define.Digits.Neutral) + "," + GalebDriver.Unicode2Printer(Name, MAX_NAME_LEN));
			if (progAns[0] != "P")
				throw new FiscalPrinterException("Greška pri programiranju artrikla: " + Name);
			return 0;
		}
		/// <summary>
		/// Command 107 with R and the code answers F or N in field 0 when the record can't be read,
		/// giving return 1 with outputs at their defaults. Otherwise the first character of field 2
		/// is the tariff, field 3 the price, field 4 the count and field 5 the name. A parse or
		/// length failure becomes a FiscalPrinterException.
		/// </summary>
		public override int ReadPlu(string PluCode, out string Name, out decimal Price, out decimal Count, out int Vat)
		{
			Name = "";
			Price = 0;
			Count = 0;
			Vat = 0;
			string[] pluReadAns = _driver.SendAndReceive(107, "R" + PluCode);
			if (pluReadAns[0] == "F" || pluReadAns[0] == "N")
				return 1;
			try
			{
				Name = pluReadAns[5].Trim();
				Price = decimal.Parse(pluReadAns[3], Pos.Define.Digits.Neutral);
				Vat = GalebDriver.Tariff(pluReadAns[2][0]);
				Count = decimal.Parse(pluReadAns[4], Pos.Define.Digits.Neutral);
			}
			catch (Exception ex)
			{
				throw new FiscalPrinterException("Greška pri čitanju podataka artikla: " + PluCode + ". Greška: " + ex.Message , ex);
			}
			return 0;
		}
		public override int DeletePlu(string UniqueId)
		{
			string _itemName = "";
			decimal _itemPrice = 0;
			decimal _itemQuantity = 0;
			int _itemVat = 0;
			// Returns ReadPlu's result, so 1 for an unknown item. For a known item it returns 0
			// whether or not the delete answer is P.
			int read = ReadPlu(UniqueId, out _itemName, out _itemPrice, out _itemQuantity, out _itemVat);
			if ( read == 0)
			{
				string[] progAns = _driver.SendAndReceive(107, "D" + UniqueId);
				if (progAns[0] == "P")
				{
					return 0;
				}
			}
			return read;
		}
		/// <summary>
		/// Walks the device's item table with F for the first record and N for each next one,
		/// stopping when the answer is F or N and collecting codes from field 1. The codes are
		/// deleted one by one only after the walk ends. Delete answers aren't checked, and an empty
		/// table returns 0 at once.
		/// </summary>
		public override int DeletePluAll()
		{
			List<int> articleList = new List<int>();
			string[] altan = _driver.SendAndReceive(107, "F");
			if (altan[0] == "F" || altan[0] == "N")
				return 0;
			int artCode = int.Parse(altan[1]);
			articleList.Add(artCode);
			while (true)
			{
				string[] readAns = _driver.SendAndReceive(107, "N");
				if (readAns[0] == "F" || readAns[0] == "N")
					break;
				artCode = int.Parse(readAns[1]);
				articleList.Add(artCode);
			}
			foreach (int code in articleList)
			{
				_driver.SendAndReceive(107, "D" + code);
			}
			return 0;
		}
		public override int PrintFreeText(string[] Text)
		{
			//ovde je dovoljna paketska metoda da kaze koji nivo info mu treba kao i ostale metode samo sa mnogo manje trosenja
			byte[] status = _driver.SendAndReceiveNative(74, string.Empty);
			_driver.CheckStatus(status);
			bool OpenFiscal = ((status[2] & GalebDriver.BIT_MASK_3) != 0);
			bool OpenNonFiscal = ((status[2] & MAX_NAME_LEN) != 0);

			// An open fiscal receipt is an error here, while an open non-fiscal one is first ended
			// with command 39.
			if (OpenFiscal) throw new FiscalPrinterException("Otvoren fiskalni račun!");
			if (OpenNonFiscal)
				_driver.SendAndReceive(39, string.Empty);

			// Command 38 answers with a code in field 1. Codes 1, 2 and 4 map to fiscal memory,
			// fiscal receipt and clock errors; a missing field or any other code lets printing go
			// ahead.
			string[] statusResp = _driver.SendAndReceive(38, string.Empty);
			string code = string.Empty;
			if (statusResp.Length > 1)
				code = statusResp[1];
			switch (code)
			{
				case "1":
					throw new FiscalPrinterException(Messages.ERROR_x26_FISCAL_MEMORY);
				case "2":
					throw new FiscalPrinterException(Messages.ERROR_x26_FISCAL_RECEIPT);
				case "4":
					throw new FiscalPrinterException(Messages.ERROR_x26_RTC);
				default:
					// Each string is sent as one line with command 42, and command 39 then ends
					// the non-fiscal receipt. A null Text throws after command 38 has already been
					// sent.
					foreach (string line in Text)
					{
						_driver.SendAndReceive(42, line);
					}
					_driver.SendAndReceive(39, string.Empty);
					return 0;
			}
		}
		/// <summary>
		/// A null message leaves that display line untouched. Otherwise the text is padded or cut
		/// to exactly 20 characters, so Total becomes Total plus 15 spaces. Command 47 writes the
		/// first line and command 35 the second.
		/// </summary>
		public override int DisplayMessages(string message1, string message2)
		{
			//SALJE SE STRING OD 20CHAR
			//ovde umesto <trim> ide <PadRight> jer ukoliko <message1> sadrzi bilo kakve razmake oni se ne salje poruka na displeju
			//gde bi se obrisala i prethodna poruka u slucaju da je ukusio <message1> = "   ". Uz ovakav <PadRight> vecu pokrivenost slucaja.
			if (message1 != null)
				_driver.SendAndReceiveNative(47, GalebDriver.Unicode2Diplay(message1.Length <= DISPLAY_MAX_LEN ?
					String.Format("{0,-" + DISPLAY_MAX_LEN + "}", message1) : message1.Substring(0, DISPLAY_MAX_LEN), DISPLAY_MAX_LEN));
			if (message2 != null)
				_driver.SendAndReceiveNative(35, GalebDriver.Unicode2Diplay(message2.Length <= DISPLAY_MAX_LEN ?
					String.Format("{0,-" + DISPLAY_MAX_LEN + "}", message2) : message2.Substring(0, DISPLAY_MAX_LEN), DISPLAY_MAX_LEN));
			return 0;
		}
		/// <summary>
		/// Always writes all four advertising lines with command 43, numbered from
		/// HEADER_LINES_COUNT, and cuts text longer than 36 characters. A missing or empty entry
		/// sends the number alone, so Lines = {"Thanks"} sends 6Thanks, 7, 8 and 9. A null array or
		/// a null entry throws.
		/// </summary>
		public override int SetAdvertisingText(string[] Lines)
		{
			for (int i = 0; i < ADVERTISING_LINES_COUNT; i++)
			{
				if(i < Lines.Length && Lines[i].Length > 0)
				{
					//obrezuje komentare na 36 znakova
					string line = Lines[i].Length > HEADER_MAX_LEN ? Lines[i].Substring(0, HEADER_MAX_LEN) : Lines[i];
					//header ide na liniju 7 i fiksiran je na 1. slog
					_driver.SendAndReceive(43, (HEADER_LINES_COUNT + i).ToString() + line);
				}
				else
				{
					//ukoliko je nedostajala komentar linija onda se iz nje
					_driver.SendAndReceive(43, (HEADER_LINES_COUNT + i).ToString());
				}
			}
			return 0;
		}
		/// <summary>
		/// Command 70 with no data reports the cash amount in hundredths in field 1. Any parse or
		/// index failure is swallowed and gives 1, with amount left at 0.
		/// </summary>
		public override int CashSum(out  decimal amount)
		{
			amount = 0;
			string[] ans = _driver.SendAndReceive(70, string.Empty);
			try
			{
				amount = Decimal.Round((decimal.Parse(ans[1], Pos.Define.Digits.Neutral) / 100), 2, MidpointRounding.AwayFromZero);
				return 0;
			}
			catch { }
			return 1;
		}
		public override int DepositIn(decimal deposit)
		{
			// Uses the same command 70, now carrying the amount as formatted, with no hundredths
			// scaling. Returns 0 only for a P answer.
			string[] ans = _driver.SendAndReceive(70, deposit.ToString(Pos.Define.Digits.Neutral));
			return ans[0] == "P" ? 0 : 1;
		}
		/// <summary>
		/// Field 1 is a flag string with one character per rate, and fields 2 onward hold the
		/// rates; each slot whose flag isn't 1 gets -1. The caller sizes Vats, and more slots than
		/// flags throws. Example: flags 110 with rates 20 and 10 give {20, 10, -1} for a three-slot
		/// array.
		/// </summary>
		public override int ReadVatTable(ref decimal[] Vats)
		{
			string[] ansTar = _driver.SendAndReceive(83, string.Empty);
			for (int i = 0; i < Vats.Length; i++)
            {
				Vats[i] = ansTar[1][i] == '1' ? decimal.Parse(ansTar[i + 2], Pos.Define.Digits.Neutral) : -1;
			}
			return 0;
		}
		public override int ReportZ()
		{
			// Each report is a single command whose answer is ignored: 69 with 0A here, 69 with 2
			// for the X report, 111 with 0 for sold items and with 1 for all items, and 71 for
			// diagnostics.
			_driver.SendAndReceive(69, "0A");
			return 0;
		}
		public override int ReportX()
		{
			_driver.SendAndReceive(69, "2");
			return 0;
		}
		public override int ReportItemsSold()
		{
			_driver.SendAndReceive(111, "0");
			return 0;
		}
		public override int ReportItemsAll()
		{
			_driver.SendAndReceive(111, "1");
			return 0;
		}
		public override int ReportPeriod(DateTime _start, DateTime _end)
		{
			// Dates are sent as day, month and two-digit year with no separators, start first,
			// joined by a comma.
			_driver.SendAndReceive(79, _start.ToString("ddMMyy") + "," + _end.ToString("ddMMyy"));
			return 0;
		}
		public override int ReportDiagnostic()
		{
			_driver.SendAndReceive(71, string.Empty);
			return 0;
		}
		#endregion Nivo2 metode
		#endregion OVERRIDE METODE
	}
}
