// Stand-in for the central server's transfer service (IIS-hosted Prenos.svc): hosts PrenosServis on the
// address in the "Adresa" setting, keeping its data in the folder given as the first argument.
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using ZaltaRio.Prenos.PrenosService;

namespace PrenosServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Skladiste.Folder = args.Length > 0 ? args[0] : "PrenosServer";
            const int deset = 10 * 1024 * 1024;
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = deset, MaxBufferSize = deset };
            binding.ReaderQuotas.MaxArrayLength = deset;
            binding.ReaderQuotas.MaxStringContentLength = deset;
            var host = new ServiceHost(typeof(PrenosServis), new Uri(ConfigurationManager.AppSettings["Adresa"]));
            host.AddServiceEndpoint(typeof(IPrenos), binding, "");
            host.Open();
            Console.WriteLine("PrenosServer: {0}, data in {1}", host.BaseAddresses[0], Skladiste.Folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
