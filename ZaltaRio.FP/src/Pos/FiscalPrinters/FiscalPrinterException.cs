/*
 * Exception type the fiscal printer classes throw for device errors, unreadable answers and
 * unknown printer types.
 */
using System;

namespace ZaltaRio.FP.Pos.FiscalPrinters
{
	/// <summary>
	/// Descripa un 'FiscalPrinterException'.
	/// </summary>
	[Serializable]
	class FiscalPrinterException : Exception
	{
		public FiscalPrinterException()
		{
		}

		public FiscalPrinterException(string message) : base(message)
		{
		}

		public FiscalPrinterException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
