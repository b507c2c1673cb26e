/*
 * Feeds serial bytes to the barcode scanner and the card reader through a pseudo-terminal pair
 * that socat creates for each test. The code under test opens one end (Port) and the test writes
 * device bytes to the other (Uredjaj). Events raised on the port's thread go into a
 * BlockingCollection, so the test thread can wait for them with a timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;
using ZaltaRio.FP;

namespace ZaltaRio.Tests.FP
{
    /// <summary>
    /// F7, F8: the barcode scanner and the card reader on one end of a socat pseudo-terminal pair; the test
    /// writes to the other end the bytes the device would send (run.sh preloads the pty shim Mono's SerialPort needs).
    /// </summary>
    [Collection("FiscalPrinter")]
    public class SkenerTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance keeps the pty links of separate tests apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "zaltario-port-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;

        private string Port => Path.Combine(dir, "port");
        private string Uredjaj => Path.Combine(dir, "uredjaj");

        public SkenerTests()
        {
            Directory.CreateDirectory(dir);
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={Uredjaj}") { UseShellExecute = false });
            // Waits up to 50 × 100 ms = 5 s for socat to create both links. It does not fail when
            // they are missing; the tests then fail on the port instead.
            for (int i = 0; i < 50 && !(File.Exists(Port) && File.Exists(Uredjaj)); i++) Thread.Sleep(100);
        }

        public void Dispose()
        {
            // socat is killed and awaited before the folder is removed, so the links are gone by
            // then.
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(dir, true);
        }

        private void Posalji(string bajtovi)
        {
            byte[] b = Encoding.ASCII.GetBytes(bajtovi);
            // The device end is opened and closed for each write, and nothing is kept open between
            // sends.
            using (var f = new FileStream(Uredjaj, FileMode.Open, FileAccess.Write)) f.Write(b, 0, b.Length);
        }

        [Fact]
        public void Scanner_raises_the_code_read_on_its_port()
        {
            Opcije.BarkodPortName = Port;
            var skener = new BarkodSkener();
            var kodovi = new BlockingCollection<string>();
            skener.BarkodEvent += kodovi.Add;
            Assert.True(skener.Ukljuci(), skener.Greska?.ToString());

            Posalji("8600123456789\r");
            Assert.True(kodovi.TryTake(out string kod, 5000));
            // The scanner passes the code on with its trailing carriage return. The second code
            // shows the port keeps listening after the first.
            Assert.Equal("8600123456789\r", kod);
            Posalji("5901234123457\r");
            Assert.True(kodovi.TryTake(out kod, 5000));
            Assert.Equal("5901234123457\r", kod);

            Assert.True(skener.Iskljuci());
            skener.Dispose();
        }

        [Fact]
        public void Scanner_on_a_missing_port_reports_the_error()
        {
            Opcije.BarkodPortName = Path.Combine(dir, "nema");
            var skener = new BarkodSkener();

            // A path with no pty behind it makes Ukljuci return false and leaves the cause in
            // Greska.
            Assert.False(skener.Ukljuci());
            Assert.NotNull(skener.Greska);
        }

        [Fact]
        public void Card_reader_raises_the_card_read_on_its_port()
        {
            Opcije.CRPortName = Port;
            var citac = new CardReader();
            var kartice = new BlockingCollection<string>();
            citac.Poruka += kartice.Add;
            // The reader's port is opened directly, not through a switch-on method like the
            // scanner's.
            citac.ComPort.Open();

            Posalji("%B4111111111111111^PETROVIC/MARKO^2812?\n;4111111111111111=2812?\n");
            Assert.True(kartice.TryTake(out string kartica, 5000));
            // The two tracks arrive as separate lines, but the event hands over a single string
            // with both newlines removed.
            Assert.Equal("%B4111111111111111^PETROVIC/MARKO^2812?;4111111111111111=2812?", kartica);

            citac.ComPort.Close();
            citac.Dispose();
        }
    }
}
