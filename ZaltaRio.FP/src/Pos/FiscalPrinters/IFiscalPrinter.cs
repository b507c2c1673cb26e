/*
 * Describes a fiscal printer driver as int-returning operations: connect, status checks, opening,
 * selling into and closing receipts, PLU storage, free text, cash and reports. Extra results come
 * back through out parameters. Connect takes a port name and a baud rate, while Reconnect and
 * CloseConnection take none, so the connection details stay inside the implementation.
 */
using System;

namespace ZaltaRio.FP.Pos.FiscalPrinters{
    /// <summary>
    /// With no access modifier the interface is internal to its assembly.
    /// </summary>
    interface IFiscalPrinter{
        int Connect(string ComPort,int BaudRate);
        int Reconnect();
        int CloseConnection();

        int GetInfo(out string PIB, out string IBFM);
        int CheckPrinterStatus(out string WarningMessage);
        int FiscalTransactionStatus(out bool OpenFiscal,out bool OpenNonFiscal,out int Items,out decimal Amount, out decimal Tender);

        int SetAdvertisingText(string[] Lines);
        int LoginOperator(string OperatorName);

        int OpenFiscalReceipt();
        int CheckSubTotal(long SubTotal);
        /// <summary>
        /// Payments go in as three ints, and both receipt counters come back as out values.
        /// </summary>
        int CloseFiscalReceipt(out int Allreceipts, out int Fiscalreceipts, int Cash, int Cheque, int Card);

        int Drawer();
        /// <summary>
        /// Price and Quantity are ints here, while ReadPlu returns Price and Count as decimals.
        /// </summary>
        int Sell(string Name,int Price,int Plu, string Barcode ,int Vat, int Quantity);
        int Storno(string UniquID,int Quantity);
        int StornoAll();
        int ReadPlu(string UniqueID, out string Name , out decimal Price, out decimal Count, out int Vat);
        int WritePlu(int PluCode, string Name, string Barcode, int Price, int Vat);
        int DeletePluAll();
        int DeletePlu(string UniqueId);

        int PrintFreeText(string[] Text);
        int DisplayMessages(string message1, string message2);

        int CashSum(out decimal amount);
        int DepositIn(decimal deposit);

        /// <summary>
        /// Vats is passed by ref, so the implementation may replace the caller's array, not only
        /// fill it.
        /// </summary>
        int ReadVatTable(ref decimal[] Vats);
        int ReportZ();
        int ReportX();
        int ReportPeriod(DateTime start, DateTime end);
        int ReportItemsAll();
        int ReportItemsSold();
        int ReportDiagnostic();
    }
}    
