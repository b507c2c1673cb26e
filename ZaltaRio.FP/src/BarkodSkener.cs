using System;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace ZaltaRio.FP
{
    /// <summary>
    /// Klasa zaduzena za komunikaciju sa barkod skenerom.
    /// Barkod scanner je spojen na serijski port na Halcom-u.
    /// </summary>
    public class BarkodSkener : IDisposable
    {
        #region Metode Klase
        /// <summary>
        /// Delegat funkcije oznacene kao delegat u sistem kasa
        /// Pomocu ove funkcije se prenosi rezultat skeniranja
        /// </summary>
        /// <param name="sBarkod">String vrednost</param>
        public delegate void BarkodEventHandler(string sBarkod);
        public event BarkodEventHandler BarkodEvent;
        /// <summary>
        /// Port za serijsku komunikaciju sa skenerom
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
        private Exception _greska;
        #endregion
        #region Konstruktori
        /// <summary>
        /// Inicijalizuje COM port iz konfiguracionog fajla.
        /// </summary>
        public BarkodSkener()
        {
            // Port name and baud rate are copied from Opcije when the object is created.
            _comPort = new SerialPort(Opcije.BarkodPortName, Opcije.BarkodBoudRate);
            _comPort.Handshake = Handshake.None;
            _comPort.ReadBufferSize = 1024;
            _comPort.WriteBufferSize = 1024;
            _comPort.RtsEnable = true;
            _comPort.DtrEnable = false;
            if (!MonoSerialPort.Mono) _comPort.DiscardNull = true;   //da izbrise blagajnicke brojeve
            // DataReceived is raised only once at least 9 bytes are waiting, so shorter input
            // stays buffered until more arrives.
            if (!MonoSerialPort.Mono) _comPort.ReceivedBytesThreshold = 9;
            _comPort.DataBits = 8;
            _comPort.StopBits = StopBits.One;
            _comPort.Parity = Parity.None;

            _comPort.DataReceived += new SerialDataReceivedEventHandler(_comPort_DataReceived);
            _comPort.ErrorReceived += new SerialErrorReceivedEventHandler(_comPort_ErrorReceived);
            MonoSerialPort.Prati(_comPort);
        }
        #endregion
        #region Javne metode klase
        /// <summary>
        /// If the port is already open, no Open is attempted and true is returned. If Open fails,
        /// the exception is kept in Greska and false is returned.
        /// </summary>
        public bool Ukljuci()
        {
            if (ComPort.IsOpen == false)
            {
                try
                {
                    ComPort.Open();
                    return true;
                }
                catch (Exception e)
                {
                    _greska = e;
                    return false;
                }
            }
            else return true;
        }
        /// <summary>
        /// Same contract as Ukljuci: an already closed port returns true, and a failed Close stores
        /// its exception in Greska.
        /// </summary>
        public bool Iskljuci()
        {
            if (ComPort.IsOpen == true)
            {
                try
                {
                    ComPort.Close();
                    return true;
                }
                catch (Exception e)
                {
                    _greska = e;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Greska nastala u slučaju da scanner ne može da otvori port.
        /// </summary>
        public Exception Greska
        {
            get { return _greska; }
            set { _greska = value; }
        }
        #endregion
        #region Privatne metode klase
        /// <summary>
        /// SerialPort raises this on a secondary thread, so BarkodEvent handlers run off the UI
        /// thread. The 60 ms pause lets the rest of the scan reach the buffer before reading.
        /// </summary>
        void _comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (e.EventType == SerialData.Chars)
            {
                Thread.Sleep(60);
                // Passing 0 means no length limit, so reading stops at a trailing control byte or
                // when the idle polls run out.
                byte[] b = GetBytes(0);
                if (b == null)
                    return;
                _Odgovor = ArrayToString(b);
                if (BarkodEvent != null)
                {
                    BarkodEvent(_Odgovor);
                }
            }
        }
        /// <summary>
        /// Poslednji procitani odgovor sa skenera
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
                // Convert.ToChar maps each byte to the char with the same code, with no text
                // encoding applied; 0x41 becomes 'A'.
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
        /// Očitavanje odgovora sa barkodskenera sa porta
        /// </summary>
        /// <param name="expectedBytes">Očekivan broj bajtova. Proceduru prekida ukoliko primi karakter manji od 13</param>
        /// <returns>Direktni odigovor sa porta</returns>
        private byte[] GetBytes(int expectedBytes)
        {
            int readCounter = 0;
            byte[] results = null;
            // readCounter counts all idle 30 ms polls, not just consecutive ones. After the sixth
            // idle poll the loop ends, so at most about 180 ms is spent waiting on an empty port.
            while (readCounter <= 5 & !(expectedBytes > 0 && results != null &&
                results.Length >= expectedBytes))
            {
                if (_comPort.BytesToRead == 0)
                {
                    Thread.Sleep(30);
                    if (_comPort.BytesToRead == 0)
                    {
                        // When the port is idle and the last byte read is 13 (CR) or lower, the
                        // read is complete. That byte stays in the result, so the barcode string
                        // keeps its terminator.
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
        ~BarkodSkener()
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
            // The flag makes repeated calls do nothing.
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
