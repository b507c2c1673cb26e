using System;
using System.Text;
using System.IO.Ports;
using System.Threading;
namespace ZaltaRio.FP
{
    /// <summary>
    /// Klasa zaduzena za komunikaciju sa CardReader-om.
    /// CardReader je spojen na serijski port na Halcom-u.
    /// </summary>
    public class CardReader : IDisposable
    {
        #region Metode Klase

        /// <summary>
        /// Delegat funkcije oznacene kao delegat u sistem kasa
        /// Pomocu ove funkcije se prenosi rezultat citanje kartice
        /// </summary>
        /// <param name="sPoruka">String vrednost</param>
        public delegate void PorukaEventHandler(string sPoruka);

        public event PorukaEventHandler Poruka;
        /// <summary>
        /// Port za serijsku komunikaciju sa circanjem kartice
        /// </summary>
        public SerialPort ComPort
        {
            get { return _comPort; }
            set { _comPort = value; }
        }
        #endregion

        #region Atributi klase

        private string _Odgovor = string.Empty;
        private SerialPort _comPort;
        #endregion
        #region Konstruktori
        /// <summary>
        /// Inicijalizuje COM port iz konfiguracionog fajla.
        /// </summary>
        public CardReader()
        {

            // Port name and baud rate are copied from Opcije at construction.
            _comPort = new SerialPort(Opcije.CRPortName, Opcije.CRBoudRate);
            _comPort.Handshake = Handshake.XOnXOff;
            _comPort.ReadBufferSize = 2048;
            _comPort.WriteBufferSize = 1024;
            _comPort.RtsEnable = true;
            _comPort.DtrEnable = true;
            _comPort.DataBits = 8;
            _comPort.StopBits = StopBits.One;
            _comPort.Parity = Parity.None;
            // Each ReadLine in Citaj gives up after 500 ms without a NewLine and throws
            // TimeoutException.
            _comPort.ReadTimeout = 500;

            _comPort.DataReceived += new SerialDataReceivedEventHandler(_comPort_DataReceived);
            _comPort.ErrorReceived += new SerialErrorReceivedEventHandler(_comPort_ErrorReceived);
            MonoSerialPort.Prati(_comPort);

           
        }
        #endregion
        #region Privatne metode klase
        void _comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            if (e.EventType == SerialData.Chars)
            {
                // This runs on a secondary thread, so Poruka handlers run off the UI thread. The
                // 300 ms pause lets the card data arrive; ReceivedBytesThreshold keeps its default
                // of 1, so the event can fire on the first byte.
                System.Threading.Thread.Sleep(300);
                this._Odgovor = string.Empty;
                this._Odgovor = Citaj();
                if (Poruka != null)
                {
                    Poruka(_Odgovor);
                }

            }
        }
        /// <summary>
        /// Reads at most two lines per event. ReadLine removes the NewLine ("\n" by default), so
        /// two lines are joined with no separator; "123" and "456" give "123456".
        /// </summary>
        private string Citaj()
        {
            string odgovor = string.Empty;
            try
            {
                if (ComPort.BytesToRead>0)
                    odgovor += ComPort.ReadLine();
                if (ComPort.BytesToRead > 0)
                    odgovor += ComPort.ReadLine();
                return odgovor;
            }
            catch (Exception)
            {
                // On a timeout or any other exception, the text read before it is returned, which
                // may be empty.
                return odgovor;

            }
        }
        /// <summary>
        /// Poslednji procitani odgovor 
        /// </summary>
        public string Odgovor
        {
            get
            {
                return _Odgovor;
            }
        }
        /// <summary>
        /// Pretvara array u string
        /// </summary>
        /// <param name="bytes">Byte-ovi ocitani sa porta</param>
        /// <returns>Vraca vrednost procitanu sa porta</returns>
        private string ArrayToString(byte[] bytes)
        {
            if (bytes.Length == 0)
                return string.Empty;
            StringBuilder sb = new StringBuilder(bytes.Length * 4);
            foreach (byte b in bytes)
            {
                sb.Append(Convert.ToChar(b));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Procedura  koja se aktivira u slučaju da je na serijskoj liniji greška
        /// </summary>
        void _comPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Očitavanje odgovora sa porta
        /// </summary>
        /// <param name="expectedBytes">Očekivan broj bajtova. Proceduru prekida ukoliko primi karakter 13</param>
        /// <returns>Direktni odigovor sa porta</returns>
        private byte[] GetBytes(int expectedBytes)
        {
            int readCounter = 0;
            byte[] results = null;
            while (readCounter <= 5 & !(expectedBytes > 0 && results != null &&
                results.Length >= expectedBytes))
            {
                if (_comPort.BytesToRead == 0)
                {
                    Thread.Sleep(30);
                    if (_comPort.BytesToRead == 0)
                    {
                        if (results != null && results[results.GetUpperBound(0)] <= 13) {
                            break;
                        }
                        readCounter++; continue;
                    }
                }
                if (results == null || results.GetUpperBound(0) == -1)
                    Array.Resize<byte>(ref results, 1);
                else
                    Array.Resize<byte>(ref results, results.Length + 1);


                results[results.GetUpperBound(0)] =
                    (byte)_comPort.ReadByte();
            }
            return results;
        }
        #endregion
        private bool disposed = false;
        /// <summary>
        /// Destruktor objekta
        /// </summary>
        ~CardReader()
        {
            Dispose();
        }

        /// <summary>
        /// Oslobadja resurse objekta
        /// </summary>
        public void Dispose()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }
        public void Dispose(bool disposing)
        {
            // Repeated calls do nothing once the flag is set.
            if (!this.disposed)
            {
                if (_comPort != null && _comPort.IsOpen)
                    _comPort.Close();
                if (disposing) { _comPort.Dispose(); }
                this.disposed = true;
            }

        }

    }
}
