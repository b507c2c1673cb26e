/*
 * Common base for the fiscal printer drivers. It owns the serial port manager and the printer
 * type, PIB and IBFM values that concrete printers fill in, and exposes them through read-only
 * properties. Operations have virtual defaults that throw NotImplementedException naming the
 * printer type, so a subclass overrides only what its device supports and any other call fails at
 * once. GetFiscalPrinter maps a PrinterType to its concrete class, and a concrete constructor such
 * as Galeb's runs after this one has created the port and reset the fields.
 */
using System;
using System.IO.Ports;

using Dld;
namespace ZaltaRio.FP.Pos.FiscalPrinters
{
	internal abstract class FiscalPrinter : IFiscalPrinter
	{
		/// <summary>
		/// PortName and BaudRate read through to _port on each access rather than being stored
		/// here.
		/// </summary>
		public virtual string PortName {get{return _port.PortName;}}
		public virtual string PIB {get{return _pib;}}
		public virtual string IBFM {get{return _ibfm;}}
        /// <summary>
        /// Drops the last character of IBFM, so 12345678 gives 1234567. While _ibfm is still empty,
        /// as it is after construction, Substring gets length -1 and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public virtual string IBK {get { return _ibfm.Substring(0, _ibfm.Length - 1); } }
		public virtual int BaudRate {get{return _port.BaudRate;}}
		public virtual Pos.Define.PrinterType Type {get{return _type;}}

		public const int IBFM_LEN       = 8;
		public const int PIB_LEN        = 9;
		/// <summary>
		/// Single-bit masks for testing status bytes, from bit 0 to bit 7.
		/// </summary>
		public const byte BIT_MASK_0	= 0x01;
		public const byte BIT_MASK_1	= 0x02;
		public const byte BIT_MASK_2	= 0x04;
		public const byte BIT_MASK_3	= 0x08;
		public const byte BIT_MASK_4	= 0x10;
		public const byte BIT_MASK_5	= 0x20;
		public const byte BIT_MASK_6	= 0x40;
		public const byte BIT_MASK_7	= 0x80;
		//KONSTANTE KORISCENE ZA KOMUNIKACIJU SA HCP FISKALNIM STAMPACIMA
		public const byte ASCII_SOH	= 0x01;
		public const byte ASCII_STX	= 0x02;
		public const byte ASCII_EOT 	= 0x04;
		public const byte ASCII_ETX 	= 0x03;
		public const byte ASCII_ENQ 	= 0x05;
		public const byte ASCII_ACK 	= 0x06;
		public const byte ASCII_BS		= 0x08;

		public const byte ASCII_NAK 	= 0x15;
		public const byte ASCII_SYNC	= 0x16;

		/// <summary>
		/// Created in the constructor and shared with subclasses, which hand it to their device
		/// driver, as Galeb does.
		/// </summary>
		protected SerialPortManager _port;
		/// <summary>
		/// Starts as Nepoznat and is replaced by the subclass constructor. PrinterName reads it for
		/// every not-implemented message.
		/// </summary>
		protected Pos.Define.PrinterType _type;
		/// <summary>
		/// Empty until a subclass reads the device identity, as Galeb does in Connect.
		/// </summary>
		protected string _pib;
		protected string _ibfm;
		/// <summary>
		/// Runs before any subclass constructor body, so _port already exists when a subclass
		/// builds its driver on it.
		/// </summary>
		public FiscalPrinter()
		{
			_port = new SerialPortManager();
			_type = Pos.Define.PrinterType.Nepoznat;
			_pib = "";
			_ibfm = "";
		}
		/// <summary>
		/// Device limits each subclass must report: display width, text length, record count and
		/// receipt lines.
		/// </summary>
		public abstract int DisplayMaxLength{get;}
		public abstract int TextMaxLength{get;}
		public abstract int RecordsMax{get;}
		public abstract int ReceiptLineMax{get;}

		#region VIRTUAL METODE
		/// <summary>
		/// Each default here writes a debug line and then throws. A printer that doesn't override
		/// an operation therefore fails on first use instead of returning a status code.
		/// </summary>
		public virtual int Connect(string ComPort, int BaudRate)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.Connect");
			throw new NotImplementedException(PrinterName() + "Printer.Connect");
		}
		public virtual int Reconnect()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.Reconnect");
			throw new NotImplementedException(PrinterName() + "Printer.Reconnect");
		}
		public virtual int CloseConnection()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.CloseConnection");
			throw new NotImplementedException(PrinterName() + "Printer.CloseConnection");
		}
		public virtual int GetInfo(out string PIB, out string IBFM)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.GetInfo");
			throw new NotImplementedException(PrinterName() + "Printer.GetInfo");
		}
		/// <summary>
		/// Unlike the other defaults, this one and FiscalTransactionStatus throw without writing a
		/// debug line first.
		/// </summary>
		public virtual int CheckPrinterStatus(out string WarningMessage)
		{
			throw new NotImplementedException(PrinterName() + "Printer.CheckPrinterStatus");
		}
		public virtual int FiscalTransactionStatus(out bool OpenFiscal, out bool OpenNonFiscal, out int Items, out decimal Amount, out decimal Tender)
		{
			throw new NotImplementedException(PrinterName() + "Printer.FiscalTransactionStatus");
		}
		public virtual int LoginOperator(string OperatorName)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.LoginOperator");
			throw new NotImplementedException(PrinterName() + "Printer.LoginOperator");
		}
		public virtual int OpenFiscalReceipt()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.OpenFiscalReceipt");
			throw new NotImplementedException(PrinterName() + "Printer.OpenFiscalReceipt");
		}
		public virtual int SetAdvertisingText(string[] Lines)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.SetAdvertisingText");
			throw new NotImplementedException(PrinterName() + "Printer.SetAdvertisingText");
		}
		public virtual int CheckSubTotal(long SubTotal)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.CheckSubTotal");
			throw new NotImplementedException(PrinterName() + "Printer.CheckSubTotal");
		}
		public virtual int CloseFiscalReceipt(out int Allreceipts, out int Fiscalreceipts, int Cash, int Cheque, int Card)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.CloseFiscalReceipt");
			throw new NotImplementedException(PrinterName() + "Printer.CloseFiscalReceipt");
		}
		public virtual int Drawer()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.Drawer");
			throw new NotImplementedException(PrinterName() + "Printer.Drawer");
		}
		public virtual int Sell(string Name, int Price, int Plu, string Barcode, int Vat, int Quantity)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.Sell");
			throw new NotImplementedException(PrinterName() + "Printer.Sell");
		}

		public virtual int Storno(string UniquID, int Quantity)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.Storno");
			throw new NotImplementedException(PrinterName() + "Printer.Storno");
		}
		public virtual int StornoAll()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.StornoAll");
			throw new NotImplementedException(PrinterName() + "Printer.StornoAll");
		}
		public virtual int PrintFreeText(string[] Text)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.PrintFreeText");
			throw new NotImplementedException(PrinterName() + "Printer.PrintFreeText");
		}
		public virtual int DisplayMessages(string message1, string message2)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.DisplayMessage");
			throw new NotImplementedException(PrinterName() + "Printer.DisplayMessage");
		}

		public virtual int ReadPlu(string UniqueID, out string Name, out decimal Price, out decimal Count, out int Vat)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReadPlu");
			throw new NotImplementedException(PrinterName() + "Printer.ReadPlu");
		}
		public virtual int WritePlu(int PluCode, string Name, string Barcode, int Price, int Vat)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.WritePlu");
			throw new NotImplementedException(PrinterName() + "Printer.WritePlu");
		}
		public virtual int DeletePlu(string UniqueId)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.DeletePlu");
			throw new NotImplementedException(PrinterName() + "Printer.DeletePlu");
		}
		public virtual int DeletePluAll()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.DeletePlu");
			throw new NotImplementedException(PrinterName() + "Printer.DeletePlu");
		}
		public virtual int CashSum(out decimal amount)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.DepositOut");
			throw new NotImplementedException(PrinterName() + "Printer.DepositOut");
		}
		public virtual int DepositIn(decimal deposit)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.DepositIn");
			throw new NotImplementedException(PrinterName() + "Printer.DepositIn");
		}
		public virtual int ReadVatTable(ref decimal[] Vats)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReadVatTable");
			throw new NotImplementedException(PrinterName() + "Printer.ReadVatTable");
		}
		public virtual int ReportZ()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReportZ");
			throw new NotImplementedException(PrinterName() + "Printer.ReportZ");
		}
		public virtual int ReportX()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReportX");
			throw new NotImplementedException(PrinterName() + "Printer.ReportX");
		}
		public virtual int ReportPeriod(DateTime start, DateTime end)
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReportPeriod");
			throw new NotImplementedException(PrinterName() + "Printer.ReportPeriod");
		}
		public virtual int ReportItemsAll()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReportItemsAll");
			throw new NotImplementedException(PrinterName() + "Printer.ReportItemsAll");
		}
		public virtual int ReportItemsSold()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReportItemsSold");
			throw new NotImplementedException(PrinterName() + "Printer.ReportItemsSold");
		}
		public virtual int ReportDiagnostic()
		{
			System.Diagnostics.Debug.WriteLine(PrinterName() + "Printer.ReportDiagnostic");
			throw new NotImplementedException(PrinterName() + "Printer.ReportDiagnostic");
		}

		/// <summary>
		/// Builds the shared message prefix from the enum name of _type. Enum.GetName returns null
		/// for a value outside the enum, and null concatenates as an empty string.
		/// </summary>
		private string PrinterName()
		{
			return "Štampač " + Enum.GetName(typeof(Pos.Define.PrinterType), _type) + " nema implementiranu funkcionalnost: ";
		}
		#endregion VIRTUAL METODE
		#region STATIC METODE
		/// <summary>
		/// Creates a new printer object on each call. Any type without a case, Nepoznat included,
		/// throws FiscalPrinterException with the type's name.
		/// </summary>
		internal static FiscalPrinter GetFiscalPrinter(Pos.Define.PrinterType type)
		{
			switch (type)
			{
				case Pos.Define.PrinterType.Galeb:
					return new Galeb();
				case Pos.Define.PrinterType.HCP_Integra:
					return new HCP_Interga();
				case Pos.Define.PrinterType.HCP_Best:
					return new HCP_Best();
				case Pos.Define.PrinterType.HCP_Best_LC:
					return new HCP_Best_LC();
				default:
					throw new FiscalPrinterException("Nepoznat tip fiskalnog uređaja: " + type.ToString());
			}
		}
		#endregion
	}
}
