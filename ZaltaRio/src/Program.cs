using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;
using ZaltaRio.DataAccess;

namespace ZaltaRio
{
	public static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(Pokreni());
		}

		/// <summary>
		/// Reads the settings into the static options, builds the services (unit of work, logging to the
		/// archive folder) and creates the register screen.
		/// </summary>
		public static FormKasaEf Pokreni()
		{
			OpcijeLok.ProcitajOpcije();
			var log = new LoggerConfiguration().WriteTo.File(Path.Combine(My.Application.ArhivaDirectory, "ZaltaRio.log")).CreateLogger();
			Servisi.ServiceProvider = new ServiceCollection()
				.AddLogging(b => b.AddSerilog(log, dispose: true))
				.AddTransient<IKasaUow, KasaUow>()
				.AddTransient<FormKasaEf>()
				.BuildServiceProvider();
			return Servisi.ServiceProvider.GetRequiredService<FormKasaEf>();
		}
	}
}
