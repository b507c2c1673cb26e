/*
 * Drives a fiscal printer over a serial port. Each public operation builds a parameter string and
 * passes it to KomandaFP, which frames it with a rolling sequence byte and a checksum and writes
 * it. GetBytes then collects the reply bytes, resending the last frame on a negative answer, and
 * Kopiraj cuts out the data and hands the status block to DajStatus, which stores decoded flags in
 * _statusFp and raises Status. KomandaFP turns those flags into results that start with GRESKA, or
 * into "-1" for sales and article commands, while errors and progress go out through Poruka and
 * KasaProgress and are kept in EventLog. The port opens lazily in SpremiPort1, and fields such as
 * _posOdgovor, _statusFp, the static _lokCmd and SsPoslednja hold the state of the last command
 * sent without any locking, so calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using Dld.Util;
using log4net;

namespace ZaltaRio.FP
{
    public class Kasa:IDisposable, IKasa
    {
	    /// <summary>
	    /// One log4net logger for the class, used for port-opening failures, read timeouts and
	    /// payment traces.
	    /// </summary>
	    private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); 
	    public delegate void PorukaEventHandler(string sPoruka); 
	    /// <summary>
	    /// Handlers receive the decoded flags and the blank-separated decimal values of the status
	    /// bytes, as built by DajStatus.
	    /// </summary>
	    public delegate void StatusEventHandler(StatusBits statusfpa, string statusFpStr);
	    /// <summary>
	    /// Free-text messages for a user or a trace; KomandaFP raises it for command tracing when
	    /// LogujKomande is set and for printer-side errors that do not go through PorukaGreska.
	    /// </summary>
	    public event PorukaEventHandler Poruka;

	    /// <summary>
	    /// Raises Poruka only when a handler is attached; most of the class tests Poruka for null
	    /// and invokes it directly instead.
	    /// </summary>
	    protected virtual void OnPoruka(string sporuka) 
	    { 
		    if (Poruka != null) 
		    { 
			    this.Poruka(sporuka); 
		    } 
	    } 

	    /// <summary>
	    /// Raised by DajStatus once a status block has been decoded without an exception.
	    /// </summary>
	    public event StatusEventHandler Status;

	    /// <summary>
	    /// Cancel flag carried from one KasaProgress event to the next: OnReportError and
	    /// OnReportProgres seed e.Cancel with it and store whatever the handler left, so a cancel
	    /// request stays visible to later events; PorukaGreska neither seeds nor stores it.
	    /// </summary>
	    private bool _mBCancel;
	    private KasaEventHandler _mKasaEvent;

	    /// <summary>
	    /// Explicit accessors keep the handlers in _mKasaEvent, which every report method tests for
	    /// null before raising.
	    /// </summary>
	    public event KasaEventHandler KasaProgress
	    {
		    add { _mKasaEvent += value; }
		    remove { _mKasaEvent -= value; }
	    }

	    /// <summary>
	    /// Reports an FPError to KasaProgress and adds it to EventLog; both steps happen only when
	    /// a handler is attached.
	    /// </summary>
	    private void OnReportError(FPError error)
	    {
		    if (_mKasaEvent != null)
		    {
			    KasaCancelEventArgs e = new KasaCancelEventArgs(error);
			    e.Cancel = _mBCancel;
			    _mKasaEvent(this, e);
			    _mBCancel = e.Cancel;
			    EventLog.Add(Dld.Util.DldEventType.ErrorEvent, error.KodKomande.ToString(), error.Description);
		    }
	    }

	    /// <summary>
	    /// Progress notices such as port opened or closed; with no handler attached it does nothing
	    /// at all.
	    /// </summary>
	    private void OnReportProgres(KasaAction akcija, string opis)
	    {
		    if (_mKasaEvent == null) return;
		    KasaCancelEventArgs e = new KasaCancelEventArgs(akcija, opis) { Cancel = _mBCancel };
		    _mKasaEvent(this, e);
		    _mBCancel = e.Cancel;
	    }

	    /// <summary>
	    /// Central error report: sends a KasaCancelEventArgs built from the message, the numeric
	    /// code and the current status flags, then logs it under the given command. Without a
	    /// KasaProgress handler it returns before logging, so the error is neither shown nor kept.
	    /// Codes used in this class include 11 for no answer, 111 for a failed send, 300 for a port
	    /// that will not open, 998 and 999 for read failures and 601 to 605 for line errors.
	    /// </summary>
	    private void PorukaGreska(string poruka, int iErr, KodFp550 cmdLok)
	    {
		    if (_mKasaEvent == null) return;
		    KasaCancelEventArgs e = new KasaCancelEventArgs(new FPError(poruka, iErr), _statusFp);
		    _mKasaEvent(this, e);
		    EventLog.Add(Dld.Util.DldEventType.ErrorEvent, cmdLok.ToString(), poruka);
	    }

	    /// <summary>
	    /// Reports with KodFp550.None as the command and then logs once more under the static
	    /// _lokCmd; that second entry is written even when no handler is attached.
	    /// </summary>
	    private void PorukaGreska(string poruka, int iErr)
	    {
		    PorukaGreska(poruka, iErr, KodFp550.None);
		    EventLog.Add(Dld.Util.DldEventType.ErrorEvent, _lokCmd.ToString(), poruka);
	    }

	    private const int CDecimala = 100;
	    /// <summary>
	    /// Built in the constructor and replaced in SpremiPort1 only when null; ZatvoriPort1 closes
	    /// it, and only Dispose(true) disposes it.
	    /// </summary>
	    private SerialPort _comPort;
	    /// <summary>
	    /// Milliseconds slept by Pauza, 350 by default, adjustable through Pauza_ms.
	    /// </summary>
	    private int _pauza;
	    /// <summary>
	    /// Static, so it is shared by every instance: KomandaFP records each command here so that
	    /// errors raised later in GetBytes or in the port error handler can name it.
	    /// </summary>
	    private static KodFp550 _lokCmd = KodFp550.None;
	    /// <summary>
	    /// Cached answer of ArtikliBrojDefinisanih; the article walk reads BrojArt from it and
	    /// ArtikalDefin reads MaxPLU and MaxDuzina.
	    /// </summary>
	    private BrojArtikala _brojArtikala;
	    /// <summary>
	    /// Five Chr(128) characters set in the constructor; KomandaFP returns this text when the
	    /// printer gives no answer at all, and callers compare replies against it.
	    /// </summary>
	    public string StatusLos;
        /// <summary>
        /// When true, KomandaFP sends a hex dump of every frame and the parsed reply through
        /// Poruka; ZakljucenjeDana switches it on for the daily report and restores it afterwards.
        /// </summary>
        public bool LogujKomande = false;
	    /// <summary>
	    /// Frame control bytes. EcrPreAmble has the value KomandaFP writes first as Chr(1);
	    /// GetBytes resends on EcrNakTimeOut, skips EcrSyncTimeOut and stops collecting after
	    /// EcrEtx once the line goes quiet.
	    /// </summary>
	    public byte EcrPreAmble = 0x01;
	    public byte EcrAck = 0x06;
	    public byte EcrEnq = 0x05;
	    public byte EcrEnq1 = 0x0a;
	    public byte EcrEnq2 = 0x0b;
	    public byte EcrEot = 0x04;
	    public byte EcrEtb = 0x18;
	    public byte EcrEtx = 0x03;
	    public byte EcrNack = 0x0f;
	    public byte EcrStx = 0x02;
	    public byte EcrSyncTimeOut = 0x16;
	    public byte EcrNakTimeOut = 0x15;
	    /// <summary>
	    /// Sequence byte put into every frame; KomandaFP advances it before each send and wraps it
	    /// back to 0x20 after 0x7f, so the first frame carries 0x21.
	    /// </summary>
	    private byte Sekv = 0x20;
	    /// <summary>
	    /// Filled by SpremiPort1 from the first seven characters of the first diagnostic field;
	    /// ArtikalDefin reads its first four characters as a version number, so the port must have
	    /// been opened through SpremiPort1 before articles are defined.
	    /// </summary>
	    private string _fpVerzijaBiosa;
	    private string _fpSerijskiBroj;
	    private string _fpFmBroj;
	    /// <summary>
	    /// Last decoded status. DajStatus updates it in place while ZatvoriPort1 and Uzmi_status
	    /// replace it with a fresh object. KomandaFP classifies every reply by these flags,
	    /// including flags left from an earlier reply when the current one carried no status block.
	    /// </summary>
	    private StatusBits _statusFp;
	    private string _statusFpStr;
	    /// <summary>
	    /// Data part of the last reply as cut out by Kopiraj; cleared while a command waits for its
	    /// answer and when the port closes.
	    /// </summary>
	    private string _posOdgovor;
	    /// <summary>
	    /// Set by PostaviOperatera on a reply that is not a GRESKA string; cleared when that fails
	    /// or when the port closes.
	    /// </summary>
	    private bool _operaterPrijavljen;
	    /// <summary>
	    /// Errors collected during the object's life; Dispose writes them to GreskeFP.log when
	    /// there are any.
	    /// </summary>
	    protected Dld.Util.DldEventLog EventLog = new Dld.Util.DldEventLog();
	    /// <summary>
	    /// Taken from Opcije in the constructor and also switched on by ZadnjiDnevniIzvestaj when a
	    /// reply starts with P; it selects the reply layouts for daily money, article lists and
	    /// lookups, and the nine-digit PLU padding.
	    /// </summary>
	    private bool _fp1000;
	    /// <summary>
	    /// Static copy of the last frame written by KomandaFP; GetBytes writes it again when the
	    /// printer answers EcrNakTimeOut.
	    /// </summary>
	    public static string SsPoslednja;
	    private bool disposed;

	    /// <summary>
	    /// Configures the port without opening it: name and speed from Opcije, XOnXOff flow
	    /// control, 8 data bits, one stop bit, no parity, RTS and DTR raised. SpremiPort1 opens it
	    /// later, on the first command or explicit call.
	    /// </summary>
	    public Kasa()
	    {
		    StatusLos = Chr(128) + Chr(128) + Chr(128) + Chr(128) + Chr(128);
		    _pauza = 350;
		    _comPort = new SerialPort(Opcije.PortName, Opcije.BoudRate);
		    _comPort.Handshake = Handshake.XOnXOff;
		    _comPort.ReadBufferSize = 2048;
		    _comPort.WriteBufferSize = 1024;
		    _comPort.RtsEnable = true;
		    _comPort.DtrEnable = true;
		    _comPort.DataBits = 8;
		    _comPort.StopBits = StopBits.One;
		    _comPort.Parity = Parity.None;
		    _comPort.DataReceived += _comPort_DataReceived;
		    _comPort.ErrorReceived += _comPort_ErrorReceived;
		    _fpVerzijaBiosa = "";
		    _fpSerijskiBroj = "";
		    _fpFmBroj = "";
		    _posOdgovor = "";
		    // "000" is also the value DajStatus falls back to when a status block cannot be
		    // decoded.
		    _statusFpStr = "000";
		    _fp1000 = Opcije.TipFp == Opcije.TipFpEnum.Fp1000;
	    }

	    /// <summary>
	    /// Finalizer route into Dispose, which flushes the error log and closes the port if it is
	    /// still open.
	    /// </summary>
	    ~Kasa()
	    {
		    Dispose();
	    }

	    /// <summary>
	    /// Runs the cleanup with disposing false and then suppresses finalization, so the finalizer
	    /// does not run it again.
	    /// </summary>
	    public void Dispose()
	    {
		    Dispose(false);
		    GC.SuppressFinalize(this);
	    }

	    /// <summary>
	    /// Guarded by disposed so repeat calls do nothing. Collected errors are written to
	    /// GreskeFP.log with write failures ignored, the port is closed through ZatvoriPort1, which
	    /// clears the customer display first, and the SerialPort object itself is disposed only
	    /// when disposing is true.
	    /// </summary>
	    public void Dispose(bool disposing)
	    {
		    if (!disposed)
		    {
			    if ((EventLog != null) && (EventLog.Events.Count > 0))
			    {
				    try
				    {
					    EventLog.WriteToFile("GreskeFP.log");
				    }
				    catch (Exception) { }
			    }
			    ZatvoriPort1();
			    if (disposing)
			    {
				    _comPort.Dispose();
			    }
			    disposed = true;
		    }
	    }

	    /// <summary>
	    /// Reads the text as consecutive three-digit decimal codes and turns each into one
	    /// character, so "065066" gives Chr(65) + Chr(66); a group that is not a number makes
	    /// int.Parse throw.
	    /// </summary>
	    private string Konverzija( string ss )
	    {
		    string Konverzija="";
		    for( int i=1;i<=ss.Length;i += 3 )
		    {
			    Konverzija += Chr( int.Parse( Dld.Util.DldStr.Mid( ss,i,3 ) ) );
		    }
		    return Konverzija;
	    }

	    /// <summary>
	    /// Cuts the data out of a reply and hands any status block to DajStatus. For a reply
	    /// starting with Chr(1) the data begins at 1-based position 5, right after the four header
	    /// bytes, and ends before the first Chr(4); the six characters after that Chr(4) are the
	    /// status, read only when a Chr(5) follows. Example: Chr(1), length, sequence, command,
	    /// "P", Chr(4), six status bytes, Chr(5) gives l = 5 and kraj = 6, so the data is "P" and
	    /// the status is Mid(tekst, 7, 6).
	    /// </summary>
	    private string Kopiraj( int iKomanda, string tekst )
	    {
		    int i;
		    int l=0;
		    string sekv;
		    string sstatus;

		    int kraj=0;

		    string Kopiraj="";
		    sstatus="";
		    // Replies shorter than six characters yield an empty string and leave the status
		    // untouched.
		    if( tekst.Length < 6 )
		    {
			    return Kopiraj;
		    }
		    int brPar=HexToDec( Dld.Util.DldStr.Asc( Dld.Util.DldStr.Mid( tekst, 2, 1 ) ).ToString() )-36;
		    if( brPar < 0 )
		    {
			    brPar=0;
		    }
		    int lComLen=HexToDec( Dld.Util.DldStr.Asc( Dld.Util.DldStr.Mid( tekst, 3, 1 ) ).ToString() );
		    string sKomanda= Dld.Util.DldStr.Mid( tekst, 5, brPar );

		    // A reply without the leading Chr(1) is located by searching for the command byte from
		    // index 1 instead.
		    if( Dld.Util.DldStr.Left( tekst, 1 ) == Chr( 1 ) )
		    {
			    l=4;
		    }
		    else
		    {
			    l=tekst.IndexOf( Chr((byte) iKomanda ),1 );
		    }
		    l++;
		    kraj=Dld.Util.DldStr.InStr( l,tekst,Chr( 4 ) );
		    sekv=string.Compare( tekst, l, Chr( 4 ), 0, 1 ).ToString();
		    int p=Dld.Util.DldStr.InStr( l, tekst, Chr( 5 ) );

		    // Nothing between the data start and Chr(4): empty data, but the status is still read.
		    if( l==kraj )
		    {
			    Kopiraj="";
			    if( p > 0 )
			    {
				    sstatus=Dld.Util.DldStr.Mid( tekst, kraj+1, 6 );
			    }
		    }
		    else
		    {
			    // kraj is moved back onto the last data character, which is why the status offset
			    // becomes kraj + 2 here and points at the same place as kraj + 1 in the other
			    // branch.
			    kraj--;
			    for( i=l;i<=kraj;i++ )
			    {
				    Kopiraj += Dld.Util.DldStr.Mid( tekst, i, 1 );
			    }
			    if( p > 0 )
			    {
				    sstatus=Dld.Util.DldStr.Mid( tekst, kraj+2, 6 );
			    }
		    }
		    // Status flags change only when a status block was found; otherwise _statusFp keeps
		    // its earlier values.
		    if( sstatus.Length > 0 )
		    {
			    DajStatus( sstatus );
		    }

		    return Kopiraj;
	    }
	    
	    /// <summary>
	    /// Decodes six status bytes into _statusFp. Each character is encoded as UTF-16, so a code
	    /// below 256 yields its value plus a zero byte, and zero bytes are skipped. For each
	    /// remaining byte the six rightmost digits of its DecToBin text are kept, and digits 1 to 6
	    /// map to one flag each: in byte 0 the first digit is OpstaGreska and the sixth
	    /// SintaksnaGreska. Example: a byte whose binary text ends in 100001 sets OpstaGreska and
	    /// SintaksnaGreska and clears the four flags between them.
	    /// </summary>
	    private void DajStatus( string strStat )
	    {
		    string[] sBits=new string[6];

		    _statusFpStr = "";
            // GRESKA results from KomandaFP carry the status bytes at their end, so OpstaGreska is
            // set and only the last six characters are decoded.
            if (strStat.StartsWith("GRESKA"))
            {
                if (_statusFp == null)
                {
                    _statusFp = new StatusBits();
                }
                _statusFp.OpstaGreska = true;
                strStat = (Dld.Util.DldStr.Right(strStat, 6));
            }
            System.Text.UnicodeEncoding enc = new System.Text.UnicodeEncoding();
            string s = strStat;
            Byte[] bytes = null;
            bytes = enc.GetBytes(s);
            s = (enc.GetString(bytes));
            try
            {
                int iRedni = 0;
                foreach (byte code in bytes)
                {
                    if (code != 0)
                    {
                        byte b1 = (byte)code;
                        sBits[iRedni] = (Dld.Util.DldStr.Right(Dld.Util.DldStr.DecToBin((int)b1), 6));
                        // Builds the status text from the decimal byte values, e.g. bytes 160 and
                        // 128 give "160 128" after the trim.
                        _statusFpStr += b1.ToString() + " ";
                        iRedni++;
                    }
                }
                _statusFpStr = _statusFpStr.Trim();
                if (_statusFp == null)
                {
                    _statusFp = new StatusBits();
                }
                _statusFp.OpstaGreska = (Dld.Util.DldStr.Mid(sBits[0], 1, 1) == "1");
                _statusFp.NeispravanMehanizam = (Dld.Util.DldStr.Mid(sBits[0], 2, 1) == "1") ? true : false;
                _statusFp.NijePovezanSaDisplejem = (Dld.Util.DldStr.Mid(sBits[0], 3, 1) == "1") ? true : false;
                _statusFp.DatumIVremeNisuZadati = (Dld.Util.DldStr.Mid(sBits[0], 4, 1) == "1") ? true : false;
                _statusFp.KodPrimljeneKomandeNijeIspravan = (Dld.Util.DldStr.Mid(sBits[0], 5, 1) == "1") ? true : false;
                _statusFp.SintaksnaGreska = (Dld.Util.DldStr.Mid(sBits[0], 6, 1) == "1") ? true : false;

                _statusFp.PoklopacOtvoren = (Dld.Util.DldStr.Mid(sBits[1], 1, 1) == "1") ? true : false;
                _statusFp.RAMUnisten = (Dld.Util.DldStr.Mid(sBits[1], 2, 1) == "1") ? true : false;
                // Cleared on every decoded status; only the synthetic statuses built in
                // Uzmi_status set bit13, which marks a status that did not come from the printer.
                _statusFp.bit13 = false;
                _statusFp.HitnoBrisanje = (Dld.Util.DldStr.Mid(sBits[1], 4, 1) == "1") ? true : false;

                _statusFp.KomandaNijeDozvoljenauFiskModu = (Dld.Util.DldStr.Mid(sBits[1], 5, 1) == "1") ? true : false;
                _statusFp.VeciBrojZnakovaOdDozvoljenog = (Dld.Util.DldStr.Mid(sBits[1], 6, 1) == "1") ? true : false;

                _statusFp.OtvorenNefiskalniIsecak = (Dld.Util.DldStr.Mid(sBits[2], 1, 1) == "1") ? true : false;
                _statusFp.ParipPriKrajuKontrolnaTraka = (Dld.Util.DldStr.Mid(sBits[2], 2, 1) == "1") ? true : false;
                _statusFp.OtvorenFiskalniIsecak = (Dld.Util.DldStr.Mid(sBits[2], 3, 1) == "1") ? true : false;
                _statusFp.NemePapiraKontrolnaTraka = (Dld.Util.DldStr.Mid(sBits[2], 4, 1) == "1") ? true : false;
                _statusFp.MaloPapiraObeTrake = (Dld.Util.DldStr.Mid(sBits[2], 5, 1) == "1") ? true : false;
                _statusFp.NemaPapiraObeTreke = (Dld.Util.DldStr.Mid(sBits[2], 6, 1) == "1") ? true : false;

                _statusFp.bit35 = (Dld.Util.DldStr.Mid(sBits[3], 1, 1) == "1") ? true : false;
                _statusFp.bit34 = (Dld.Util.DldStr.Mid(sBits[3], 2, 1) == "1") ? true : false;

                _statusFp.BrzinaPrenosaNaPortJeZadata = (Dld.Util.DldStr.Mid(sBits[3], 3, 1) == "1") ? true : false;
                _statusFp.ZadajeTransparentniDisplej = (Dld.Util.DldStr.Mid(sBits[3], 4, 1) == "1") ? true : false;
                _statusFp.bit31 = (Dld.Util.DldStr.Mid(sBits[3], 5, 1) == "1") ? true : false;
                _statusFp.DozvoljenoAutomatskoSecenje = (Dld.Util.DldStr.Mid(sBits[3], 6, 1) == "1") ? true : false;

                _statusFp.GresakaFiskMemorije = (Dld.Util.DldStr.Mid(sBits[4], 1, 1) == "1") ? true : false;
                _statusFp.FiskalnaMemorijeJePuna = (Dld.Util.DldStr.Mid(sBits[4], 2, 1) == "1") ? true : false;
                _statusFp.ImaManjeOd50MestaZaUpisUFM = (Dld.Util.DldStr.Mid(sBits[4], 3, 1) == "1") ? true : false;
                _statusFp.NePostojiModulFM = (Dld.Util.DldStr.Mid(sBits[4], 4, 1) == "1") ? true : false;
                _statusFp.bit41 = (Dld.Util.DldStr.Mid(sBits[4], 5, 1) == "1") ? true : false;
                _statusFp.GreskaKodUpisaUFM = (Dld.Util.DldStr.Mid(sBits[4], 6, 1) == "1") ? true : false;

                _statusFp.ProgramiraniJeSerBrojFM = (Dld.Util.DldStr.Mid(sBits[5], 1, 1) == "1") ? true : false;
                _statusFp.ZadateSuPoreskeStope = (Dld.Util.DldStr.Mid(sBits[5], 2, 1) == "1") ? true : false;

                _statusFp.StampacJeUFiskalnomRadu = (Dld.Util.DldStr.Mid(sBits[5], 3, 1) == "1") ? true : false;
                _statusFp.bit52 = (Dld.Util.DldStr.Mid(sBits[5], 4, 1) == "1") ? true : false;
                _statusFp.FiskalnaMemorijaFormatirana = (Dld.Util.DldStr.Mid(sBits[5], 5, 1) == "1") ? true : false;
                _statusFp.FiskalnaMemorijaReadOnly = (Dld.Util.DldStr.Mid(sBits[5], 6, 1) == "1") ? true : false;
                // Raised only after all six bytes decoded, so handlers never see a half-updated
                // status from this method.
                if (Status != null) Status(_statusFp, _statusFpStr);
            }
            catch (Exception)
            {
                // Any exception, such as a seventh non-zero byte overflowing sBits, lands here;
                // flags already set stay as they are and the status text is reset to "000".
                _statusFpStr = "000";
            }
        }

        /// <summary>
        /// Blocks the calling thread for _pauza milliseconds.
        /// </summary>
        public void Pauza()
	    {
		    System.Threading.Thread.Sleep( _pauza );
	    }

	    /// <summary>
	    /// Forces a fresh connection: closes an open port so that SpremiPort1 reopens it and
	    /// re-reads the diagnostic data, then refreshes the status flags. Any exception yields
	    /// false.
	    /// </summary>
	    public bool SpremiPort()
	    {
		    bool SpremanPort=false;

		    try 
		    {
		    if( ( _comPort != null ) && _comPort.IsOpen )
		    {
			    _comPort.Close();
		    }
		    if( SpremiPort1() )
		    {
			    Uzmi_status();
			    SpremanPort=true;
		    }
		    else
		    {
			    SpremanPort=false;
		    }
		    }
		    catch (Exception)
		    {
			    SpremanPort=false;
		    }
		    return SpremanPort;
	    }

	    /// <summary>
	    /// Opens the port when needed and proves the printer answers. An already open port returns
	    /// true with no exchange, so the properties that call this see cached status. On a fresh
	    /// open it waits 120 ms, asks for diagnostic information, and closes the port again when
	    /// the answer is empty or StatusLos.
	    /// </summary>
	    public bool SpremiPort1()
	    {

		    bool SpremiPort=false;

		    try
		    {
			    if( _comPort == null )
			    {
				    // A null port is replaced by a new SerialPort of which only PortName is set
				    // below, so speed and framing are the SerialPort defaults and no event
				    // handlers are attached.
				    _comPort=new SerialPort();
				    
			    }
			    // The status object must exist before KomandaFP runs, because KomandaFP reads
			    // _statusFp flags after every reply.
			    if( _statusFp == null )
			    {
				    _statusFp=new StatusBits();
			    }
			    if( !_comPort.IsOpen )
			    {
				    _comPort.PortName=Opcije.PortName;
				    _comPort.Open();
				    System.Threading.Thread.Sleep( 120 );
				    _fpVerzijaBiosa="";

				    // This call runs on the port just opened, so KomandaFP does not come back into
				    // SpremiPort1.
				    string strOdgovor=KomandaFP( KodFp550.Diaginform ,"1");
				    if( string.IsNullOrEmpty( strOdgovor ) || (strOdgovor == StatusLos) )
				    {
					    SpremiPort=false;
					    _comPort.Close();
					    OnReportProgres(KasaAction.PortZatvoren, "FP Ne vraća status");
				    }
				    else
				    {
					    string[] analisaOdgovora=null;
					    analisaOdgovora=strOdgovor.Split(new char[]{','});
					    // Diagnostic reply fields: field 0 holds the version (first seven
					    // characters, trailing blanks trimmed), field 4 the serial number and,
					    // only when there are exactly six fields, field 5 the fiscal memory
					    // number.
					    if( analisaOdgovora.GetUpperBound( 0 ) > 0 )
					    {
						    _fpVerzijaBiosa= Dld.Util.DldStr.RTrim( Dld.Util.DldStr.Left( analisaOdgovora[ 0 ], 7 ) );
						    _fpSerijskiBroj=analisaOdgovora[ 4 ];
						    if( analisaOdgovora.Length==6 )
						    {
							    _fpFmBroj=analisaOdgovora[ 5 ];
						    }
					    }
					    OnReportProgres(KasaAction.PortOtvoren, "Port otvoren");

					    SpremiPort=true;
				    }
			    }
			    else
			    {
				    SpremiPort=true;
			    }
		    }  
		    catch( UnauthorizedAccessException ex)
		    { 
			    // Refused access is logged, reported as a busy port, and returned as false.
			    log.Error(ex.Message, ex);
			    OnReportProgres(KasaAction.Error, "Komunikacioni Port zauzet");
			    SpremiPort=false;
		    }
		    catch (Exception ex)
		    {
			    // Other failures are logged with the exception and reported as a port that did not
			    // open.
			    log.Error("SpremiPort1: Greška kod otvaranja porta",ex);
			    bool bPristupOdbijen=(ex.Message=="Acces to the com port denied");
			    OnReportProgres(KasaAction.Error, "Komunikacioni Port prema FP nije otvoren");
			    SpremiPort=false;
		    }
		    return SpremiPort;
	    }

	    /// <summary>
	    /// Public entry to ZatvoriPort1.
	    /// </summary>
	    public void ZatvoriPort()
	    {
		    ZatvoriPort1();
	    }

	    /// <summary>
	    /// Closes an open port after clearing the customer display, which has to come first because
	    /// BrisiDisplej needs the open port. Cached status, status text, reply data and the
	    /// operator flag are reset so nothing from the old session is reused. A port that is
	    /// already closed is left alone and no event is raised.
	    /// </summary>
	    public void ZatvoriPort1()
	    {
		    if( _comPort.IsOpen )
		    {
			    BrisiDisplej();
			    _comPort.Close();
			    _statusFp=new StatusBits();
			    _statusFpStr="";
			    _posOdgovor="";
			    _operaterPrijavljen=false;
			    OnReportProgres( KasaAction.PortZatvoren,"Port zatvoren" );
		    }
	    }

	    /// <summary>
	    /// Milliseconds used by Pauza; the setter takes any value.
	    /// </summary>
	    public int Pauza_ms
	    {
		    get
		    {
			    return _pauza;
		    }
		    set
		    {
			    _pauza=value;
		    }
	    }

	    /// <summary>
	    /// Builds one sale line: an optional "-" for a negative quantity, the PLU, "#price",
	    /// "*quantity" and ",-discount" or ",surcharge". Example: PLU "12", price "5.00", quantity
	    /// "2.000", discount "10" gives "12#5.00*2.000,-10". It goes out as Prodaja, or
	    /// ProdajaBezDispl when bBezPrikaza is set.
	    /// </summary>
	    private string Prodaj1( string sPLU, string sCena, string sKolicina, string znak,
		    string diskontP, string dodatakP, bool bBezPrikaza )
	    {
		    string oKomanda = null;

		    if( !string.IsNullOrEmpty( sCena ) )
		    {
			    sCena="#" + sCena;
		    }
		    // The exact text "#0.00" is dropped, so a zero price sends no price field.
		    if( sCena=="#0.00" ) sCena="";
		    if( !Dld.Util.DldStr.IsNumeric( sKolicina ))
		    {
			    sKolicina="1";
		    }
		    // A quantity of 1 is left out, or written as "*1.000" when Opcije.KolicinaUDrugiRed is
		    // set; a non-numeric quantity has just been turned into 1.
		    if( Dld.Util.DldStr.Val( sKolicina )==1 )
		    {
                if (Opcije.KolicinaUDrugiRed)
                {
	                sKolicina="*1.000";
                }
                else
                {
	                sKolicina="";
                }
		    }
		    else
		    {
			    sKolicina="*" + sKolicina;
		    }

		    // A non-empty discount takes precedence and the surcharge is read only when the
		    // discount text is empty; a zero value in either sends no adjustment field.
		    if( !string.IsNullOrEmpty( diskontP ) )
		    {
			    if( Dld.Util.DldStr.Val( diskontP ) != 0 )
			    {
				    diskontP=",-" + diskontP;
			    }
			    else
			    {
				    diskontP="";
			    }
		    }
			else if( !string.IsNullOrEmpty( dodatakP ) )
			{
				if( Dld.Util.DldStr.Val( dodatakP ) != 0 )
				{
					dodatakP="," + dodatakP;

					diskontP=dodatakP;
				}
				else
				{
					diskontP="";
				}
			}
		    oKomanda=(znak == "-" ? "-" : "") + sPLU + sCena + sKolicina + diskontP;
		    return KomandaFP(bBezPrikaza?KodFp550.ProdajaBezDispl : KodFp550.Prodaja, oKomanda);
	    }
	    /// <summary>
	    /// Both short overloads wait for the reply; the first sends no parameter.
	    /// </summary>
	    public string KomandaFP( KodFp550 cmd )
	    {
		    return KomandaFP( cmd, "", true );
	    }
	    public string KomandaFP( KodFp550 cmd, string PAR )
	    {
		    return KomandaFP( cmd, PAR, true );
	    }

	    /// <summary>
	    /// Sends one framed command and returns the interpreted reply: record the command in
	    /// _lokCmd, advance the sequence byte, build the frame with its checksum, open the port if
	    /// needed, write, wait a command-specific delay, read with GetBytes, cut data and status
	    /// with Kopiraj, then map the status flags to a result. Results: "" on a failed send or
	    /// read, StatusLos for a silent printer, "GRESKAS $", "GRESKANK $" or "GRESKAO $" plus data
	    /// on printer errors, "-1" for rejected sales and articles, otherwise the reply data.
	    /// </summary>
	    public string KomandaFP( KodFp550 cmd, string PAR, bool bVratiOdgovor )
	    {
		    string KomandaFP="";
		    string par=null;
		    string odg=null;
		    int i;
		    int LenTx;

		    _lokCmd=cmd;
		    char c=char.Parse( (string) Chr( 03 ) );
		    char cc=Convert.ToChar( 3 );
		    byte cmdB=(byte) cmd;
		    par=PAR;
		    // The sequence advances once per command: 0x20 becomes 0x21, and a value past 0x7f
		    // wraps to 0x20.
		    if( Sekv < 0x20 )
		    {
			    Sekv=0x20;
		    }
		    else
		    {
			    Sekv++;
		    }
		    if( Sekv > 0x7f )
		    {
			    Sekv=0x20;
		    }

		    // The length byte is 0x24 plus the parameter length, so an empty parameter gives 0x24
		    // and "1" gives 0x25; parameters of up to 219 characters keep it within one byte.
		    LenTx=0x24 + par.Length;

		    byte[] byteResult=new byte[] { EcrPreAmble, (byte) LenTx, Sekv, cmdB };
		    char[] charResult=new char[0];
		    string strTemp=string.Empty;
		    int iCount=0;
		    foreach( byte sBite in byteResult )
		    {
			    strTemp += Convert.ToChar( sBite );
			    iCount++;
			    Array.Resize( ref charResult, iCount );
                charResult[iCount-1] += Convert.ToChar(sBite);
            }
            var st3 = new StringBuilder();
            st3.Append(ArrayToString(byteResult));
            string strTemp3 = strTemp + par + (Convert.ToChar(EcrEnq));
            // Frame as written: Chr(1), length, sequence, command byte, parameter, Chr(5), four
            // checksum characters, Chr(3). The byte and char arrays built above do not go into
            // what is written.
            strTemp = (Chr(1) + Chr(LenTx) + Chr(Sekv) + Chr((byte)cmd) + par + Chr((byte)5));

            // The checksum covers everything after the leading Chr(1), the Chr(5) included.
            strTemp = strTemp + FP_DajChecksum(strTemp) + Chr((byte)3);

		    odg=strTemp;
		    // Trace output: the frame as blank-separated hex codes, preceded by the time and by
		    // the command, sequence, length and parameter.
		    if( LogujKomande )
		    {
                    odg="";
                    for(i=1;i<=strTemp.Length;i++ )
                    {
	                    odg=odg + " " + ToHex( Dld.Util.DldStr.Asc( Dld.Util.DldStr.Mid( strTemp, i, 1 ) ) );
                    }
                    odg= Dld.Util.DldStr.LTrim( odg );
                    string odg1="";
                    for( i=0;i<=odg.Length;i += 3 )
                    {
	                    odg1 += Chr( HexToDec( Dld.Util.DldStr.Mid( odg, i + 1, 2 ) ) );
                    }
                    if (Poruka != null) Poruka(DateTime.Now.ToString());
                    if (Poruka != null) Poruka("CMD:" + cmd.ToString() + "\tSekv:" + Sekv.ToString() + "\tLen:" + LenTx.ToString() + "\tPar:" + par);
                    if (Poruka != null) Poruka("Sent:" + odg);
            }

            KomandaFP = strTemp;
            var dtSent = DateTime.Now;
		    var dtRecd = DateTime.Now;
		    // A closed port is opened here; if that fails the error is reported with code 300 and
		    // nothing is sent.
		    if( !_comPort.IsOpen )
			    if(!SpremiPort1())
                {
                    PorukaGreska("Port za FP nije otvoren i nije moguća komunikacija", 300, cmd);
                    KomandaFP = "";
                    return KomandaFP;
                }
		    try
		    {
			    // The frame is saved before the write so GetBytes can resend exactly this frame
			    // when the printer answers EcrNakTimeOut.
			    SsPoslednja=strTemp;
			    _comPort.Write( strTemp );
		    }
		    catch (Exception ex)
		    {
			    System.Threading.Thread.Sleep( 30 );
                PorukaGreska("Greška u komunikaciju (neuspešno slanje komande na FP): " + ex.Message, 111, cmd);
                return "";
		    }
		    // Without bVratiOdgovor the reply is drained but not parsed, so _statusFp and
		    // _posOdgovor keep their earlier values and the caller gets an empty string.
		    if( !bVratiOdgovor )
		    {
			    GetBytes( 0 ); // the printer answers every command: the answer is read here, not by the next command
			    return "";
		    }
		    _posOdgovor="";
		    // Extra waits before reading for commands whose answers take longer: 600 ms for the
		    // daily report, cash in or out and a journal "I" request, 120 ms for the day's money.
		    if( cmd==KodFp550.DnevniIzvestaj || cmd== KodFp550.UplataIsplata )
		    {
			    System.Threading.Thread.Sleep( 600 );
		    }
		    else if( cmd==KodFp550.PareUDanu )
		    {
			    System.Threading.Thread.Sleep( 120 );
		    }
		    else if( (cmd==KodFp550.Jurnal) && (PAR == "I") )
		    {
			    System.Threading.Thread.Sleep( 600 );
		    }

		    Byte[] bytes= null;
            try {
                bytes = GetBytes(0);
            }
            catch (Exception ex)
            {
                PorukaGreska("FP ne vraća odgovor: " + ex.Message, 11, cmd);
                return "";
            }
		    // GetBytes returns null when nothing arrived, on a port error or after repeated
		    // negative answers; each is reported as no answer with code 11.
		    if( bytes==null )
		    {
			    PorukaGreska("FP ne vraća odgovor: ", 11, cmd);
			    return "";
		    }
		    _posOdgovor=ArrayToString( bytes );
		    string KomandaOdgovor=_posOdgovor;
		    var vrijeme1 = (DateTime.Now - dtRecd).TotalMilliseconds;
		    // Second chance for a silent printer, skipped for sales: an empty write, a 500 ms wait
		    // and a raw ReadExisting; still nothing sets the status from StatusLos and returns
		    // StatusLos.
		    if( string.IsNullOrEmpty(KomandaOdgovor) && !(cmd==KodFp550.Prodaja) )
		    {
			    if (Poruka != null) Poruka("FP se ne javlja:" + KomandaOdgovor);
			    _comPort.Write("");
			    System.Threading.Thread.Sleep( 500 );
			    _posOdgovor=_comPort.ReadExisting();
			    KomandaOdgovor=_posOdgovor;
			    if( string.IsNullOrEmpty(KomandaOdgovor) )
			    {
				    _statusFpStr="111111";
				    KomandaFP=StatusLos;
				    DajStatus( StatusLos );
				    return KomandaFP;
			    }
		    }

		    // Repeats while Chr(0x16), the EcrSyncTimeOut value, appears after index 0, rebuilding
		    // the text around each match; the loop ends when IndexOf returns 0 or -1.
		    int l=0;
		    do
		    {
			    try
			    {
				    l=KomandaOdgovor.IndexOf( Chr( 0x16 ), 0 );
			    }
			    catch( Exception)
			    {
				    l=0;
			    }
			    if( l > 0 )
			    {
				    KomandaOdgovor=Dld.Util.DldStr.Left( KomandaOdgovor, l - 1 ) + Dld.Util.DldStr.Mid( KomandaOdgovor, l + 1 );
			    }
		    } while( l > 0 );
		    _posOdgovor=KomandaOdgovor;
		    // Non-empty text goes through Kopiraj, which also refreshes the status when the reply
		    // holds a status block.
		    if( _posOdgovor.Length > 0 )
		    {
			    _posOdgovor=Kopiraj( (byte) cmd, _posOdgovor );
		    }
		    else if( cmd==KodFp550.Prodaja )
		    {
			    // An empty sale reply comes back as an empty string, which ProdajUzPrikaz counts
			    // as success.
			    KomandaFP="";
			    return KomandaFP;
		    }
		    else
		    {
			    // Any other command with no reply text is treated like silence and returns
			    // StatusLos.
			    _statusFpStr="111111";
			    KomandaFP=StatusLos;
			    DajStatus( StatusLos );
			    return KomandaFP;
		    }

            if (LogujKomande)
            {
                if (Poruka != null) Poruka("PosOdgovorFP:" + KomandaOdgovor);
                if (Poruka != null) Poruka("PosOdgovor:" + _posOdgovor);
                if (Poruka != null) Poruka("Status:" + _statusFpStr);
                if (Poruka != null) Poruka("");
            }

            // Order of checks: syntax error, then date and time not set, then a command refused in
            // fiscal mode, then a general or fiscal memory error. Sales and article definitions
            // get "-1" so their callers can tell a rejected item apart; other commands get GRESKA,
            // a letter, " $" and the data.
            if (_statusFp.SintaksnaGreska)
            {
                    if (Poruka != null) Poruka("Sintaksna greška u komandi " + cmd.ToString() + " par: " + PAR + " Štampač vraća: " +  _posOdgovor +
                        " Status: " +_statusFpStr);
                        
                    KomandaFP = "GRESKAS $" + _posOdgovor;

            }
            else if (_statusFp.DatumIVremeNisuZadati)
            {
                if (Poruka != null) Poruka("Datum i vreme nisu zadati");
                KomandaFP = "GRESKANK $" + _posOdgovor;
            }else if (_statusFp.KomandaNijeDozvoljenauFiskModu)
            {
                // An article command refused in fiscal mode is reported with code 107 and returns
                // the raw data, not a GRESKA string.
                if (cmd == KodFp550.Artikli)
                {
                    PorukaGreska("Odbačen artikal " + PAR + " Štampač vraća: " + _posOdgovor + " Status: " + _statusFpStr, 107, cmd);
                    KomandaFP = _posOdgovor;
                }
                else if (cmd == KodFp550.Prodaja)
                {
                    if (Poruka != null) Poruka("Neispravan artikal ili losa sintaksa komande");
                    KomandaFP = "-1";
                }
                else
                {
                    if (_statusFp.DatumIVremeNisuZadati)
                    {
                        if (Poruka != null) Poruka("Datum i vreme nisu zadati");
                        KomandaFP = "GRESKANK $" + _posOdgovor;
                    }
                    else
                    {
                        KomandaFP = "GRESKANK $" + _posOdgovor;
                    }
                }
            }
            else if (_statusFp.OpstaGreska || _statusFp.GresakaFiskMemorije)
            {
                if (cmd == KodFp550.Prodaja)
                {
                    if (Poruka != null) Poruka("Neispravan artikal ili losa sintaksa komande");
                    KomandaFP = "-1";
                }
                else if (_statusFp.NemaPapiraObeTreke || _statusFp.NemePapiraKontrolnaTraka)
                {
                    // An empty roll is reported with code 501 and is checked before the article
                    // case, so for non-sale commands it decides the result.
                    PorukaGreska("NEMA PAPIRA proverite obe trake CMD: " + cmd.ToString(), 501, cmd);
                    KomandaFP = "GRESKAO $" + _posOdgovor;
                }
                else if (cmd == KodFp550.Artikli)
                {
                    if (Poruka != null) Poruka("Neispravan artikal ili losa sintaksa komande");
                    KomandaFP = "-1";
                }
                else
                {
                    // The message follows the most specific flag; every case reports code 101, and
                    // the result is "GRESKAO $" plus the data.
                    if (_statusFp.KomandaNijeDozvoljenauFiskModu)
                    {
                        PorukaGreska("Komanda nije dozvoljena u fiskalnom modu " + cmd.ToString() + " par: " + PAR + " Štampač vraća: " + _posOdgovor +
                            " Status: " + _statusFpStr, 101, cmd);
                    }
                    else if (_statusFp.KodPrimljeneKomandeNijeIspravan)
                    {
                        PorukaGreska("Kod primljene komande (ili parametar) nije ispravan " + cmd.ToString() + " par: " + PAR + " Štampač vraća: " + _posOdgovor +
                            " Status: " + _statusFpStr, 101, cmd);
                    }
                    else
                    {
                        PorukaGreska("Opsta greska u komandi " + cmd.ToString() + " par: " + PAR + " Štampač vraća: " + _posOdgovor +
                            " Status: " + _statusFpStr, 101, cmd);
                    }
                    KomandaFP = "GRESKAO $" + _posOdgovor;
                }
            }

            else
            {
                KomandaFP = _posOdgovor;
            }
		    return KomandaFP;
	    }

        /// <summary>
        /// Thin wrappers over the DldStr hex helpers used for tracing, reply parsing and the
        /// checksum.
        /// </summary>
        private int HexToDec(string p)
            {
                return Dld.Util.DldStr.HexToDec(p);
            }

        private string ToHex(int p)
            {
                return Dld.Util.DldStr.ToHex(p);
            }

        /// <summary>
        /// Collects one reply byte by byte, each read waiting at most 500 ms. When the line is idle
        /// it sleeps 60 ms; if the last byte collected is 13 or below (EcrEtx is 3) the reply
        /// counts as complete, otherwise it sleeps another 60 ms and counts an idle round, giving
        /// up after six rounds, about 720 ms of silence. A positive expectedBytes also ends the
        /// loop once that many bytes are in; both callers here pass 0.
        /// </summary>
        private byte[] GetBytes( int expectedBytes )
	    {
		    int tmSelect=0;
		    int brojac=0;
		    // brojPut is the idle-round limit; brojac counts read timeouts and resends together,
		    // so their sum passing 3 ends the read.
		    int brojPut=5;

		    _comPort.ReadTimeout=500;
		    byte[] bytes=null;

		    for (;;)
		    {
			    if( ( tmSelect > brojPut ) || ( ( expectedBytes > 0 ) && ( bytes != null ) && ! ( bytes.Length < expectedBytes ) ) )
			    {
				    break;
			    }
			    if( _comPort.BytesToRead==0 )
			    {
				    System.Threading.Thread.Sleep( 60 );
				    if( _comPort.BytesToRead==0 )
				    {
					    if( ( bytes != null ) && ( bytes[bytes.GetUpperBound( 0 )] <= 13 ) )
					    {
						    break;
					    }
					    System.Threading.Thread.Sleep( 60 );
					    tmSelect=tmSelect + 1;
				    }
			    }
			    else
			    {
				    byte bite=0;
				    try
				    {
					    bite=(byte) _comPort.ReadByte();
				    }
				    catch( InvalidOperationException inEx )
				    {
                        // ReadByte on a port that is no longer open lands here: the reply is
                        // dropped and code 998 reported.
                        PorukaGreska("InvalidOperationException: ", 998, _lokCmd);
					    log.Error( "InvalidOperationException: ", inEx );
					    bytes=null;
					    break;
				    }
					catch (TimeoutException ex)
					{
						// A read timeout resets the idle counter and tries again; once brojac
						// passes 3 it reports code 999 and returns whatever was collected so far.
						log.Info("TimeoutExeption: " + ex.Message);
						brojac = brojac + 1;
						tmSelect = 0;
						brojPut = 5;
						if (brojac > 3)
						{
                            PorukaGreska("Štampač se ne javlja u predviđenom vremenu", 999, _lokCmd);
							break;
						}

						continue;
					}
					// Negative answer: wait 30 ms, discard everything collected and write
					// SsPoslednja again. The resend happens before the count check, so the frame
					// goes out once more even on the round that then gives up with code 998 and a
					// null result.
					if( bite == EcrNakTimeOut )
				    {
					    System.Threading.Thread.Sleep( 30 );
					    tmSelect=0;
					    _posOdgovor="";
					    bytes=null;
					    brojac=brojac + 1;
					    //ponovo salji poruku
					    try
					    {
						    _comPort.Write( SsPoslednja );
					    }
					    catch( Exception)
					    {
						    bytes=null;
						    break;
					    }
					    if( brojac > 3 )
					    {
                            PorukaGreska("Štampač vraća grešku u pakovanoj komandi više od 3 puta", 998, _lokCmd);
						    break;
					    }
					    continue;
				    }
				    else if( bite == EcrSyncTimeOut )
				    {
					    // EcrSyncTimeOut bytes are not stored; each resets the idle counter after
					    // 60 ms, so a printer that keeps sending them keeps the read alive.
					    System.Threading.Thread.Sleep( 60 );
					    tmSelect=0;
					    log.Error( "ECR_SYNCTimeout" );
				    }
				    else
				    {
					    // The array grows by one element per byte; a null array starts at length
					    // 1.
					    if( ( bytes == null ) || ( bytes.GetUpperBound( 0 )==-1 ) )
					    {
						    Array.Resize( ref bytes, 1 );
					    }
					    else
					    {
						    Array.Resize( ref bytes, bytes.Length + 1 );
					    }
					    bytes[bytes.GetUpperBound( 0 )]=bite;
					    // An EcrEtx byte does not end the loop by itself: the next pass finds the
					    // line idle and breaks because the last byte is at most 13.
					    if( bite != EcrEtx )
					    {
						    continue;
					    }
				    }
			    }
		    }
		    return bytes;
	    }

	    /// <summary>
	    /// Maps each byte to the char with the same code, with no text encoding, so bytes 128 to
	    /// 255 become chars 128 to 255; null and empty arrays give an empty string.
	    /// </summary>
	    private static string ArrayToString( byte[] bytes )
	    {
		    if( bytes == null )	return "";
		    if( bytes.Length == 0)	return string.Empty;

		    var sb=new StringBuilder( bytes.Length * 4 );
		    foreach( byte item in bytes )
			    sb.Append( Convert.ToChar( item ) );
		    return sb.ToString();
	    }

	    /// <summary>
	    /// Sums the character codes from position 2 onward, writes the sum as four hex digits
	    /// padded with zeros, and turns each digit d into the character with code 48 + d. Example:
	    /// a sum of 0x01A3 gives digits 0, 1, 10 and 3 and so the characters '0', '1', ':' and '3'.
	    /// </summary>
	    private string FP_DajChecksum( string sStr )
	    {
		    int i=0;
		    int a=0;
		    string b=null;
		    for( i=2;i<=sStr.Length;i++ )  a += Dld.Util.DldStr.Asc( Dld.Util.DldStr.Mid( sStr, i, 1 ) );
		    string strRet="";

            b= Dld.Util.DldStr.Left( "0000", 4 - Dld.Util.DldStr.Hex( a ).Length ) + Dld.Util.DldStr.Hex( a );

            strRet = "";
           for( i=1;i<=b.Length;i++ )
		    {
			    strRet += Chr( HexToDec( Dld.Util.DldStr.Mid( b,i, 1 ) ) + 48 );
		    }
		    return strRet;
        }

        private string Chr(int p)
        {
            return DldStr.Chr(p);
        }

        /// <summary>
        /// Second checksum form: 255 XOR every character code, as hex text. Example: "AB" gives 255
        /// ^ 65 ^ 66 = 252.
        /// </summary>
        private string DajChecksum(string sSek)
	    {
		    int b=0;
		    int i=0;
            b=255 ^ ( Dld.Util.DldStr.Asc( Dld.Util.DldStr.Mid( sSek, 1, 1 ) ) );
		    for( i=2;i<=sSek.Length;i++ )
		    {
			    b = b ^ Dld.Util.DldStr.Asc( Dld.Util.DldStr.Mid( sSek, i, 1 ) );
		    }
			return ToHex(b);
	    }

        /// <summary>
        /// Returns an empty description for every code.
        /// </summary>
        public string OpisGreske(int ErrCode)
        {
            string OpGreske="";
            return OpGreske;
        }
        /// <summary>
        /// Goes through NemaPapira, which asks the printer for a fresh status on each call.
        /// </summary>
        public bool IsPaperOut()
        {
            return NemaPapira;
        }
        /// <summary>
        /// Uses cached flags through Malopapira, which also answers true when the port cannot be
        /// opened.
        /// </summary>
        public bool IsMaloPapira()
        {
            return Malopapira;
        }
        public bool IsOpen()
        {
            return _comPort.IsOpen;
        }
        /// <summary>
        /// Online means the port is open and a fresh status request left non-empty reply data in
        /// _posOdgovor.
        /// </summary>
        public bool IsOnLine()
        {
            bool bIsOnLine=false;
            if (_comPort.IsOpen)
            {
                Uzmi_status();
                if (_posOdgovor.Length>0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                bIsOnLine=false;
            }

            return bIsOnLine;
        }

        /// <summary>
        /// Sends the clear command without parsing the answer and waits 35 ms; 1 when sent, -1 when
        /// the port is closed or sending throws.
        /// </summary>
        public int BrisiDisplej()
        {
            int BrisiDisplej = 0;
            try
            {
                if (_comPort.IsOpen)
                {
                    KomandaFP(KodFp550.BrisiDisplej, "", false);
                    System.Threading.Thread.Sleep(35);
                    BrisiDisplej = 1;
                }
                else
                {
                    BrisiDisplej = -1;

                }
            }
            catch
            {
                return -1;
            }
            return BrisiDisplej;
        }

        /// <summary>
        /// Sends at most 20 characters with DispDole, cutting longer text; 1 sent, -1 closed or
        /// failed.
        /// </summary>
        public int DisplejDole(string tekst)
        {
            int DisplejDole=0;
            try
            {
                if( _comPort.IsOpen )
                {
                    if( tekst.Length > 20 )
                    {
                        tekst=tekst.Substring( 0, 20 );
                    }
                    KomandaFP( KodFp550.DispDole, tekst, false );
                    DisplejDole=1;
                }
                else
                {
                    DisplejDole=-1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return DisplejDole;
        }

        /// <summary>
        /// Clears the display first, then sends at most 20 characters with DispGore and waits 70
        /// ms; the clear's own result is ignored.
        /// </summary>
        public int DisplejGore(string tekst)
        {
            int DisplejGore=0;
            try
            {
                if( _comPort.IsOpen )
                {
                    int i=BrisiDisplej();
                    if( tekst.Length > 20)
                    {
                        tekst=tekst.Substring( 0, 20 );
                    }
                    KomandaFP( KodFp550.DispGore , tekst, false );
                    System.Threading.Thread.Sleep( 70);
                    DisplejGore=1;
                }
                else
                {
                    DisplejGore=-1;
                }
            }
            catch
            {
                return -1;
            }
            return DisplejGore;
        }

        /// <summary>
        /// Sends DispVreme with no parameter; 1 sent, -1 closed or failed.
        /// </summary>
        public int DisplejVreme()
        {
            int DisplejVreme=0;
            try
            {
                if( _comPort.IsOpen )
                {
                    KomandaFP( KodFp550.DispVreme, "", false );
                    DisplejVreme=1;
                }
                else
                {
                    DisplejVreme=-1;
                }
            }
            catch
            {
                return -1;
            }
            return DisplejVreme;
        }

        /// <summary>
        /// Clears, then sends at most 40 characters with DispCeo. Unlike the other display methods
        /// it returns 0 for a closed port and has no exception handling.
        /// </summary>
        public int CeoDisplej(string tekst)
        {
            int CeoDisplej=0;
            if( _comPort.IsOpen )
            {
                int i=BrisiDisplej();
                if( tekst.Length > 40 )
                {
                    tekst=tekst.Substring( 0, 40 );
                }
                KomandaFP( KodFp550.DispCeo, tekst, false );
                CeoDisplej=1;
            }
            return CeoDisplej;
        }

        /// <summary>
        /// Waits 100 ms before sending Uzbuna; returns 0 when sent and -1 when the port is closed.
        /// </summary>
        public int Beep()
        {
            int Beep=0;
            if(_comPort.IsOpen)
            {
                System.Threading.Thread.Sleep(100);
                KomandaFP( KodFp550.Uzbuna, "", false );
                Beep=0;
            }
            else
            {
                Beep=-1;
            }
            return Beep;
        }

        /// <summary>
        /// Refreshes the flags from the printer and shows them modally in frmStatus, disposing the
        /// form afterwards.
        /// </summary>
        public void PrikaziStatus()
        {
            try
            {
                Uzmi_status();
                frmStatus f=new frmStatus();
                f.Prikaz( _statusFp );
                f.Dispose();
            }
            catch( Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads or writes one line with PostaviHederFuter. Reading sends "I" plus the line number
        /// and returns the printer's reply; writing sends the line number followed by the text and
        /// returns the text passed in, whatever the printer answered. A closed port gives an empty
        /// string.
        /// </summary>
        public string PostaviHeader(string sTekst, string sRed="", bool bProcitaj=false)
        {
            string PostaviHeader=null;
            string strStavi="";

            if( _comPort.IsOpen )
            {
                if( bProcitaj )
                {
                    strStavi="I" + Dld.Util.DldStr.RTrim( sRed );
                }
                else
                {
                    strStavi=Dld.Util.DldStr.RTrim( sRed ) + sTekst;
                }
                strStavi=KomandaFP ( KodFp550.PostaviHederFuter, strStavi );
                if( bProcitaj )
                {
                    sTekst=strStavi;
                    PostaviHeader=sTekst;
                }
                else
                {
                    PostaviHeader=sTekst;
                }
            }
            else
            {
                PostaviHeader="";
            }
            return PostaviHeader;
        }

        /// <summary>
        /// Reads the printer clock; a closed port, an empty reply, text IsDate rejects or any
        /// exception returns the computer's current time instead.
        /// </summary>
        public System.DateTime ZahtjevZaSatom()
        {
		    System.DateTime ZahtjevZaSatom=DateTime.Now;
		    string strSat="";
		    try
		    {
			    if (_comPort.IsOpen)
			    {
				    strSat = KomandaFP(KodFp550.Uzmivreme);
			    }

			    if (strSat.Length > 0)
			    {
				    if (Dld.Util.DldStr.IsDate(strSat))
				    {
					    // DateTime.Parse uses the current culture, so the printer's date text is
					    // read by that culture's rules.
					    ZahtjevZaSatom = DateTime.Parse(strSat);
				    }
				    else
				    {
					    ZahtjevZaSatom = DateTime.Now;
				    }
			    }
			    else ZahtjevZaSatom = DateTime.Now;

		    }
		    catch (Exception)
		    {
			    ZahtjevZaSatom = DateTime.Now;
		    }
		    return ZahtjevZaSatom;
        }

        /// <summary>
        /// Makes text fit the printer's character set: Serbian Latin letters become ASCII letters
        /// (Đ becomes Dj), commas and question marks become blanks, quotes are removed, and any
        /// other non-ASCII character becomes a blank. Example: "Čaj, 'lux'" becomes "Caj  lux".
        /// Commas are removed because the parameters built in this class separate their fields with
        /// commas.
        /// </summary>
        public string NazivKasa(string naziv)
        {
            string[] srb = new string[] { "Š", "Đ", "Č", "Ć", "Ž", ",", "š", "đ", "č", "ć", "ž", "?", "'", "\"" };
            string[] eng = new string[] { "S", "Dj", "C", "C", "Z", " ", "s", "dj", "c", "c", "z", " ", "", "" };
            for (int i = 0; i < srb.Length; i++)
            {
                naziv = naziv.Replace(srb[i], eng[i]);
            }
            // Converting to ASCII replaces characters it cannot map with '?', and the replace
            // after it turns those into blanks.
            byte[] inputBytes = System.Text.Encoding.Default.GetBytes(naziv);
            // Perform the conversion from one encoding to the other.
            byte[] asciiBytes = System.Text.Encoding.Convert(
                System.Text.Encoding.Default, System.Text.Encoding.ASCII, inputBytes);
            // Convert the new byte[] into a string.
            naziv = System.Text.Encoding.Default.GetString(asciiBytes);
            naziv = naziv.Replace('?', ' ');
            return naziv;
        }

        /// <summary>
        /// Replies are polled in GetBytes, so this handler has nothing to do.
        /// </summary>
        private void _comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on a SerialPort thread, not the caller's; maps each line error to its own code from
        /// 601 to 605 and reports it under the last command in _lokCmd. Other error kinds are
        /// ignored.
        /// </summary>
        private void _comPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (e.EventType == SerialError.Frame) PorukaGreska("Greška u komunikaciji sa fiskalnim uredjajem: Frame", 601);
            else if (e.EventType == SerialError.Overrun) PorukaGreska("Greška u komunikaciji sa fiskalnim uredjajem: Overrun", 602);
            else if (e.EventType == SerialError.RXOver) PorukaGreska("Greška u komunikaciji sa fiskalnim uredjajem: RXOver", 603);
            else if (e.EventType == SerialError.RXParity) PorukaGreska("Greška u komunikaciji sa fiskalnim uredjajem: RXParity", 604);
            else if (e.EventType == SerialError.TXFull) PorukaGreska("Greška u komunikaciji sa fiskalnim uredjajem: TXFull", 605);
        }

        /// <summary>
        /// Empty until SpremiPort1 opens the port and reads the diagnostic reply.
        /// </summary>
        public string FP_VerzijaBiosa
        {
		    get { return _fpVerzijaBiosa; }
        }

        /// <summary>
        /// Set by SpremiPort1 and refreshed by Diag_Inform.
        /// </summary>
        public string FP_SerijskiBroj
        {
            get { return _fpSerijskiBroj; }
        }

        /// <summary>
        /// Set only when the diagnostic reply has exactly six fields.
        /// </summary>
        public string FP_FMBroj
        {
            get { return _fpFmBroj; }
        }

        public StatusBits StatusFP
        {
            get { return _statusFp; }
        }

        public string StatusFpStr
        {
            get { return _statusFpStr; }
        }

        public string PosOdgovor
        {
            get { return _posOdgovor; }
        }

        public bool OperaterPrijavljen
        {
            get { return _operaterPrijavljen; }
        }

        /// <summary>
        /// Uses the cached flag; only when _statusFp is null does it ask the printer about the
        /// fiscal transaction, treating any open value other than "0" as open. A closed port gives
        /// false.
        /// </summary>
        public bool FiskalniOtvoren
        {
		    get
		    {
			    if( _comPort.IsOpen )
			    {
				    if( _statusFp  == null )
				    {
					    return Status_fisk_transakcije().Otvoren != "0";
				    }
				    return _statusFp.OtvorenFiskalniIsecak;
			    }
			    return false;
            }
        }

        /// <summary>
        /// A getter that may open the port; a port that will not open counts as a fiscal memory
        /// error.
        /// </summary>
        public bool GreskaFiskalneMemorije
        {
            get
            {
                if (!SpremiPort1()) return true;
                return _statusFp.GresakaFiskMemorije;
            }
        }

        /// <summary>
        /// False when the port will not open, otherwise the cached ZadajeTransparentniDisplej flag.
        /// </summary>
        public bool PosGStatusKomunikacije
        {
            get
            {
                if (!SpremiPort1()) return false;
                return _statusFp.ZadajeTransparentniDisplej;
            }
        }

        /// <summary>
        /// Same value as PosOdgovor.
        /// </summary>
        public string FP_PosOdgovor
        {
            get { return _posOdgovor; }
        }

        /// <summary>
        /// First three characters of the status text, e.g. "160" for "160 128 ..."; "0" when the
        /// port will not open.
        /// </summary>
        public string PosStatus
        {
            get
            {
                if (!SpremiPort1()) return "0";
                return Dld.Util.DldStr.Left(_statusFpStr, 3);
            }
        }

        /// <summary>
        /// True for low paper or for an empty roll, and also when the port will not open; the flags
        /// are cached ones.
        /// </summary>
        public bool Malopapira
        {
            get
            {
                if (!SpremiPort1()) return true;
                return (_statusFp.NemaPapiraObeTreke || _statusFp.NemePapiraKontrolnaTraka || _statusFp.MaloPapiraObeTrake);
            }
        }

        /// <summary>
        /// True unless the cached low-paper flag is set; false when the port will not open.
        /// </summary>
        public bool StatusPapira
        {
            get
            {
                if (!SpremiPort1()) return false;
                return !_statusFp.MaloPapiraObeTrake;
            }
        }

        /// <summary>
        /// The only paper property that asks the printer for a fresh status before answering.
        /// </summary>
        public bool NemaPapira
        {
            get
            {
                if (!SpremiPort1()) return false;
                Uzmi_status();
                return (_statusFp.NemaPapiraObeTreke || _statusFp.NemePapiraKontrolnaTraka);
            }
        }

        /// <summary>
        /// Reads per-operator totals. The reply has six comma fields: receipts, then "count;amount"
        /// pairs for totals, discounts, surcharges and voids, then the name. An empty or "0"
        /// operator sums operators 1 to 8, skipping those with no receipts, and the name becomes
        /// the one of the last operator counted. A port that will not open gives an empty object.
        /// </summary>
        public PodaciZaKasira PodaciZa_Kasira(string sOperater)
        {
		    PodaciZaKasira PodaciZaKasira=null;
		    string sOdgovor=null;
            int iO = 0;

		    string[] delovi=null;
		    string[] pod=null;
		    if (!SpremiPort1())
            {
                sOdgovor = "";
                PodaciZaKasira= new PodaciZaKasira();
                return PodaciZaKasira;
            }

            PodaciZaKasira = new PodaciZaKasira();
            if (string.IsNullOrEmpty(sOperater) || sOperater == "0")
            {
                for (iO = 1; iO <= 8; iO++)
                {
                    sOperater = iO.ToString();
                    sOdgovor = KomandaFP(KodFp550.PodaciZaKasira, sOperater);
                    delovi = sOdgovor.Split(new char[] { ',' });
                    if (delovi.GetUpperBound(0) > 0 && int.Parse(delovi[0]) > 0)
                    {
                        PodaciZaKasira.Receipts = PodaciZaKasira.Receipts + int.Parse(delovi[0]);
                        sOdgovor = delovi[1];
                        pod = sOdgovor.Split(new char[] { ';' });
                        PodaciZaKasira.TotalBr = PodaciZaKasira.TotalBr + int.Parse(pod[0]);
                        PodaciZaKasira.Total = PodaciZaKasira.Total + DldStr.Val(pod[1]);
                        sOdgovor = delovi[2];
                        pod = sOdgovor.Split(new char[] { ';' });
                        PodaciZaKasira.DiscountBr = PodaciZaKasira.DiscountBr + int.Parse(pod[0]);
                        PodaciZaKasira.Discount = PodaciZaKasira.Discount + DldStr.Val(pod[1]);
                        sOdgovor = delovi[3];
                        pod = sOdgovor.Split(new char[] { ';' });
                        PodaciZaKasira.SurchargeBr = PodaciZaKasira.SurchargeBr + int.Parse(pod[0]);
                        PodaciZaKasira.Surcharge = PodaciZaKasira.Surcharge + DldStr.Val(pod[1]);
                        sOdgovor = delovi[4];
                        pod = sOdgovor.Split(new char[] { ';' });
                        PodaciZaKasira.VoidBr = PodaciZaKasira.VoidBr + int.Parse(pod[0]);
                        PodaciZaKasira.Void = PodaciZaKasira.Void + DldStr.Val(pod[1]);
                        PodaciZaKasira.Name = delovi[5];
                    }
                }
            }
            else
            {
                sOdgovor = KomandaFP(KodFp550.PodaciZaKasira, sOperater);
                // An empty first reply is retried once after 60 ms.
                if (sOdgovor.Equals(string.Empty))
                {
                    System.Threading.Thread.Sleep(60);
                    sOdgovor = KomandaFP(KodFp550.PodaciZaKasira, sOperater);
                }
                delovi = sOdgovor.Split(new char[] { ',' });
                if (delovi.GetUpperBound(0) > 0)
                {
                    PodaciZaKasira.Receipts = int.Parse(delovi[0]);
                    sOdgovor = delovi[1];
                    pod = sOdgovor.Split(new char[] { ';' });
                    PodaciZaKasira.TotalBr = int.Parse(pod[0]);
                    PodaciZaKasira.Total = DldStr.Val(pod[1]);

                    sOdgovor = delovi[2];
                    pod = sOdgovor.Split(new char[] { ';' });
                    PodaciZaKasira.DiscountBr = int.Parse(pod[0]);
                    PodaciZaKasira.Discount = DldStr.Val(pod[1]);

                    sOdgovor = delovi[3];
                    pod = sOdgovor.Split(new char[] { ';' });
                    PodaciZaKasira.SurchargeBr = int.Parse(pod[0]);
                    PodaciZaKasira.Surcharge = DldStr.Val(pod[1]);

                    sOdgovor = delovi[4];
                    pod = sOdgovor.Split(new char[] { ';' });
                    PodaciZaKasira.VoidBr = int.Parse(pod[0]);
                    PodaciZaKasira.Void = DldStr.Val(pod[1]);
                    // A name field containing ';' is shown as the operator code, " : " and the
                    // second ';'-separated part.
                    if (delovi[5].Contains(";"))
                    {
                        sOdgovor = delovi[5];
                        pod = sOdgovor.Split(new char[] { ';' });
                        PodaciZaKasira.Name = string.Format("{0} : {1}", sOperater, pod[1]);
                    }
                    else
                    {
                        PodaciZaKasira.Name = delovi[5];
                    }
                }
            }
		    
		    return PodaciZaKasira;
	    }

        /// <summary>
        /// Display parameter "11" and no discount.
        /// </summary>
        public SubTotal MedjuZbir()
        {
            return MedjuZbir("11", "0");
        }

        public SubTotal MedjuZbir(string sPrikazi)
        {
            return MedjuZbir(sPrikazi, "0");
        }

        /// <summary>
        /// Asks for the subtotal. A non-zero discount is appended after a comma in FormatZaFP form,
        /// and the reply fields are handed to SubTotal. Any exception gives an empty SubTotal; a
        /// closed port gives null.
        /// </summary>
        public SubTotal MedjuZbir(string sPrikazi, string sPopust)
        {
            string sOdgovor="";

            decimal iZaPopust;

            if( _comPort.IsOpen )
            {
                try
                {
                    iZaPopust=0;
                    decimal.TryParse( sPopust, out iZaPopust );
                    if (iZaPopust != 0)
                        sOdgovor= KomandaFP( KodFp550.MedjuZbir, sPrikazi + "," + DldStr.FormatZaFP(double.Parse(sPopust))  );
                    else
                        sOdgovor = KomandaFP(KodFp550.MedjuZbir, sPrikazi);
                    return new SubTotal( sOdgovor.Split( new char[] { ',' } ) );
                }
                catch( Exception)
                {
                    return new SubTotal();                    
                }
            }
            return null;
        }

        /// <summary>
        /// Sends DnevniIzvestaj with the option, where "0" is sent as "2". Returns 0 whether or not
        /// the port was open; -1 only when sending throws.
        /// </summary>
        public int X_Izvjestaj( string opt)
        {
            if( opt == "0" ) opt="2";
            try
            {
                if( _comPort.IsOpen)
                {
                    KomandaFP(KodFp550.DnevniIzvestaj , opt );
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
	
        /// <summary>
        /// Same as ZakljucenjeDana() with BrisiOperater true and BrisiArtikle false.
        /// </summary>
        public DnevniIzvestaj Z_Izvjestaj()
        {
            return ZakljucenjeDana(true,false);
        }

        public DnevniIzvestaj ZakljucenjeDana()
        {
            return ZakljucenjeDana(true, false);
        }

        /// <summary>
        /// Closes the fiscal day and returns its figures. Before the report it gathers all
        /// operators' totals, the money per payment type, the day counters and the printer clock.
        /// The parameter is "0", plus "N" when BrisiOperater is false and "A" when BrisiArtikle is
        /// true, so (false, true) sends "0NA". In the reply field 0 is the closure number, field 1
        /// the total in hundredths, and tax fields start at 2; a missing or short reply falls back
        /// to other reads.
        /// </summary>
        public DnevniIzvestaj ZakljucenjeDana(bool BrisiOperater, bool BrisiArtikle)
        {
		    DnevniIzvestaj ZakljucenjeDana=null;
            string Parametar = "";
            string Odgovor = "";
            DateTime datum=new DateTime();
            PareUDanu pare = null;
		    PodaciZaKasira dk=null;

            if( _comPort.IsOpen)
            {
                JosDnevnih dnevni;
				try
				{
					dk = PodaciZa_Kasira("0");
					pare = Pare_u_danu();
					if (pare != null && pare.Kes == 0)
					{
                        //neuspešno čitanje PareUDanu, jer FP se nije spremio, pa čitam ponovo
                        System.Threading.Thread.Sleep(500);
						pare = Pare_u_danu();
					}
					Parametar = "0";
					if (!BrisiOperater)
						Parametar +="N";

					if (BrisiArtikle)
						Parametar += "A";

					dnevni = Jos_dnevnih();
					datum = ZahtjevZaSatom();
				}
				catch
				{
					// If any preliminary read throws, the day counters start empty and the report
					// is still requested.
					dnevni= new JosDnevnih();
				}

				// čeka se odgovor u funkciji KomandaFP, a štampač vrati odgovor posle određenog
				// vremena, zato je prilikom zaključenja uvek LogujKomande=true
				bool State_LogujKomande=false;
				bool bZaskociSa1976=false;
				State_LogujKomande=LogujKomande;
				LogujKomande=true;
				try
				{
					Odgovor = KomandaFP(KodFp550.DnevniIzvestaj, Parametar, true);
				}
				catch (Exception)
				{
					// An exception from the report command takes the same fallback as a too-short
					// answer.
					bZaskociSa1976=true;
				}

				LogujKomande=State_LogujKomande;
				// Ten characters or fewer means the report did not come back: error 222, then the
				// figures come from the day's tax totals and the last daily report. Without a last
				// report the closure number is 1976 minus the logical counter, e.g. Logical "10"
				// gives "1966".
				if( Odgovor.Length <= 10 || bZaskociSa1976 )
				{
					PorukaGreska("Nije dobro poništena prodaja po artiklima", 222, KodFp550.DnevniIzvestaj);
					PoreziUDanu porez = Porezi_u_danu();
					ZadnjiDnevni oDnevni = ZadnjiDnevniIzvestaj();
                    ZakljucenjeDana = new DnevniIzvestaj();
					if (oDnevni == null)
					{
                        ZakljucenjeDana.Closure= (1976- int.Parse(dnevni.Logical)).ToString("0");
                        ZakljucenjeDana.Total= porez.Porez.TaxSum;
                        ZakljucenjeDana.Porez = porez.Porez;
                        ZakljucenjeDana.Datum=datum;
						ZakljucenjeDana.LogujZ( ZakljucenjeDana.Closure );
					}
					else
					{
                        ZakljucenjeDana.Closure = oDnevni.Closure;
                        ZakljucenjeDana.Total= oDnevni.Total;
                        ZakljucenjeDana.Porez=oDnevni.Porez;
                        ZakljucenjeDana.Datum=oDnevni.Datum;
						ZakljucenjeDana.LogujZ( oDnevni.Closure );
					}
					porez=null;
					oDnevni=null;
					dnevni=null;
					return ZakljucenjeDana;
				}
				// A reply under 120 characters is treated as incomplete: after 1.5 s, error 225 is
				// reported and the last daily report is read instead.
				if (Odgovor.Length < 120)
				{
					System.Threading.Thread.Sleep(1500);
					PorukaGreska("Nije dobro pročitan Dnevni izveštaj, preuzimam ZadnjiDnevni", 225, KodFp550.DnevniIzvestaj);
					Odgovor = KomandaFP(KodFp550.Zadnjidnevni);
				}

				// Dropping a leading "P" puts the closure number in field 0, e.g.
				// "P0123,123456,..." gives closure "0123" and total 1234.56.
				if (Odgovor.StartsWith("P")) Odgovor = Odgovor.Substring(1);

				string[] niz = Odgovor.Split(new char[] { ',' });
				ZakljucenjeDana =new DnevniIzvestaj();
                ZakljucenjeDana.Datum = datum;
                ZakljucenjeDana.LogujZ( Odgovor );

                ZakljucenjeDana.Closure = niz[0];
                ZakljucenjeDana.Total= double.Parse(niz[1]) / 100;
                ZakljucenjeDana.Porez.SetPorez(niz, 2);
		        // Operator totals and money are attached only when those reads produced objects.
		        if (dk != null) ZakljucenjeDana.Podacizakasira = dk;

		        if( pare != null )
		        {
			        ZakljucenjeDana.Gotovina=pare.Kes;
			        ZakljucenjeDana.Cek=pare.Cek;
			        ZakljucenjeDana.Kartice=pare.Debit;
			        ZakljucenjeDana.Kredit=pare.Kredit;
		        }
            }
            else
            {
                // Closed port: error with code 0 and a null result.
                PorukaGreska("FISKALNI PRINTER NIJE UKLJUČEN", 0);
                return null;
            }
		    return ZakljucenjeDana;
	    }

	    /// <summary>
	    /// Asks the user for a deposit in FormUnosGotovine; only a positive amount is sent,
	    /// otherwise an empty Depozit comes back.
	    /// </summary>
	    public Depozit UnosGotovine()
	    {
            FormUnosGotovine f = new FormUnosGotovine();
            double d = f.DepozitPlus(0);
            if (d > 0)
            {
                return UnosGotovine(d);
            }
            return new Depozit();
        }
        /// <summary>
        /// Cash in: sends "+" and the amount with two decimals and a dot, e.g. 12.5 becomes
        /// "+12.50"; an amount of 0 sends an empty parameter. A reply starting with P is parsed
        /// into the result, one starting with F sets CashIn to -1.
        /// </summary>
        public Depozit UnosGotovine( double dIznos)
        {
            Depozit UnosGotovine=new Depozit();
            string sIznos ="";
            if( _comPort.IsOpen)
            {
                sIznos="+" + dIznos.ToString( "#0.00" ).Replace( ",",".");
                if( dIznos == 0 ) sIznos="";
                sIznos=KomandaFP(KodFp550.UplataIsplata, sIznos );
                if( sIznos.StartsWith( "P" ) )
                {
                    UnosGotovine.Parse( sIznos );
                    UnosGotovine.Ulaz=dIznos;
                }
                else if( sIznos.StartsWith( "F" ) )
                {
                    UnosGotovine.CashIn=-1;
                }
            }
            else
            {
                UnosGotovine= new Depozit();
            }
            return UnosGotovine;
        }

	    /// <summary>
	    /// Asks the user for a withdrawal; only a positive amount is sent.
	    /// </summary>
	    public Depozit IznosGotovine()
	    {
            FormUnosGotovine f = new FormUnosGotovine();
            double d = f.DepozitMinus();
            f.Dispose();
            if (d > 0)
            {
                return IznosGotovine(d);
            }
            return new Depozit();
        }
        /// <summary>
        /// Cash out: sends "-" and the amount, e.g. 40 becomes "-40.00". An F reply sets CashSum to
        /// -1 and reports code 111 for an amount above the cash held; a closed port also sets
        /// CashSum to -1.
        /// </summary>
        public Depozit IznosGotovine( double dIznos)
        {
            Depozit IznosGotovine=new Depozit();
            string sIznos=null;
            if( _comPort.IsOpen)
            {
                sIznos="-" + dIznos.ToString( "#0.00" ).Replace( ",", "." );
                sIznos=KomandaFP(KodFp550.UplataIsplata, sIznos );
                if( sIznos.StartsWith( "P" ) )
                {
                    IznosGotovine.Parse( sIznos );
                    IznosGotovine.Izlaz=dIznos;
                }
                else if( sIznos.StartsWith( "F" ) )
                {
                    IznosGotovine.CashSum=-1;
                    PorukaGreska("Nije dozvoljen iznos veći od stanja u kasi",111);
                }
            }
            else
            {
                IznosGotovine.CashSum=-1;
            }
            return IznosGotovine;
        }

        /// <summary>
        /// Sends PomeriPapir with opt, "1" when empty; 1 on success, 0 on a GRESKA reply, -1 for a
        /// closed port. The line count is not sent.
        /// </summary>
        public int Feed( int iLinija, string opt)
        {
            int Feed=0;
            if( string.IsNullOrEmpty( opt ) ) opt="1";
            if( _comPort.IsOpen )
            {
                if( Dld.Util.DldStr.Left( KomandaFP( KodFp550.PomeriPapir, opt ), 6 )=="GRESKA" )
                {
                    Feed=0;
                }
                else
                {
                    Feed=1;
                }
            }
            else
            {
                Feed=-1;
            }
            return Feed;

        }

        /// <summary>
        /// Always sends "1"; unlike Feed it returns 1 for a closed port.
        /// </summary>
        public int PomeriPapir(int iLinija)
        {
            int PomeriPapir=0;
            string parStr=null;
            parStr="1";
            if( _comPort.IsOpen )
            {
                if( Dld.Util.DldStr.Left( KomandaFP( KodFp550.PomeriPapir, parStr ), 6 )=="GRESKA" )
                {
                    PomeriPapir=0;
                }
                else
                {
                    PomeriPapir=1;
                }
            }
            else
            {
                PomeriPapir=1;
            }
            return PomeriPapir;
        }

        /// <summary>
        /// Builds the DateTime first, so an invalid date such as month 13 throws and gives -1.
        /// Sends day, month, two-digit year, hours and minutes without seconds, and does not parse
        /// the reply; 1 sent, 0 closed.
        /// </summary>
        public int PostaviSat( int Godina, int Mesec, int Datum, int Sati, int Minuta, int Sekundi)
        {
            try
            {
                DateTime newHour=new DateTime(Godina, Mesec, Datum, Sati, Minuta, Sekundi);
                string parCmd=null;
                if( _comPort.IsOpen )
                {
                    parCmd=newHour.ToString( "dd-MM-yy HH:mm" );
                    KomandaFP( KodFp550.ZadajVreme,parCmd, false );
                    return 1;
                }
                else
                    return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Sets the printer clock to the computer's time, seconds included; 0 when sent, -1 when
        /// the port is closed.
        /// </summary>
        public int SinhronizujSat()
        {
		    int SinhronizujSat=0;
		    string parCmd=null;
            if( _comPort.IsOpen )
            {
			    parCmd=System.DateTime.Now.ToString( "dd-MM-yy HH:mm:ss");
			    KomandaFP(KodFp550.ZadajVreme , parCmd, false );
			    SinhronizujSat=0;
		    }
		    else
		    {
			    SinhronizujSat=-1;
		    }
            return SinhronizujSat;
        }
        
        /// <summary>
        /// Sends the print request with the given type without parsing the reply; 0 sent, -1 when
        /// closed or when sending throws.
        /// </summary>
        public int IspisSvihArtikala(string tipispisa)
        {
            int iret;
            if( _comPort.IsOpen )
            {
                try
                {
                    KomandaFP(KodFp550.IspisSvihArtikala , tipispisa, false );
                    iret=0;
                }
                catch (Exception)
                {
                    iret=-1;
                }
            }
            else
            {
                return -1;
            }
            return iret;
            
            
        }

        /// <summary>
        /// Sends both dates as ddMMyy separated by a comma without parsing the reply. 1 when sent,
        /// 0 when closed; an exception gives -1 and is reported to KasaProgress and logged.
        /// </summary>
        public int IspisPeriodicnogIzvjestaja(DateTime DatumOD, DateTime DatumDO)
        {
            int iret=0;
		    string sOdDatuma="010109";
            string sDoDatuma="010109";
            try
            {
                if( _comPort.IsOpen )
                {
                    sOdDatuma=DatumOD.ToString( "ddMMyy" );
                    sDoDatuma=DatumDO.ToString( "ddMMyy" );
                    KomandaFP( KodFp550.ProdajaPoDatumuDetaljni, sOdDatuma + "," + sDoDatuma, false );
                    iret=1;
                }
            }
            catch (Exception  ex)
            {
                iret=-1;
                FPError err=new FPError( ex, KodFp550.ProdajaPoDatumuDetaljni, StatusFpStr );
                // OnReportError already logs when a handler is attached, so in that case the error
                // is logged twice.
                OnReportError( err );
                EventLog.Add( Dld.Util.DldEventType.ErrorEvent, err.KodKomande.ToString(), err.ToString() );
            }

            return iret;
        }

        /// <summary>
        /// Opens the port when needed and returns the journal command's reply; the text returned
        /// when the port will not open does not start with GRESKA.
        /// </summary>
        public string JurnalPrint(string komanda)
        {
            if (!_comPort.IsOpen)
            {
                if (!SpremiPort1())
                {
                    return "Greška kod otvaranja porta";
                }
            }

            return KomandaFP(KodFp550.Jurnal, komanda, true);

        }

        /// <summary>
        /// Reads journal text line by line. A leading "P" in the request becomes "R". The first
        /// reply is kept as is; then "N" is sent until the printer answers "F", each later reply
        /// losing its first two characters, e.g. "01TOTAL" adds "TOTAL", while a reply starting
        /// with "*" adds an empty line. An immediate "F" returns "F".
        /// </summary>
        public string JurnalRead(string komanda)
        {
            if (komanda.StartsWith("P"))
            {
                komanda = komanda.Remove(0, 1);
                komanda = "R" + komanda;
            }
            string Alfa = string.Empty;
            if (!_comPort.IsOpen)
            {
                if(!SpremiPort1()) {return "Greška kod otvaranja porta";}
            }
            Alfa=KomandaFP(KodFp550.Jurnal, komanda);
            if (Alfa == "F") {
                return "F";
                }
            var sb = new StringBuilder(Alfa);
            while (Alfa != "F")
            {
                komanda = "N";
                Alfa = KomandaFP(KodFp550.Jurnal, komanda);
                // No answer or an error answer ends the reading.
                if (Alfa == "" || Alfa == StatusLos || Alfa.StartsWith("GRESKA")) break;
                if (Alfa != "F")
                {
                    if (Alfa.StartsWith("*"))
                    {
                        sb.AppendLine("");
                    }
                    else
                    {
                        string skrati="";
                        if (Alfa.Length>2)
                        {
                            skrati = Alfa.Remove(0, 2);
                        }
                        else
                        {
                            skrati = Alfa;
                        }
                        sb.AppendLine(skrati);
                    }
                }
            }
            return sb.ToString();
		}

        /// <summary>
        /// Sends IzvestajKasira with no parameter and no parsed reply; 1 sent, -1 closed.
        /// </summary>
        public int IzvestajPoOperaterima()
        {
            int IzvestajPoOperaterima=0;
            if( _comPort.IsOpen )
            {
                KomandaFP( KodFp550.IzvestajKasira, "", false );
                IzvestajPoOperaterima=1;
            }
            else
            {
                IzvestajPoOperaterima=-1;
            }
            return IzvestajPoOperaterima;
        }


	    /// <summary>
	    /// Shows the date dialog and returns the dates as ddMMyy, or two empty strings on cancel.
	    /// Exceptions are swallowed and leave the incoming values unchanged, which the callers then
	    /// send.
	    /// </summary>
	    public void FormaPeriod( ref string sOdDatuma,ref string sDoDatuma)
	    {
		    DialogOdDoDat oDrop=null;
		    oDrop=new DialogOdDoDat();
		    try
		    {
			    oDrop.PrikazDatuma();
			    if (oDrop.bOk)
			    {
				    sOdDatuma=oDrop.dOdDatum.ToString("ddMMyy");
				    sDoDatuma=oDrop.dDoDatum.ToString("ddMMyy");
			    }
			    else
			    {
				    sOdDatuma = "";
				    sDoDatuma = "";
			    }
			    oDrop = null;
		    }
		    catch (Exception)
		    {
		    }
	    }
	    /// <summary>
	    /// Number-range version of FormaPeriod; cancel gives 0 and 0, which the callers treat as
	    /// nothing to print.
	    /// </summary>
	    public void FormaBrojevi(ref int lOdBroja, ref int lDoBroja)
	    {
            DialogOdDoDat oDrop = null;
            oDrop = new DialogOdDoDat();
            try
            {
                oDrop.PrikazBrojeva();
                if (oDrop.bOk)
                {
                    lOdBroja=oDrop.lOdBroja;
                    lDoBroja=oDrop.lDoBroja;
                }
                else
                {
                    lOdBroja=0;
                    lDoBroja=0;
                }
                oDrop = null;
            }
            catch (Exception)
            {
            }
        }
	    /// <summary>
	    /// Asks for a period and prints the detailed sales for it: 0 when the port is closed or the
	    /// dialog was cancelled, 1 when sent, -1 on an exception.
	    /// </summary>
	    public int ProdajaPoDatumuDetaljni()
	    {
		    int ProdajaPoDatumuDetaljni=0;
		    string sOdDatuma="010109";
		    string sDoDatuma="010109";
            try
            {
                if( _comPort.IsOpen)
                {
                    FormaPeriod(ref sOdDatuma, ref sDoDatuma);
                    if( string.IsNullOrEmpty(sOdDatuma ) | string.IsNullOrEmpty( sDoDatuma ) )
                    {
                        return ProdajaPoDatumuDetaljni;
                    }
                    KomandaFP( KodFp550.ProdajaPoDatumuDetaljni, sOdDatuma + "," + sDoDatuma, false );
                    ProdajaPoDatumuDetaljni=1;
                }
            }
            catch (Exception)
            {
                ProdajaPoDatumuDetaljni=-1;
            }
            return ProdajaPoDatumuDetaljni;
        }

        /// <summary>
        /// Same for a range of numbers; LTrim strips leading blanks from the number text.
        /// </summary>
        public int ProdajaPoBrojuDetaljni()
        {
            int ProdajaPoBroju=0;
            int lOdBroja=0;
            int lDoBroja=0;
            try
            {
                if (_comPort.IsOpen)
                {
                    FormaBrojevi(ref lOdBroja, ref lDoBroja);
                    if (lOdBroja == 0 | lDoBroja == 0)
                    {
                        return ProdajaPoBroju;
                    }
                    KomandaFP( KodFp550.ProdajaPoBrojuDetaljni, Dld.Util.DldStr.LTrim( lOdBroja.ToString() ) + "," + Dld.Util.DldStr.LTrim( Dld.Util.DldStr.Str( lDoBroja ) ), false);
                    ProdajaPoBroju=1;
                }
            }
            catch (Exception)
            {
                ProdajaPoBroju=-1;
            }
            return ProdajaPoBroju;
        }


	    /// <summary>
	    /// Sends the one number as both ends of the range; 0 is refused with result 0.
	    /// </summary>
	    public int ProdajaPoBrojuDetaljni1(int lBrOd)
	    {
            int ProdajaPoBroju=0;
            try
            {
                if (_comPort.IsOpen)
                {
                    if (lBrOd == 0 )
                    {
                        return ProdajaPoBroju;
                    }
                    KomandaFP( KodFp550.ProdajaPoBrojuDetaljni, Dld.Util.DldStr.LTrim( Dld.Util.DldStr.Str( lBrOd ) ) + "," + Dld.Util.DldStr.LTrim( Dld.Util.DldStr.Str( lBrOd ) ),false);
                    ProdajaPoBroju=1;
                }
            }
            catch (Exception)
            {
                ProdajaPoBroju=-1;
            }
            return ProdajaPoBroju;

        }

	    /// <summary>
	    /// Summary counterpart of ProdajaPoDatumuDetaljni with the same results.
	    /// </summary>
	    public int ProdajaPoDatumuZbirni()
        {
            int ProdajaPoDatumuZbirni=0;
            string sOdDatuma="010109";
            string sDoDatuma="010112";

            try
            {
                if (_comPort.IsOpen)
                {
                    FormaPeriod(ref sOdDatuma, ref sDoDatuma);
                    if (string.IsNullOrEmpty(sOdDatuma) | string.IsNullOrEmpty(sDoDatuma))
                    {
                        return ProdajaPoDatumuZbirni;
                    }
                    KomandaFP( KodFp550.ProdajaPoDatumuZbirni, sOdDatuma + "," + sDoDatuma, false);
                    ProdajaPoDatumuZbirni=1;
                }
            }
            catch (Exception)
            {
                ProdajaPoDatumuZbirni = -1;
            }
            return ProdajaPoDatumuZbirni;
        }


        /// <summary>
        /// With no operator or "0" it returns the reply of the printer's own IzvestajKasira
        /// command. Otherwise it normalizes the code (above 8 or non-numeric becomes
        /// Opcije.OperaterDefaultInt), reads that operator's totals and the day's money, prints
        /// them as a non-fiscal receipt of 30-column lines, and returns an empty string.
        /// </summary>
        public string IzvestajKasira(string opCode)
        {
            string IzvestajKasira="";
		    string opodgovor=null;
		    PodaciZaKasira dk=null;
		    PareUDanu pare=null;
            if (_comPort.IsOpen)
            {
                if (string.IsNullOrEmpty(opCode) | opCode == "0")
                {
                    IzvestajKasira = KomandaFP(KodFp550.IzvestajKasira);
                }
                else
                {
				    if (Dld.Util.DldStr.IsNumeric(opCode)) {
					    if (int.Parse(opCode) > 8) {
						    opCode = Opcije.OperaterDefaultInt.ToString(CultureInfo.InvariantCulture);
					    } else {
						    opCode = int.Parse(opCode).ToString(CultureInfo.InvariantCulture);
					    }
				    } else {
					    opCode = Opcije.OperaterDefaultInt.ToString(CultureInfo.InvariantCulture);
				    }
				    dk = PodaciZa_Kasira(opCode);
                    if (dk == null)
                    { 
                        return "";
                    }

                    pare=Pare_u_danu();
                    // A zero cash amount is read once more after 500 ms.
                    if( pare != null && pare.Kes == 0)
				    {
					    System.Threading.Thread.Sleep( 500);
					    pare=Pare_u_danu();
				    }
                    OtvNefisk();
                    StampaSlobodnogTeksta( "**** Izvestaj kasira ****" );
                    StampaSlobodnogTeksta( "" );
                    opodgovor = dk.Name;
                    StampaSlobodnogTeksta( "Kasir: " + opodgovor );
                    StampaSlobodnogTeksta( "Broj blokova: " + dk.Receipts.ToString() );
                    StampaSlobodnogTeksta( "Broj prodaja: " + dk.TotalBr.ToString() );
                    StampaSlobodnogTeksta( FormatirajRed( "Ukupan pazar: ", dk.Total ));
                    StampaSlobodnogTeksta( FormatirajRed( "Popusti:(" + dk.DiscountBr.ToString() + ")", dk.Discount ));
                    StampaSlobodnogTeksta( FormatirajRed( "Storna: (" + dk.VoidBr.ToString() + ")", dk.Void ));
                    StampaSlobodnogTeksta( "" );
                    if( pare != null )
                    {
                        StampaSlobodnogTeksta( FormatirajRed( "GOTOVINA: " , pare.Kes ));
                        StampaSlobodnogTeksta( FormatirajRed( "Racun   : " , pare.Cek ));
                        StampaSlobodnogTeksta( FormatirajRed( "Kartice : " , pare.Debit ));
                        StampaSlobodnogTeksta( FormatirajRed( "Kredit  : " , pare.Kredit ));
                        StampaSlobodnogTeksta( "Fiskalni dan: " + pare.Zakljucenje );
                    }
                    StampaSlobodnogTeksta( "**** kraj izvestaja ****" );
                    ZatvNefisk();
                }
            }
            return IzvestajKasira;
        }

        /// <summary>
        /// Right-aligns the amount in a 30-column line by padding or cutting the label to 30 minus
        /// the amount's length. Example: "Popusti:(2)" and 15.5 give the label padded to 25
        /// characters followed by "15.50". The amount uses the current culture's decimal separator.
        /// </summary>
        private string FormatirajRed(string sTekst, double dIznos)
        {
            string sIznos = null;
            sIznos = dIznos.ToString("0.00");
            return DldStr.Left(DldStr.Left(sTekst.PadRight(30, ' '), 30), 30 - sIznos.Length) + sIznos;
        }


        /// <summary>
        /// Next closure number: the last daily report's closure plus one, e.g. "0123" gives 124,
        /// also stored in Opcije.Zakljucenje. Unparseable closure text gives and stores 0; a closed
        /// port, no report or an exception returns 0 without storing.
        /// </summary>
        public short GetZakljucenje()
        {
            short getZakljucenje=0;
    
            if( _comPort.IsOpen ) 
            {
                try
                {
                    ZadnjiDnevni z=ZadnjiDnevniIzvestaj();
                    if (z != null)
                    {
                        if( short.TryParse( z.Closure, out getZakljucenje ) ) getZakljucenje+= 1;
                        Opcije.Zakljucenje=getZakljucenje;
                    }
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            return getZakljucenje;
        }
	
        /// <summary>
        /// Reads the last document. GRESKAO results were already reported by KomandaFP, so only
        /// other GRESKA results raise an error event here, with code 0.
        /// </summary>
        public string ZadnjiDokument()
        {
            string ZadnjiDokument="";
            if( _comPort.IsOpen )
            {
                ZadnjiDokument=KomandaFP(KodFp550.ZadnjiDokument);
                if( !ZadnjiDokument.StartsWith( "GRESKAO" ) )
                {
                    if( ZadnjiDokument.StartsWith( "GRESKA" ))
                    {
                        PorukaGreska("Štampač Veaća grešku" ,0);
                    }
                }
            }
            return ZadnjiDokument;
        }

        /// <summary>
        /// Reads closure data for a number range chosen in the dialog; 0 and 0 gives null. A single
        /// number sends three requests with sub-options 1, 2 and 0; a range sends sub-options 5 and
        /// 4 with the end number. F, E or GRESKA replies give null with code 502. Tax fields from
        /// index 1 fill retInfo.Porez, first from iSub, whose tax sum becomes the total, then from
        /// the main reply; Closure is the single number, or 0 for a range.
        /// </summary>
        public DnevniIzvestaj InfoOZakljucenju()
        {
            string sOdgovor="";
            string Par1=null;
            string Par2=null;
            string iSub=null;
            DnevniIzvestaj retInfo=new DnevniIzvestaj();
            int iOd=0;
            int iDo=0;
            int ipom=0;
            if( _comPort.IsOpen )
            {
                FormaBrojevi(ref iOd, ref iDo);
                if( iOd == 0 & iDo == 0 )
                {
                    return null;
                }
                Par1=iOd.ToString();
                Par2=iDo.ToString();

                if( iOd == iDo )
                {
                    sOdgovor=KomandaFP(KodFp550.InfoOZakljucenju, Par1 + ",1" );
                    KomandaFP(KodFp550.InfoOZakljucenju, Par1 + ",2" );
                    iSub=KomandaFP( KodFp550.InfoOZakljucenju, Par1 + ",0" );
                    ipom=iOd;
                }
                else
                {
                    sOdgovor=KomandaFP( KodFp550.InfoOZakljucenju, Par1 + ",5," +Par2 );
                    iSub=KomandaFP(KodFp550.InfoOZakljucenju, Par1 + ",4," + Par2 );
                }
                if( sOdgovor == "F" | sOdgovor=="E" | Dld.Util.DldStr.Left( sOdgovor,6 )== "GRESKA" )
                {
                    PorukaGreska("Greska kod čitanja zaključivanja kase",502);
                    return null;
                }
                retInfo=new DnevniIzvestaj();
                string[] lokalPodaci=null;
                try
                {
                    lokalPodaci=iSub.Split(new char[] { ',' });
                    if(lokalPodaci.GetUpperBound(0)>0)
                    {
                        retInfo.Porez.Decimala=1;
                        retInfo.Porez.SetPorez(lokalPodaci, 1 );
                        retInfo.Total=retInfo.Porez.TaxSum;
                        retInfo.Closure=ipom.ToString();
                    }
                    lokalPodaci=sOdgovor.Split(new char[] { ',' });
                    if (lokalPodaci.GetUpperBound(0) > 0)
                    {
                        retInfo.Porez.Decimala = 1;
                        retInfo.Porez.SetPorez(lokalPodaci, 1);
                    }
                }
                catch (Exception)             {
                }
            }
            else 
                return retInfo;
            return retInfo;
                     
        }

        /// <summary>
        /// Opens a non-fiscal receipt. A reply of exactly two fields is judged by the second: 0 is
        /// success, 1 to 4 raise errors 301 to 304; any other reply counts as success. A closed
        /// port, or a second field outside 0 to 4, returns 0.
        /// </summary>
        public int OtvNefisk()
        {
            int OtvNefisk=0;
            if( _comPort.IsOpen )
            {
                string odgovor=KomandaFP( KodFp550.OtvoriNefiskalni );
                string[] delovi=null;
                delovi=odgovor.Split( new char[] { ',' } );
                if( delovi.GetUpperBound(0)==1 )
                {
                    switch( delovi[ 1 ] )
                    {
                        case "0":
                            OtvNefisk=1;
                            break;
                        case "1":
                            OtvNefisk=-1;
                            PorukaGreska("Fiskalna memorija nije formatirana", 301, KodFp550.OtvoriNefiskalni);
                            break;
                        case "2":
                            OtvNefisk=-1;
                            PorukaGreska("Otvoren je fiskalni blok. nije moguće štampati nefiskalni tekst", 302, KodFp550.OtvoriNefiskalni);
                            break;
                        case "3":
                            OtvNefisk=-1;
                            PorukaGreska("Nefiskalni blok je već otvoren. Nije moguće ponovo otvoriti nefiskalni blok.", 303, KodFp550.OtvoriNefiskalni);
                            break;
                        case "4":
                            OtvNefisk=-1;
                            PorukaGreska("Status komunikacije nije dobar.", 304, KodFp550.OtvoriNefiskalni);
                            break;
                    }
                }
                else
                {
                    OtvNefisk=1;
                }
            }
            return OtvNefisk;
        }

        /// <summary>
        /// Sends ZatvNefisk without parsing the reply; 1 sent, 0 closed.
        /// </summary>
        public int ZatvNefisk()
        {
            int ZatvNefisk=0;
            if( _comPort.IsOpen )
            {
                KomandaFP( KodFp550.ZatvNefisk, "", false );
                ZatvNefisk=1;
            }
            else
            {
                return 0;
            }
            return ZatvNefisk;
        }

        /// <summary>
        /// Prints one free-text line and waits 35 ms; IzvestajKasira calls it between OtvNefisk and
        /// ZatvNefisk. Failures are swallowed.
        /// </summary>
        public void StampaSlobodnogTeksta(string tekst)
        {
            if( _comPort.IsOpen )
            {
                try
                {
                    KomandaFP( KodFp550.StampaSlobodnogTeksta, tekst, false );
                    System.Threading.Thread.Sleep( 35 );
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Fiscal counterpart of StampaSlobodnogTeksta, without the pause after sending.
        /// </summary>
        public void StampaSlobodnogFiskalnogTeksta(string tekst)
        {
            if( _comPort.IsOpen )
            {
                try
                {
                    KomandaFP( KodFp550.StampaSlobodnogFiskalnogTeksta, tekst, false );
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// With two or more fields, field 0 becomes Logical and field 1 Psihical; a closed port
        /// gives an empty object.
        /// </summary>
        public JosDnevnih Jos_dnevnih()
        {	
		    JosDnevnih Jos_dnevnih=null;
            string sOdgovor= string.Empty;
            if( _comPort.IsOpen )
            {
                sOdgovor = KomandaFP( KodFp550.JosDnevnih );
            }
		    Jos_dnevnih=new JosDnevnih();
		    string[] lokalPodaci=null;
            lokalPodaci=sOdgovor.Split(new char[] { ',' });
            if (lokalPodaci.GetUpperBound(0) > 0)
            {
			    Jos_dnevnih.Logical = lokalPodaci[ 0 ];
			    Jos_dnevnih.Psihical = lokalPodaci[ 1 ];
		    }
            return Jos_dnevnih;
        }

        /// <summary>
        /// Refreshes _statusFp with UzmiStatus "W", trying up to three times while the reply is
        /// empty. A GRESKA reply starts a fresh status with the syntax or general error flag and
        /// decodes the reply's tail; any other reply is decoded directly. Three empty replies, or a
        /// closed port, give a synthetic status with syntax error, general error and bit13 set.
        /// </summary>
        public StatusBits Uzmi_status()
		{
		    string pok=string.Empty;
		    int vratiBrojac=0;
		    do 
            {
			    if( _comPort.IsOpen) 
			    {
				    pok="" + KomandaFP(KodFp550.UzmiStatus, "W");
			    }
			    if( pok.StartsWith("GRESKA") ) 
			    {
				    _statusFp=null;
				    _statusFp=new StatusBits();
				    if( pok.StartsWith("GRESKAS") ) {
				        _statusFp.SintaksnaGreska=true;
				    } else {
				        _statusFp.OpstaGreska=true;
				    }
				    // DajStatus overwrites the flag set just above from the decoded bits; that
				    // flag survives only when decoding fails before the flags are assigned.
				    try
				    {
					    DajStatus( pok);
				    }
				    catch (Exception) {
					    _statusFp=null;
					    _statusFp=new StatusBits();
					    _statusFp.SintaksnaGreska=true;
					    _statusFp.OpstaGreska=true;
					    _statusFp.bit13=true;
				    }
		            return _statusFp;
                }
                if( !string.IsNullOrEmpty(pok)) {
  				    DajStatus( pok);
                    return _statusFp;
                }
			    vratiBrojac++;
            }
            while (vratiBrojac < 3);
            _statusFp=null;
            _statusFp=new StatusBits();
            _statusFp.SintaksnaGreska=true;
            _statusFp.OpstaGreska=true;
            _statusFp.bit13=true;
            return _statusFp;
		}

        /// <summary>
        /// Reads the current fiscal transaction with "T", retrying once on an empty reply. Fields:
        /// open flag, item count, amount in hundredths and, when present, tendered amount in
        /// hundredths, e.g. "1,3,12345,20000" gives 123.45 and 200.00. A parse failure keeps the
        /// values set before it.
        /// </summary>
        public StatusFiskTrans Status_fisk_transakcije()
        {
            StatusFiskTrans Status_fisk_transakcije=null;

            string sOdgovor="";
            Status_fisk_transakcije=new StatusFiskTrans();
            if( _comPort.IsOpen )
            {
                sOdgovor=KomandaFP( KodFp550.StatFiskTrans, "T" );
                if( string.IsNullOrEmpty(sOdgovor ) )
                {
                    sOdgovor=KomandaFP( KodFp550.StatFiskTrans, "T" );
                }
                string[] lokalPodaci=null;
                lokalPodaci=sOdgovor.Split(new char[] { ',' });
                if( lokalPodaci.GetUpperBound(0)>0 )
                {
                    try
                    {
                        Status_fisk_transakcije.Otvoren=lokalPodaci[ 0 ];
                        Status_fisk_transakcije.Items=int.Parse( lokalPodaci[ 1 ] );
                        Status_fisk_transakcije.Amount=double.Parse( lokalPodaci[ 2 ] ) / 100;
                        if( lokalPodaci.GetUpperBound(0) >2 )
                        {
                            Status_fisk_transakcije.Tender=double.Parse( lokalPodaci[ 3 ] ) / 100;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return Status_fisk_transakcije;
        }

        //Stampanje Dijagnostike
        public int StampajDijagnostiku()
        {
            // 0 when sent, -2 if sending throws, -1 when the port is closed.
            int StampajDijagnostiku=0;
            if( _comPort.IsOpen )
            {
                try
                {
                    KomandaFP( KodFp550.StampajDiajgnostiku, "", false );
                    StampajDijagnostiku=0;
                }
                catch (Exception)
                {
                    StampajDijagnostiku=-2;
                }
            }
            else
            {
                return -1;
            }
            return StampajDijagnostiku;
        }

        /// <summary>
        /// Reads diagnostic fields into DiagInform: firmware, checksum, switches, country and
        /// serial number, plus the fiscal mode when there are exactly six fields. It also refreshes
        /// the cached serial and fiscal memory numbers.
        /// </summary>
        public DiagInform Diag_Inform()
        {
		    DiagInform Diag_Inform=null;
            string sOdgovor=string.Empty;
            if( _comPort.IsOpen )
            {
                sOdgovor = KomandaFP(KodFp550.Diaginform , "1");
            }
		    Diag_Inform=new DiagInform();
            string[] podaci=null;
            podaci=sOdgovor.Split(new char[] { ',' });
            if (podaci.GetUpperBound(0) > 0)
            {
                Diag_Inform.FwRev=podaci[0];
                Diag_Inform.Chk=podaci[1];
                Diag_Inform.Switches=podaci[2];
                Diag_Inform.Country=podaci[3];
                Diag_Inform.SerialNumber=podaci[4];

                if( podaci.Length==6 )
			    {
				    Diag_Inform.FiscalMode=podaci[5];
				    _fpFmBroj=podaci[5];
			    }
                _fpSerijskiBroj=podaci[4];
            }
            return Diag_Inform;
        }

        /// <summary>
        /// Sends SeciPapir without parsing the reply; 1 sent, 0 closed.
        /// </summary>
        public int SeciPapir()
        {
            int SeciPapir=0;
            if( _comPort.IsOpen )
            {
                KomandaFP( KodFp550.SeciPapir, "", false );
                SeciPapir=1;
            }
            return SeciPapir;
        }

        /// <summary>
        /// Reads the last document first, then asks for a duplicate with "1". Returns 0 whatever
        /// the printer answers; -1 only for a closed port or an exception.
        /// </summary>
        public int DuplikatRacuna()
        {
            int iret=0;
            try
            {
                if( _comPort.IsOpen )
                {
                    ZadnjiDokument();
                    KomandaFP(KodFp550.Duplikat,"1");
                }
                else
                {
                    iret=-1;
                }
            }
            catch (Exception)
            {
                iret=-1;
            }
            return iret;
        }

        /// <summary>
        /// Shows FormPoreskeStope modally, bound to this instance, and disposes it afterwards.
        /// </summary>
        public void PoreskeStopePostavi()
        {
            FormPoreskeStope f1=new FormPoreskeStope{ Kasa1=this };
            f1.ShowDialog();
            f1.Dispose();
        }

        /// <summary>
        /// Reads the current rates only to count their fields, then sends the six new rates A to F
        /// in FormatZaFP form. It pads with "00.00" for a seventh field when the printer reports
        /// more than six, and an eighth when more than seven. True only on a plain "P" reply.
        /// </summary>
        public bool PostaviStope(TrenPorez clsNoveStope)
        {
		    bool PostaviStope=false;
		    string sOdgovor=null;
		    try
		    {
			    if (_comPort.IsOpen)
			    {
				    int iSub=KomandaFP(KodFp550.TrenPorez).Split(new char[] {','}).Length;
				    sOdgovor = "";
				    sOdgovor +=DldStr.FormatZaFP(clsNoveStope.TaxA) + ",";
				    sOdgovor +=DldStr.FormatZaFP(clsNoveStope.TaxB) + ",";
				    sOdgovor +=DldStr.FormatZaFP(clsNoveStope.TaxC) + ",";
				    sOdgovor +=DldStr.FormatZaFP(clsNoveStope.TaxD) + ",";
				    sOdgovor +=DldStr.FormatZaFP(clsNoveStope.TaxE) + ",";
				    sOdgovor +=DldStr.FormatZaFP(clsNoveStope.TaxF);
				    if (iSub>6)  sOdgovor+= ",00.00";
				    if (iSub>7) sOdgovor += ",00.00";

                    PostaviStope = KomandaFP(KodFp550.PostaviPorezStope, sOdgovor) == "P";
			    }
		    }
		    catch (Exception)
		    {
			    PostaviStope=false;
		    }
		    return PostaviStope;
	    }


        /// <summary>
        /// Same command as IspisSvihArtikala with the given type; 1 sent, 0 closed.
        /// </summary>
        public int ProdanoUDanu( string Tip)
        {
            int StampajProdanoUDanu=0;
            if( _comPort.IsOpen)
            {
                KomandaFP( KodFp550.IspisSvihArtikala, Tip, false );
                StampajProdanoUDanu=1;
            }
            return StampajProdanoUDanu;
        }

        /// <summary>
        /// Same request as IspisPeriodicnogIzvjestaja, without the exception handling.
        /// </summary>
        public int PerFiskalni(DateTime ODDatuma, DateTime DODatuma)
        {
            int iret=0;
            string sOdDatuma="010109";
            string sDoDatuma="010109";
            if( _comPort.IsOpen)
            {
                sOdDatuma=ODDatuma.ToString( "ddMMyy");
                sDoDatuma=DODatuma.ToString( "ddMMyy" );
                KomandaFP( KodFp550.ProdajaPoDatumuDetaljni, sOdDatuma + "," + sDoDatuma, false );
                iret=1;
            }
            return iret;
        }

        /// <summary>
        /// Sends Porstope with both dates as ddMMyy and waits for the reply; returns 1 when sent, 0
        /// when closed.
        /// </summary>
        public int PorStope(DateTime ODDatuma, DateTime DODatuma, string sOdgovor)
        {
            int iret=0;
            string sOdDatuma="010109";
            string sDoDatuma="010109";
            if( _comPort.IsOpen)
            {
                sOdDatuma=ODDatuma.ToString( "ddMMyy");
                sDoDatuma=DODatuma.ToString( "ddMMyy" );
                sOdgovor=KomandaFP( KodFp550.Porstope, sOdDatuma + "," + sDoDatuma );
                iret=1;
            }
            return iret;
        }

        /// <summary>
        /// Returns the reply text before its first comma.
        /// </summary>
        public string PIBUzmi()
        {
		    string PIBUzmi="";
		    int iUvucenPIB=0;
            if( _comPort.IsOpen )
            {
                PIBUzmi=KomandaFP(KodFp550.PibUzmi,"");
            }
            iUvucenPIB=Dld.Util.DldStr.InStr( 1,PIBUzmi,"," );
            PIBUzmi=Dld.Util.DldStr.Left( PIBUzmi, iUvucenPIB - 1 );
            return PIBUzmi;
        }

        /// <summary>
        /// Sends the number followed by a comma; 1 on "P", -1 on any other reply, 0 when closed.
        /// </summary>
        public int PIBZadaj(string sPib)
        {
            int PIBZadaj=0;
            if( _comPort.IsOpen )
            {
                if( KomandaFP( KodFp550.PibZadaj, sPib + "," ) == "P")
                {
                    PIBZadaj=1;
                }
                else
                {
                    PIBZadaj=-1;
                }
            }
            return PIBZadaj;
        }

        /// <summary>
        /// Reads the current receipt: field 0 into CanVd and tax fields from index 1. More than
        /// eight fields sets Inv and InvNmb to "0"; a closed port gives an empty object.
        /// </summary>
        public TekuciIsecak TekuciBon()
        {
            TekuciIsecak TekuciBon=null;
            string sOdgovor="";
            if( _comPort.IsOpen )
            {
                sOdgovor=KomandaFP(KodFp550.TekuciIsecak,"");
            }
            TekuciBon=new TekuciIsecak();
            string[] lokalPodaci=null;
            lokalPodaci=sOdgovor.Split(new char[] { ',' });
            if (lokalPodaci.GetUpperBound(0) > 0)
            {
			    TekuciBon.CanVd = lokalPodaci[0];
			    TekuciBon.Porez.SetPorez(lokalPodaci,1);
			    if (lokalPodaci.GetUpperBound(0)>7) {
                    TekuciBon.Inv = "0";
                    TekuciBon.InvNmb = "0";
			    }
            }
            return TekuciBon;
        }

        /// <summary>
        /// Reads the day's money: cash, credit, debit and check in hundredths, e.g. "123450" gives
        /// 1234.50. The closure and count come from fields 4 and 5, or from fields 9 and 10 when
        /// _fp1000 is set.
        /// </summary>
        public PareUDanu Pare_u_danu()
        {
            PareUDanu Pare_u_danu=null;
            string sOdgovor="";

            if( _comPort.IsOpen )
            {
                sOdgovor=KomandaFP(KodFp550.PareUDanu, "", true );
            }

            string[] lokalPodaci=null;
            lokalPodaci=sOdgovor.Split(new char[] { ',' });
            Pare_u_danu=new PareUDanu();
            if (lokalPodaci.GetUpperBound(0) > 0)
            {
                if( !_fp1000 )
                {
                    Pare_u_danu.Kes=Dld.Util.DldStr.Val(lokalPodaci[0]) / 100;
                    Pare_u_danu.Kredit=Dld.Util.DldStr.Val(lokalPodaci[1]) / 100;
                    Pare_u_danu.Debit=Dld.Util.DldStr.Val(lokalPodaci[2]) / 100;
                    Pare_u_danu.Cek=Dld.Util.DldStr.Val(lokalPodaci[3]) / 100;
                    Pare_u_danu.Zakljucenje=lokalPodaci[4];
                    Pare_u_danu.Broj=int.Parse(lokalPodaci[5]);
                }
                else
                {
                    Pare_u_danu.Kes=Dld.Util.DldStr.Val(lokalPodaci[0]) / 100;
                    Pare_u_danu.Kredit=Dld.Util.DldStr.Val(lokalPodaci[1]) / 100;
                    Pare_u_danu.Debit=Dld.Util.DldStr.Val(lokalPodaci[2]) / 100;
                    Pare_u_danu.Cek=Dld.Util.DldStr.Val(lokalPodaci[3]) / 100;
                    Pare_u_danu.Zakljucenje=lokalPodaci[9];
                    Pare_u_danu.Broj=int.Parse(lokalPodaci[10]);
                }
            }
            return Pare_u_danu;
        }

        /// <summary>
        /// Amounts in hundredths; Zrate keeps the divided value as text in the current culture.
        /// </summary>
        public NaplateUDanu Naplate_u_danu()
        {
            NaplateUDanu Naplate_u_danu=null;
            string sOdgovor="";
            if( _comPort.IsOpen )
            {
                sOdgovor=KomandaFP(KodFp550.NaplateUdanu);
            }
            Naplate_u_danu=new NaplateUDanu();
            string[] part=null;
            part=sOdgovor.Split(new char[] { ',' });
		    if (part.GetUpperBound(0) > 0)
            {
                Naplate_u_danu.Zrate = (double.Parse(part[0]) / 100).ToString();
			    Naplate_u_danu.NegTotal=double.Parse(part[1]) / 100;
			    Naplate_u_danu.NotPaid=double.Parse(part[2]) / 100;
			    Naplate_u_danu.FiscReceipt=int.Parse(part[3]);
			    Naplate_u_danu.AllReceipt=int.Parse(part[4]);
            }
            return Naplate_u_danu;
        }

        /// <summary>
        /// Field 0 in hundredths goes to Zrate, tax fields start at index 1.
        /// </summary>
        public PoreziUDanu Porezi_u_danu()
        {
            PoreziUDanu Porezi_u_danu=null;
            string sOdgovor="";
            if( _comPort.IsOpen)
            {
                sOdgovor=KomandaFP(KodFp550.PoreziuDanu);
            }
            Porezi_u_danu=new PoreziUDanu();
            string[] idel=null;
            idel=sOdgovor.Split(new char[] { ',' });
            if (idel.GetUpperBound(0) > 0)
            {
                Porezi_u_danu.Zrate=Dld.Util.DldStr.Val(idel[0]) / 100;
                Porezi_u_danu.Porez.SetPorez(idel, 1);
            }
            return Porezi_u_danu;
        }

        /// <summary>
        /// Reads the last daily report after a 35 ms pause. GRESKA gives null with an error, F an
        /// empty object, and a leading P switches _fp1000 on with the closure taken from after it.
        /// By field count: four fields carry tax, total and a ddMMyy date; ten fields carry taxes
        /// from index 1, whose sum is the total, and today's date; others carry the total in
        /// hundredths, taxes from index 2 and a ddMMyy date in field 10, read as dd.MM.20yy.
        /// </summary>
        public ZadnjiDnevni ZadnjiDnevniIzvestaj()
        {
            ZadnjiDnevni ZadnjiDnevniIzvestaj=null;
            string sOdgovor=null;

            if( _comPort.IsOpen )
            {
                System.Threading.Thread.Sleep(35);
                sOdgovor=KomandaFP(KodFp550.Zadnjidnevni,"",true);

                if( sOdgovor.StartsWith( "GRESKA" ))
                {
                    PorukaGreska("Greška ",0, KodFp550.Zadnjidnevni);
                    return null;
                }

                ZadnjiDnevniIzvestaj=new ZadnjiDnevni();
                string[] part=null;
                part=sOdgovor.Split(new char[] { ',' });
                if( part.GetUpperBound(0)>0)
                {
                    if( part[0].StartsWith( "F" ))
                    {
                        return ZadnjiDnevniIzvestaj;
                    }
                    else if( part[0].StartsWith( "P" ))
                    {
                        // From here on _fp1000 stays set for this object, changing how later
                        // article and money replies are parsed.
                        _fp1000=true;
                        //Zakljucenje FP1000 4 cifre
                        ZadnjiDnevniIzvestaj.Closure=part[0].Substring( 1, 4 );
                    }
                    else
                    {
                        ZadnjiDnevniIzvestaj.Closure=part[0];
                    }
				    // Four fields: the total is taken without dividing by 100, and the date is
				    // rebuilt as dd.MM.yy before IsDate checks it.
				    if (part.GetUpperBound(0)==3)
                    {
					    ZadnjiDnevniIzvestaj.TaxX=DldStr.Val(part[1]);
					    ZadnjiDnevniIzvestaj.Total=DldStr.Val(part[2]);
					    if (DldStr.IsDate( DldStr.Left(part[3],2) + "." + DldStr.Mid(part[3],3,2) +  "." + DldStr.Right(part[3],2)))
					    {
						    ZadnjiDnevniIzvestaj.Datum=DateValue(DldStr.Left(part[3],2) + "." + DldStr.Mid(part[3],3,2) +  "." + DldStr.Right(part[3],2));
					    }
                    }
                    else if( part.GetUpperBound(0)==9 )
                    {
                        ZadnjiDnevniIzvestaj.Datum=DateTime.Now;
                        ZadnjiDnevniIzvestaj.Porez.SetPorez(part,1);
                        ZadnjiDnevniIzvestaj.Total=ZadnjiDnevniIzvestaj.Porez.TaxSum;
                    }
                    else
                    {
                        ZadnjiDnevniIzvestaj.Total=DldStr.Val(part[ 1 ]) / 100;
                        ZadnjiDnevniIzvestaj.Porez.SetPorez(part, 2 );
                        // A zero total falls back to the sum of the tax fields.
                        if(ZadnjiDnevniIzvestaj.Total == 0)
                        {
                            ZadnjiDnevniIzvestaj.Total=ZadnjiDnevniIzvestaj.Porez.TaxSum;
                        }
                        if (Dld.Util.DldStr.IsDate(part[10].Substring(0,2) + "."
                            + part[10].Substring(2, 2) + ".20"
                            + part[10].Substring(4, 2)))
                        {
                            ZadnjiDnevniIzvestaj.Datum=DateValue(part[10].Substring(0, 2) + "."
                                + part[10].Substring(2, 2) + ".20"
                                + part[10].Substring(4, 2));
                        }
                        else
                        {
                            ZadnjiDnevniIzvestaj.Datum=System.DateTime.Now.Date;
                        }
                    }
                }
            }
            else
            {
                return null;
            }
            return ZadnjiDnevniIzvestaj;

	    }

        /// <summary>
        /// TryParse in the current culture; on failure it returns DateTime.MinValue.
        /// </summary>
        private DateTime DateValue(string p)
        {
            DateTime red;
            DateTime.TryParse(p, out red);
            return red;
        }

        /// <summary>
        /// Turns numeric sale data into the text form. PLU 0 is refused with -1. A negative
        /// quantity becomes a "-" sign and its absolute value, e.g. -2.5 gives "-" and "2.500"; a
        /// zero quantity stays empty and becomes 1 in the text overload. Price and discount are
        /// sent only when positive.
        /// </summary>
        public int ProdajUzPrikaz(int Plu, decimal kolicina, decimal Cena, decimal Popust)
        {

            if (Plu == 0) return -1;
            string sPLU = Plu.ToString();
            string znak = "";
            string sKol="";
            string sCena = "";
            string sPopust = "";

            if (kolicina < 0)
            {
                znak = "-";
                sKol = (kolicina * -1).ToString("0.000");
                sKol = sKol.Replace(",", ".");
            }
            else if (kolicina > 0)
            {
                sKol = kolicina.ToString("0.000");
                sKol = sKol.Replace(",", ".");
            }

            if (Cena > 0)
            {
                sCena = DldStr.FormatZaFP(Cena);
            }

            if (Popust > 0)
            {
                sPopust = DldStr.FormatZaFP(Popust,"0");
            }

            return ProdajUzPrikaz(znak, sPLU, sKol, sCena, sPopust,"","");
        }

        /// <summary>
        /// Maps the sale result: "-1" gives -1, a GRESKA string or an exception gives -2, and
        /// anything else, including an empty reply, gives 0. A closed port also returns 0.
        /// </summary>
        public int ProdajUzPrikaz(string znak, string Plu, string kolicina,
            string Cena, string Popust, string diskontA, string Dodatak)
        {
            int ProdajUzPrikaz=0;
            string odgovor="";
            try
            {
                if( !Dld.Util.DldStr.IsNumeric(kolicina)) kolicina="1";
                if( _comPort.IsOpen )
                {
                    // Popust is passed as the discount and Dodatak as the surcharge.
                    odgovor=Prodaj1( Plu, Cena, kolicina, znak, Popust, Dodatak, false );
                    if( string.IsNullOrEmpty( odgovor ) )
                    {
                        ProdajUzPrikaz=0;
                    }
                    else if( odgovor=="-1" )
                    {
                        ProdajUzPrikaz=-1;
                    }
                    else if( odgovor.StartsWith("GRESKA"))
                    {
                        ProdajUzPrikaz=-2;
                    }
                    else
                    {
                        ProdajUzPrikaz=0;
                    }
                }
            }
            catch (Exception)
            {
                ProdajUzPrikaz=-2;
            }
            return ProdajUzPrikaz;
        }

        /// <summary>
        /// Defines an article with the price written with two decimals and a dot; returns
        /// ArtikalDefin's result, or -1 for a closed port.
        /// </summary>
        public int DodajArtikal(string sPlu, string sNaziv, string sTarifa, double dCena, double dZaliha)
        {
            int DodajArtikal;
            if( _comPort.IsOpen )
            {
                DodajArtikal=ArtikalDefin( sTarifa, sPlu, dCena.ToString( "#0.00" ).Replace( ",", "." ), sNaziv, dZaliha.ToString() );
            }
            else
            {
                DodajArtikal=-1;
            }
            return DodajArtikal;
        }

        /// <summary>
        /// No discount and no extra text lines.
        /// </summary>
        public int ZatvoriRacunSaPlacanjem( double dIznos,ref Placanje tPlacanje)
        {
            return ZatvoriRacunSaPlacanjem( dIznos, ref tPlacanje, 0, "","");
        }
	    /// <summary>
	    /// Pays and closes the open fiscal receipt. When the cash amount equals the receipt amount
	    /// one payment command is sent; otherwise each non-zero payment kind goes separately. The
	    /// reply letter decides: F fails with -1, R means change is due, and D means part is still
	    /// unpaid, which is then paid in cash. Before closing, any gap between the printer's open
	    /// amount and tPlacanje.Ukupno is also paid in cash. Returns 0 unless a judged payment
	    /// reply starts with F.
	    /// </summary>
	    public int ZatvoriRacunSaPlacanjem( double dIznos, ref Placanje tPlacanje, double dPopust, string tekst1, string tekst2)
	    {
            int ZatvoriRacunSaPlacanjem=0;
		    double ukupno=0;
            double kes=0;
		    string VrsnaPlacanja=null;
		    tekst1=NazivKasa( tekst1 );
		    tekst2=NazivKasa( tekst2 );
		
		    // Payment letters: P cash, C check, N credit, D card; when several are set, the last
		    // one assigned in this order wins.
		    if( tPlacanje.Kes > 0)
		    {
			    VrsnaPlacanja="P";
			    kes=tPlacanje.Kes;
		    }
		    if( tPlacanje.Cek > 0)
		    {
			    VrsnaPlacanja="C";
			    ukupno += tPlacanje.Cek;
		    }
		    if( tPlacanje.Kredit > 0)
		    {
			    VrsnaPlacanja="N";
			    ukupno += tPlacanje.Kredit;
		    }
		    if( tPlacanje.Kartica > 0)
		    {
			    VrsnaPlacanja="D";
			    ukupno += tPlacanje.Kartica;
		    }
		    if( _comPort.IsOpen)
		    {
			    string sOdgovor=null;
			    // Cash-only path: the cash equals the receipt amount to within double.Epsilon.
			    if( Math.Abs(kes-dIznos) < double.Epsilon )
			    {
                    double kusur;
				    if( tekst1.Length + tekst2.Length > 0 )
				    {
					    // Text lines go before the payment: up to 25 characters of tekst1, a
					    // newline and up to 25 of tekst2 when given, then a tab.
					    sOdgovor=DldStr.Left( tekst1, 25 ) + (!string.IsNullOrEmpty( tekst2 )? "\n"+DldStr.Left( tekst2, 25 ): "")+ "\t";
				    }
				    else
				    {
					    sOdgovor=String.Empty+(!string.IsNullOrEmpty(tekst2) ? "\n"+DldStr.Left(tekst2,25):"")+ "\t";
				    }

				    sOdgovor=NazivKasa( sOdgovor );
				    sOdgovor=sOdgovor + VrsnaPlacanja + DldStr.FormatZaFP( dIznos );
                    sOdgovor=KomandaFP( KodFp550.Placanje, sOdgovor );
                    VrsnaPlacanja="";
				    // A GRESKAS result ends with eleven characters, a reply letter and ten digits;
				    // otherwise the first character is the letter and the rest the amount.
				    if( !string.IsNullOrEmpty(sOdgovor) && sOdgovor.Length>=9 && DldStr.Left( sOdgovor, 9 ) == "GRESKAS $")
				    {
					    sOdgovor=DldStr.Right( sOdgovor, 11 );
					    VrsnaPlacanja=DldStr.Left( sOdgovor, 1 );
				    }
				    else if( !string.IsNullOrEmpty(sOdgovor))
				    {
					    VrsnaPlacanja=DldStr.Left( sOdgovor, 1 );
					    sOdgovor=DldStr.Right( sOdgovor, sOdgovor.Length - 1 );
				    }
				    if( VrsnaPlacanja.Equals("F"))
				    {
					    ZatvoriRacunSaPlacanjem=-1;
                        return ZatvoriRacunSaPlacanjem;
				    }
				    else if( VrsnaPlacanja.Equals("R") )
				    {
					    kusur=DldStr.Val(DldStr.Mid( sOdgovor, 1, 10 ))/100;
				    }
				    else if( VrsnaPlacanja.Equals("D") )
				    {
					    // D: the first ten digits are the amount still due in hundredths, e.g.
					    // "0000001250" is 12.50, which is paid at once in cash and added to
					    // tPlacanje.Kes.
					    kusur = DldStr.Val(DldStr.Mid(sOdgovor, 1, 10)) / 100;
                        if (Math.Abs(kusur-0)>double.Epsilon)
                        {
	                        sOdgovor="\tP"+ kusur.ToString("0.00").Replace(",",".");
	                        sOdgovor=KomandaFP(KodFp550.Placanje, sOdgovor );
	                        tPlacanje.Kes += kusur;
                        }
				    }
			    }
			    else
			    {
				    // Mixed path: check, card, credit and cash are each sent as a separate command
				    // in that order, the text lines going with the first and a tab prefix with the
				    // later ones; the letters come from the Paid properties of Placanje.
				    if( tekst1.Length + tekst2.Length > 0 )
				    {
					    sOdgovor=DldStr.Left( tekst1,25 ) + (!string.IsNullOrEmpty( tekst2 ) ? "\n"+DldStr.Left( tekst2,25 ) : "")+ "\t";
				    }
				    else
				    {
					    sOdgovor=String.Empty + (!string.IsNullOrEmpty(tekst2) ? "\n"+DldStr.Left(tekst2,25):"")+ "\t";
				    }
				    string bafer = "";
				    if( tPlacanje.Cek > 0 ) 
				    {
					    log.Info( String.Format("Plaćanje na račun {0}", tPlacanje.PaidCek));
					    sOdgovor=sOdgovor + tPlacanje.PaidCek + DldStr.FormatZaFP( tPlacanje.Cek );
					    bafer=KomandaFP( KodFp550.Placanje, sOdgovor );
					    sOdgovor="\t";
				    }
				    if( tPlacanje.Kartica > 0 )
				    {
					    sOdgovor=sOdgovor + tPlacanje.PaidKartica + DldStr.FormatZaFP( tPlacanje.Kartica );
					    bafer=KomandaFP( KodFp550.Placanje, sOdgovor );
					    sOdgovor="\t";
				    }
				    if( tPlacanje.Kredit > 0 )
				    {
					    sOdgovor=sOdgovor + tPlacanje.PaidKredit + DldStr.FormatZaFP( tPlacanje.Kredit );
					    bafer=KomandaFP( KodFp550.Placanje, sOdgovor );
					    sOdgovor="\t";
				    }
				    if( tPlacanje.Kes > 0 )
				    {
					    sOdgovor=sOdgovor + tPlacanje.PaidKes + DldStr.FormatZaFP( tPlacanje.Kes );
					    bafer=KomandaFP( KodFp550.Placanje, sOdgovor );
					    sOdgovor="\t";
				    }
				    // Only the last payment reply is judged.
				    sOdgovor=bafer;
				    log.Info( "Plaćanje vraća odgovor: " + bafer );
				    VrsnaPlacanja=DldStr.Left( bafer,1 );
				    sOdgovor=DldStr.Right( sOdgovor,sOdgovor.Length - 1 );
				    if( VrsnaPlacanja=="F" )
				    {
					    log.Info( "Greška kod plaćanja štampač vraća F" );
					    ZatvoriRacunSaPlacanjem=-1;
					    return ZatvoriRacunSaPlacanjem;
				    }
				    else if( VrsnaPlacanja=="R" )
				    {
					    kes=DldStr.Val( DldStr.Mid( sOdgovor, 1,10 ) ) / 100;
				    }
				    else if( VrsnaPlacanja=="D" )
				    {
					    try
					    {
						    kes=DldStr.Val(DldStr.Mid( sOdgovor, 1, 10 ))/100;
					    }
					    catch (Exception ex)
					    {
						    log.Error( "neispravan iznos kusura dodat kusur 1", ex);
						    // An unreadable remaining amount is paid as 0.50 in cash.
						    kes=0.50;
					    }
					    log.Info( String.Format("Plaćeno manje od iznosa računa {0} kusur izračunat: {1}" , dIznos, kes));
					    if( kes > 0 )
					    {
						    if( tPlacanje.Cek > 0 )
						    {
							    sOdgovor="\tP" + DldStr.FormatZaFP( kes);
							    tPlacanje.Kes += kes;
						    }
						    else
						    {
							    sOdgovor="\tP" + DldStr.FormatZaFP( kes);
							    tPlacanje.Kes += kes;
						    }
						    sOdgovor=KomandaFP( KodFp550.Placanje, sOdgovor );
					    }
				    }
			    }
                // Top-up: if the printer's open amount is above what tPlacanje says was paid, the
                // difference goes in as cash before closing.
                StatusFiskTrans fisk_trans=Status_fisk_transakcije();
                if (tPlacanje.Ukupno < fisk_trans.Amount)
                {
                    kes = fisk_trans.Amount - tPlacanje.Ukupno;
                    sOdgovor = "\tP" + DldStr.FormatZaFP(kes);
                    sOdgovor=KomandaFP( KodFp550.Placanje, sOdgovor );
                }
                // Close reply: field 0 goes to ZatvorenRacun.AllReceipt and field 1, or "0000", to
                // FiscReceipt; a reply of one character or less sets both to "0000" and keeps the
                // reply in Greska.
                sOdgovor=KomandaFP(KodFp550.ZatvoriRacun);
			    string[] ngo=null;
			    if( sOdgovor.Length > 1 )
			    {
				    ngo=sOdgovor.Split( new char[] {','} );
				    ZatvorenRacun.AllReceipt=ngo[0];
				    if( ngo.Length >= 2 )
				    {
					    ZatvorenRacun.FiscReceipt=ngo[1];
				    }
				    else
				    {
					    ZatvorenRacun.FiscReceipt="0000";
				    }
				    ZatvorenRacun.Greska=null;
			    }
			    else
			    {
				    ZatvorenRacun.AllReceipt="0000";
				    ZatvorenRacun.FiscReceipt="0000";
                    ZatvorenRacun.Greska = sOdgovor;
			    }
		    }
            return ZatvoriRacunSaPlacanjem;
	    }

        /// <summary>
        /// The items go to this printer one by one (KasaBlokFP); the whole receipt is closed here with
        /// the block's payments.
        /// </summary>
        public bool ZatvoriRacunSaPlacanjem(double dIznos, KasaBlokFP kasaBlokFP)
        {
            // Decimal block amounts become doubles in the Placanje.
            Placanje placanje = new Placanje { Kes = (double)kasaBlokFP.Gotovina, Cek = (double)kasaBlokFP.Racun,
                Kartica = (double)kasaBlokFP.Kartica, Kredit = (double)kasaBlokFP.Kredit };
            return ZatvoriRacunSaPlacanjem(dIznos, ref placanje) >= 0;
        }

	    /// <summary>
	    /// Summary print for a number range chosen in the dialog. The reply is drained without
	    /// parsing, so the result 0 or 1 follows the status flags cached from earlier commands; 0
	    /// also for a cancelled dialog, -1 on an exception.
	    /// </summary>
	    public int ProdajaPoBrojuZbirni()
	    {
            int ProdajaPoBrojuZbirni=0;
            int lOdBroja=0;
            int lDoBroja=0;
            try
            {
                if( _comPort.IsOpen)
                {
                    FormaBrojevi(ref lOdBroja, ref lDoBroja);
                    if( lOdBroja == 0 | lDoBroja == 0 )
                    {
                        return ProdajaPoBrojuZbirni;
                    }
                    KomandaFP(KodFp550.ProdajaPoBrojuZbirni ,  Dld.Util.DldStr.LTrim( Dld.Util.DldStr.Str(lOdBroja)) +  "," + Dld.Util.DldStr.LTrim( Dld.Util.DldStr.Str(lDoBroja)), false );
                    if( _statusFp.KomandaNijeDozvoljenauFiskModu | _statusFp.OpstaGreska ) 
	                {
                        ProdajaPoBrojuZbirni=0;
                    }
                    else
	                {
                        ProdajaPoBrojuZbirni=1;
                    }
                }
            }
            catch (Exception)
            {
                ProdajaPoBrojuZbirni=-1;
            }
            return ProdajaPoBrojuZbirni;
        }

        /// <summary>
        /// Runs IzvestajKasira for the operator; returns 1 when the port is open, whatever the
        /// report's outcome.
        /// </summary>
        public int CashShiftReport(string sKasir)
        {
            int CashShiftReport=0;
            if( _comPort.IsOpen)
            {
                IzvestajKasira( sKasir );
                CashShiftReport=1;
            }
            return CashShiftReport;
        }
        /// <summary>
        /// Password "0000" and an empty till number.
        /// </summary>
        public int OtvoriRacun(string opCode)
        {
            return OtvoriRacun(opCode,"0000","");
        }
        public int OtvoriRacun(string opCode, string opPwd)
        {
            return OtvoriRacun(opCode, opPwd,"");
        }
	    /// <summary>
	    /// Opens a fiscal receipt for an operator. After making sure the port answers and
	    /// refreshing the status, it refuses with -1 when a receipt is already open, fiscal memory
	    /// is full or in error, the customer display is missing or a roll is empty; low paper only
	    /// warns. The password is always sent as "0000". Returns the number in the reply's last
	    /// four characters, -1 for no answer, -4 for a non-numeric end, -2 when the port will not
	    /// open.
	    /// </summary>
	    public int OtvoriRacun(string opCode, string opPwd, string tillNmb)
	    {
		    int OtvoriRacun=0;
            opPwd="0000";
            if (!SpremiPort1())
            {
                OtvoriRacun= -2;
                if (Poruka!=null) Poruka("Nije moguce otvoriti fiskalni racun jer se stampac ne odaziva");
                return OtvoriRacun;
            }
            if( _comPort.IsOpen )
            {
			    if (!SpremiPort1())
			    {
				    PorukaGreska("Štampac nije priključen ili nije spreman za rad",1,KodFp550.OtvoriRacun);
				    return OtvoriRacun;
			    }
			    Uzmi_status();
                 
                if (_statusFp.OtvorenFiskalniIsecak | _statusFp.OtvorenNefiskalniIsecak)
                {
                    if (Poruka != null) Poruka("OTVEREN FISKALNI ILI NEFISKALNI RACUN, NIJE MOGUCE OTVARANJE NOVOG RACUNA");
                    OtvoriRacun = -1;
                    return OtvoriRacun;
                }
                if (_statusFp.FiskalnaMemorijeJePuna)
                {
                    OtvoriRacun=-1;
                    return OtvoriRacun;
                }
                if (_statusFp.GresakaFiskMemorije | _statusFp.GreskaKodUpisaUFM)
                {
                    if (Poruka != null) Poruka("GREŠKA FISKALNE MEMORIJE!!! NIJE MOGUCE OTVARANJE NOVOG RACUNA");
                    return -1;
                }
                if (_statusFp.NijePovezanSaDisplejem)
                {
                    if (Poruka != null) Poruka("DISPLEJ ZA KUPCA NIJE POVEZAN!!! NIJE MOGUCE OTVARANJE NOVOG RACUNA");
                    return -1;
                }
                if (_statusFp.NemePapiraKontrolnaTraka)
                {
                    if (Poruka != null) Poruka("NEMA PAPIRA KONTROLNA TRAKA!!! NIJE MOGUCE OTVARANJE NOVOG RACUNA");
                    return -1;
                }
                if (_statusFp.NemaPapiraObeTreke)
                {
                    if (Poruka != null) Poruka("NEMA PAPIRA OBE TRAKAE!!! NIJE MOGUCE OTVARANJE NOVOG RACUNA");
                    return -1;
                }
                if (_statusFp.MaloPapiraObeTrake)
                {
                    if (Poruka != null) Poruka("MALO PAPIRA OBE TRAKAE!!! Kad rub papira na blokovima bude crven zamenite traku!");
                }

                if (opPwd != Opcije.OperaterPass)
                {
                    opPwd = Opcije.OperaterPass;
                }
			    // Operator codes above 8 or non-numeric use Opcije.OperaterDefaultInt; others lose
			    // leading zeros, e.g. "03" becomes "3".
			    if (Dld.Util.DldStr.IsNumeric(opCode))
                { 
				    if( int.Parse(opCode) > 8 ) 
                    { 
					    opCode=Opcije.OperaterDefaultInt.ToString(CultureInfo.InvariantCulture);
				    } 
                    else 
					    opCode=int.Parse( opCode ).ToString(CultureInfo.InvariantCulture);
			    } 
                else 
					    opCode=Opcije.OperaterDefaultInt.ToString(CultureInfo.InvariantCulture);

                opPwd = "0000";
                _posOdgovor = KomandaFP(KodFp550.OtvoriRacun, opCode + "," + opPwd + "," + tillNmb);

                if (string.IsNullOrEmpty(_posOdgovor))
                {
                    OtvoriRacun=-1;
                }
                else if (_posOdgovor==StatusLos)
                {
                    OtvoriRacun=-1;
                }
                else if (Dld.Util.DldStr.IsNumeric(Dld.Util.DldStr.Right(_posOdgovor,4)))
                {
                    OtvoriRacun= int.Parse(Dld.Util.DldStr.Right(_posOdgovor,4)) ;
                }
                else
                {
                    OtvoriRacun = -4;
                }
            }
            return OtvoriRacun;
        }

        /// <summary>
        /// Pads the PLU to five digits, e.g. 42 becomes "00042".
        /// </summary>
        public Artikal ArtikalInfo(int iPlu)
        {
            return OArtiklu(iPlu.ToString("00000"));
        }
        public Artikal ArtikalInfo(string sPlu)
        {
            return OArtiklu(sPlu);
        }

        /// <summary>
        /// Sends StornoRacuna without parsing the reply; 1 sent, 0 closed.
        /// </summary>
        public int StornoRacuna()
        {
            int StorniraniRacun=0;
            if( _comPort.IsOpen)
            {
                KomandaFP(KodFp550.StornoRacuna, "", false);
                StorniraniRacun=1;
            }
            return StorniraniRacun;
        }

        /// <summary>
        /// Sends OtvaranjeLadice without parsing the reply; 1 sent, 0 closed.
        /// </summary>
        public int OtvaranjeLadice()
        {
            int OtvaranjeLadice=0;
            if( _comPort.IsOpen)
            {
                KomandaFP( KodFp550.OtvaranjeLadice, "", false );
                OtvaranjeLadice=1;
            }
            return OtvaranjeLadice;
            
        }

        /// <summary>
        /// Asks "I" for the article limits and caches the result in _brojArtikala. With three or
        /// more fields the layout depends on _fp1000: MaxPLU, count and name length with it;
        /// otherwise name length (the two characters after a leading "k"), MaxPLU and count.
        /// Example: "k24,3000,150" gives name length 24, MaxPLU 3000 and 150 articles. A closed
        /// port returns BrojArt -1 without caching; an exception returns an empty object.
        /// </summary>
        public BrojArtikala ArtikliBrojDefinisanih()
        {
            BrojArtikala ArtikliBrojDefinisanih=null;
            string odgovor="";

            try
            {
                if ( _comPort.IsOpen )
                {
                    odgovor = KomandaFP(KodFp550.Artikli, "I", true);
                }
                else
                {
                    ArtikliBrojDefinisanih=new BrojArtikala();
                    ArtikliBrojDefinisanih.BrojArt=-1;
                    return ArtikliBrojDefinisanih;
                }
                ArtikliBrojDefinisanih=new BrojArtikala();
                string[] delovi=null;
                delovi=odgovor.Split(new char[] { ',' });
                if( delovi.GetUpperBound(0)>1 )
                {
                    if (_fp1000) 
                    {
                        ArtikliBrojDefinisanih.MaxPLU = int.Parse(delovi[ 0 ]);
                        ArtikliBrojDefinisanih.BrojArt=int.Parse(delovi[1]);
                        ArtikliBrojDefinisanih.MaxDuzina = byte.Parse(delovi[2]);
                    } 
                    else 
                    {
                        ArtikliBrojDefinisanih.MaxDuzina =byte.Parse(odgovor.StartsWith("k") ? delovi[0].Substring(1,2): delovi[0]);
                        ArtikliBrojDefinisanih.MaxPLU =int.Parse(delovi[1]) ;
                        ArtikliBrojDefinisanih.BrojArt = int.Parse( delovi[ 2 ] );
                    }
                }
                else if(odgovor == "P" || odgovor.Length == 0 )
                {
                    ArtikliBrojDefinisanih=new BrojArtikala();
                }
                _brojArtikala=ArtikliBrojDefinisanih;
            }
            catch (Exception)
            {
                ArtikliBrojDefinisanih=new BrojArtikala();
                return ArtikliBrojDefinisanih;
            }

            return ArtikliBrojDefinisanih;
        }

        /// <summary>
        /// Starts the article list with "F", retrying once on an empty reply. The count is re-read
        /// when missing or zero, and zero articles return an empty Artikal without asking. Sifra
        /// becomes -1 for an F reply, 0 for a P or empty reply and -2 on an exception; longer
        /// replies are decoded.
        /// </summary>
        public Artikal ArtikalFirst()
        {
		    Artikal ArtikalFirst=null;
            string odgovor="";
            ArtikalFirst=new Artikal();

            try
            {
                if (_brojArtikala == null)
                {
                    _brojArtikala = ArtikliBrojDefinisanih();
                }
                if (_brojArtikala.BrojArt == 0)
                {
				    _brojArtikala=ArtikliBrojDefinisanih();
                }
                if (_brojArtikala.BrojArt == 0) return ArtikalFirst;

                if ( _comPort.IsOpen)
                {
                    odgovor = KomandaFP(KodFp550.Artikli, "F", true);
                    if( string.IsNullOrEmpty( odgovor ) )
                    {
                        odgovor = KomandaFP(KodFp550.Artikli, "F", true);
                    }
                    if (odgovor=="F")
                    {
                        ArtikalFirst.Sifra=-1;
                    }
                    else if (odgovor=="P")
                    {
                        ArtikalFirst.Sifra=0;
                    }
                    else if (odgovor.Length>1)
                    {
					    ArtikalFirst=ArtikalDekodirajIzOdgovoraFP( odgovor );
                    }
                    else //prazno
                    {
                        ArtikalFirst.Sifra=0;
                    }
                }
            }
            catch (Exception)
            {
                ArtikalFirst.Sifra=-2;
            }
            return ArtikalFirst;
        }

	    /// <summary>
	    /// Splits an article reply by commas. With _fp1000 set, field 0 is "P" plus the PLU,
	    /// followed by tax rate, price, stock and name; a sixth field is the name when there are
	    /// exactly six, a value when there are more. Without it each field sits one place further
	    /// right: PLU at 1 and the name at 4, 5 or 6 by field count, with a value at 5 when there
	    /// are seven. A single field gives Sifra -2.
	    /// </summary>
	    private Artikal ArtikalDekodirajIzOdgovoraFP( string odgovor )
	    {
            Artikal ArtikalDekodirajIzOdgovoraFP=new Artikal();
            string[] delovi=null;
            delovi=odgovor.Split(new char[] { ',' });
		    if( delovi.GetUpperBound(0) > 0 )
		    {
			    if (_fp1000)
			    {
				    ArtikalDekodirajIzOdgovoraFP.Plu=delovi[ 0 ].Replace("P", "");
				    ArtikalDekodirajIzOdgovoraFP.Stopa=delovi[ 1 ];
				    if( Dld.Util.DldStr.IsNumeric( delovi[ 2 ] ) )
					    ArtikalDekodirajIzOdgovoraFP.Cena=Dld.Util.DldStr.Val( delovi[ 2 ] );
				    else
					    ArtikalDekodirajIzOdgovoraFP.Cena=0;
				    if( Dld.Util.DldStr.IsNumeric( delovi[ 3 ] ) )
					    ArtikalDekodirajIzOdgovoraFP.Zaliha=Dld.Util.DldStr.Val( delovi[ 3 ] );
                    else
					    ArtikalDekodirajIzOdgovoraFP.Zaliha=0;
				    if( delovi.GetUpperBound(0) >= 4 )
				    {
					    ArtikalDekodirajIzOdgovoraFP.Naziv=delovi[ 4 ];
				    }
                    if(delovi.GetUpperBound(0)==5)
				    {
					    ArtikalDekodirajIzOdgovoraFP.Naziv=delovi[ 5 ];
				    }
				    else
				    {
					    ArtikalDekodirajIzOdgovoraFP.Vrednost=Dld.Util.DldStr.Val( delovi[ 5 ] );
				    }
			    }
			    else
			    {
				    ArtikalDekodirajIzOdgovoraFP.Plu=delovi[ 1 ];
				    ArtikalDekodirajIzOdgovoraFP.Stopa=delovi[ 2 ];
				    if( Dld.Util.DldStr.IsNumeric( delovi[ 3 ] ) )
					    ArtikalDekodirajIzOdgovoraFP.Cena=Dld.Util.DldStr.Val( delovi[ 3 ] );
				    else
					    ArtikalDekodirajIzOdgovoraFP.Cena=0;
				    if( Dld.Util.DldStr.IsNumeric( delovi[ 4 ] ) )
					    ArtikalDekodirajIzOdgovoraFP.Zaliha=Dld.Util.DldStr.Val( delovi[ 4 ] );
                    else
					    ArtikalDekodirajIzOdgovoraFP.Zaliha=0;
				    if( delovi.GetUpperBound(0)==4 )
				    {
					    ArtikalDekodirajIzOdgovoraFP.Naziv=delovi[ 4 ];
				    }
                    else if( delovi.GetUpperBound(0)==5)
				    {
					    ArtikalDekodirajIzOdgovoraFP.Naziv=delovi[ 5 ];
				    }
				    else
				    {
					    ArtikalDekodirajIzOdgovoraFP.Vrednost=Dld.Util.DldStr.Val( delovi[ 5 ] );
					    ArtikalDekodirajIzOdgovoraFP.Naziv=delovi[ 6 ];
				    }
			    }
		    }
		    else
		    {
			    ArtikalDekodirajIzOdgovoraFP.Sifra=-2;
			    return ArtikalDekodirajIzOdgovoraFP;
		    }
            return ArtikalDekodirajIzOdgovoraFP;
        }

        /// <summary>
        /// Same start as ArtikalFirst but with "f", without the retry and without re-reading a zero
        /// count.
        /// </summary>
        public Artikal ArtikalFirstProd()
        {
		    Artikal ArtikalFirstProd=null;
		    string odgovor=null;
            ArtikalFirstProd=new Artikal();
            try
            {
                if (_brojArtikala == null)
                {
                    _brojArtikala = ArtikliBrojDefinisanih();
                }
                if (_brojArtikala.BrojArt == 0) return ArtikalFirstProd;
                if ( _comPort.IsOpen)
                {
                    odgovor = KomandaFP(KodFp550.Artikli, "f");
                    if (odgovor=="F")
                    {
                        ArtikalFirstProd.Sifra=-1;
                    }
                    else if (odgovor=="P")
                    {
                        ArtikalFirstProd.Sifra=0;
                    }
                    else if (odgovor.Length>1)
                    {
					    ArtikalFirstProd=ArtikalDekodirajIzOdgovoraFP( odgovor );
                    }
                    else //prazno
                    {
                        ArtikalFirstProd.Sifra=0;
                    }
                }
            }
            catch (Exception)
            {
                ArtikalFirstProd.Sifra=-2;
            }
            return ArtikalFirstProd;


        }

        /// <summary>
        /// Continues the "F" walk with "N", with the same Sifra values as ArtikalFirst.
        /// </summary>
        public Artikal ArtikalNext()
        {
            Artikal ArtikalNext=null;
		    string odgovor=null;
            ArtikalNext=new Artikal();

            try
            {
                if( _brojArtikala == null )
                {
                    _brojArtikala=ArtikliBrojDefinisanih();
                }
                if( _brojArtikala.BrojArt ==0 ) return ArtikalNext;
                if( _comPort.IsOpen)
                {
                    odgovor=KomandaFP(KodFp550.Artikli, "N");
                    if (odgovor=="F")
                    {
                        ArtikalNext.Sifra=-1;
                    }
                    else if (odgovor=="P")
                    {
                        ArtikalNext.Sifra=0;
                    }
                    else if (odgovor.Length>1)
                    {
                        ArtikalNext=ArtikalDekodirajIzOdgovoraFP( odgovor );
                    }
                    else //prazno
                    {
                        ArtikalNext.Sifra=0;
                    }
                }
            }
            catch (Exception)
            {
                ArtikalNext.Sifra=-2;
            }
            return ArtikalNext;
                
                
        }

        /// <summary>
        /// Continues the "f" walk with "n"; an empty reply leaves Sifra as the new Artikal has it.
        /// </summary>
        public Artikal ArtikalNextProd()
        {
            Artikal ArtikalNextProd=null;
		    string odgovor="";
            ArtikalNextProd=new Artikal();

            try
            {
                if( _brojArtikala == null )
                {
                    _brojArtikala=ArtikliBrojDefinisanih();
                }
                if( _brojArtikala.BrojArt ==0 ) return ArtikalNextProd;
                if( _comPort.IsOpen)
                {
                    odgovor=KomandaFP(KodFp550.Artikli, "n");
                    if (odgovor=="F")
                    {
                        ArtikalNextProd.Sifra=-1;
                    }
                    else if (odgovor=="P")
                    {
                        ArtikalNextProd.Sifra=0;
                    }
                    else if (odgovor.Length>1)
                    {
                        ArtikalNextProd=ArtikalDekodirajIzOdgovoraFP( odgovor );
                    }
                }
            }
            catch (Exception)
            {
                ArtikalNextProd.Sifra=-2;
            }
            return ArtikalNextProd;
        }
    
        /// <summary>
        /// A single PLU goes out as a range from the PLU to itself.
        /// </summary>
        public int ArtikalBrisi(string sPlu)
        {
            return ArtikalBrisi(sPlu, sPlu, false);
        }
        public int ArtikalBrisi(string sPlu, string sDoPlua)
        {
            return ArtikalBrisi(sPlu, sDoPlua, false);
        }
	    /// <summary>
	    /// Deletes articles. All: sends "DA"; any reply other than "P" waits 10 seconds in two
	    /// sleeps and returns 0. Range: "D" and both PLUs padded to five digits, e.g. "7" to "12"
	    /// gives "D00007,00012"; with an empty end PLU the PLU is sent unpadded. Success returns
	    /// the first PLU as a number, failure -1, a closed port 0.
	    /// </summary>
	    public int ArtikalBrisi( string sPlu,string sDoPlua, bool bBrisiSveArtikle)
	    {
            int BrisiArtikal=0;
            if( _comPort.IsOpen )
            {
                string parCmd;
                string odgovor;
                if( bBrisiSveArtikle )
                {
					parCmd = "DA";
					odgovor = KomandaFP(KodFp550.Artikli, parCmd);
					if( odgovor == "P" )
					{
						BrisiArtikal = 1;
					}
					else
					{
					    if (Poruka!=null) Poruka("Sačekajte brišem sve artikle iz printera...pravim pauzu od 10 sekundi...");
						BrisiArtikal = 0;
						System.Threading.Thread.Sleep(5000);
						System.Threading.Thread.Sleep(5000);
                    } 
					if (Poruka!=null) Poruka("Brisanje artikala završeno, sačekajte da se eventualno upali POWER indikator na printeru pa nastavite dalje");
                }
                else
                {
                    if( !string.IsNullOrEmpty( sDoPlua))
                    {
                        parCmd="D" + sPlu.PadLeft(5,'0') + "," + sDoPlua.PadLeft(5,'0');
                        odgovor=KomandaFP(KodFp550.Artikli, parCmd);
                    }
                    else
                    {
                        parCmd = "D" +  sPlu;
					    odgovor=KomandaFP(KodFp550.Artikli, parCmd);
                    }
                    if( odgovor == "P" )
                    {
                        BrisiArtikal=int.Parse(sPlu);
                    }
                    else
                    {
                        BrisiArtikal=-1;
                    }

                }
            }
            return BrisiArtikal;
        }

        /// <summary>
        /// Changes an article price with "C", the PLU, a comma and the price. A non-numeric price
        /// reports code 4 and returns -2. The price is rounded with decimal.Round's default to-even
        /// rule, so 2.345 becomes 2.34 and 2.355 becomes 2.36, then written with a dot. 1 on "P",
        /// -1 otherwise, 0 when closed.
        /// </summary>
        public int PromeniCenu( string sPLU, string sCena)
        {
		    int PromeniCenu=0;
		    decimal dCena;
		    dCena=0;
		    try
		    {
			    if (!DldStr.IsNumeric(sCena))
			    {
				    PorukaGreska("Cena nije u ispravnom formatu: " + sCena, 4, KodFp550.Artikli);
                        return -2;
			    }
			    else
			    {
				    decimal.TryParse(sCena, out dCena);
			    }
			    dCena=Round( dCena, 2 );
			    sCena=dCena.ToString( "0.00" ).Replace(",",".");
                if (_comPort.IsOpen)
			    {
				    if (KomandaFP(KodFp550.Artikli, "C" + sPLU + "," + sCena) == "P")
				    {
					    PromeniCenu=1;
				    }
				    else
				    {
					    PromeniCenu=-1;
				    }
			    }
		    }
		    catch (Exception)
		    {
			    PromeniCenu=-1;
		    }
		    return PromeniCenu;
		
	    }

        private decimal Round( decimal decBr, Int16 decimala)
        {
            return decimal.Round( decBr, decimala );

        }

        /// <summary>
        /// Sets an article's stock by sending the difference from its current stock with "A".
        /// Example: stock 10 and target 12.5 sends FormatZaFP(2.5); a target equal to the stock
        /// sends nothing and returns 0. A failed lookup (Sifra below 0) gives -2, and an empty
        /// reply counts as success like "P".
        /// </summary>
        public int PromeniZalihe( string sPlu, string sKolicina)
	    {
		    int PromeniZalihe=0;
		    decimal dKolicina;
		    dKolicina=0;
		    Artikal oart=null;
		    decimal iRedovna;
		    iRedovna=0;
		

		    try
		    {
			    if (!DldStr.IsNumeric(sKolicina))
			    {
				    PorukaGreska("Zaliha nije u ispravnom formatu: " + sKolicina, 4);
                        return -2;
			    }
			    else
			    {
				    decimal.TryParse( sKolicina, out dKolicina);
			    }
			    dKolicina=Round( dKolicina, 2 );
			    sKolicina=dKolicina.ToString( "0.00" ).Replace( ",", "." );
		        if (_comPort.IsOpen)
			    {
				    oart=OArtiklu(sPlu);
				    
				    if (oart != null)
				    {
					    if( oart.Sifra < 0 )
					    {
						    PromeniZalihe=-2;

					        return PromeniZalihe;
					    }
					    iRedovna = (decimal) oart.Zaliha;
				    }
				    oart=null;
				    if (dKolicina == iRedovna)
				    {
					    PromeniZalihe=0;
					    return PromeniZalihe;
				    }
				    else
				    {
					    sKolicina=DldStr.FormatZaFP( dKolicina-iRedovna );
				    }
				    string bPom=null;
				    bPom=KomandaFP(KodFp550.Artikli, "A" + sPlu + "," + sKolicina);
				    if (bPom == "P")
				    {
					    PromeniZalihe=1;
				    }
				    else if( string.IsNullOrEmpty(bPom))
				    {
					    PromeniZalihe=1;
				    }
				    else
				    {
					    PromeniZalihe=-1;
				    }
			    }
		    }
		    catch (Exception)
		    {
			    PromeniZalihe=-1;
		    }
		    return PromeniZalihe;
		
	    }

        /// <summary>
        /// Walks the "f" and "n" list while Sifra is positive; returns 1 when the first entry had a
        /// positive Sifra, 0 otherwise, and -2 on an exception.
        /// </summary>
        public int ArtikliStanje()
        {
		    int ArtikliStanje=0;
		    Artikal oCtx=null;

            try
            {
                oCtx=ArtikalFirstProd();
                while (oCtx.Sifra > 0)
                {
                    oCtx=ArtikalNextProd();
                    ArtikliStanje=1;
                }
            }
            catch (Exception)
            {
                ArtikliStanje=-2;
            }

            return ArtikliStanje;
        }
        /// <summary>
        /// Looks up one article with "R" and the PLU, padded to nine digits when _fp1000 is set and
        /// five otherwise, retrying once on an empty reply. Without _fp1000 it calls ArtikalFirst
        /// before the lookup. "N" gives Sifra -2, while "F" or a single-field reply gives -1; a
        /// closed port gives null.
        /// </summary>
        public Artikal OArtiklu(string sPlu)
        { 
        Artikal OArtiklu=null;
        string komanda=null;

        if( _comPort.IsOpen)
        {
            if (!_fp1000)
            {
			    if( ArtikalFirst() == null ) return new Artikal{Sifra=-1 };
            }

		    if (_fp1000) {
			    if (sPlu.Length < 9) 
				    sPlu = Dld.Util.DldStr.Right("000000000"+sPlu, 9); 
		    } else {
			    if (sPlu.Length < 5)
				    sPlu = Dld.Util.DldStr.Right("00000"+sPlu, 5);
            }
            OArtiklu=new Artikal();
		    komanda=KomandaFP(KodFp550.Artikli,"R" + sPlu, true );
		    if( komanda == string.Empty )
		    {
			    komanda=KomandaFP(KodFp550.Artikli,"R" + sPlu, true );
		    }
		    if( komanda=="N")
		    {
			    OArtiklu.Sifra=-2;
			    return OArtiklu;
		    }
            else if( komanda=="F")
		    {
			    OArtiklu.Sifra=-1;
			    return OArtiklu;
            }
            else 
            {
                string[] kom=null;
                kom=komanda.Split(new char[] { ',' });

                // Without _fp1000: PLU at 1, then rate, price and stock, and the name at 5 for six
                // fields or a value at 5 and the name at 6. With it: field 0 without its first
                // character is the PLU, the name sits at 4, and a value at 5 is read only when
                // there are eleven fields.
                if (kom.GetUpperBound(0) > 0)
                {
                    if (!_fp1000)
                    {
                        OArtiklu.Plu=kom[1];
                        OArtiklu.Stopa=kom[2];
                        OArtiklu.Cena=DldStr.Val(kom[3]);
                        OArtiklu.Zaliha=DldStr.Val(kom[4]);
                        if (kom.GetUpperBound(0)==5)
                        {
                            OArtiklu.Naziv=kom[5];
                        }
                        else
                        {
                            OArtiklu.Vrednost=DldStr.Val(kom[5]);
                            OArtiklu.Naziv=kom[6];
                        }
                    }
                    else
                    {
                        OArtiklu.Plu=kom[0].Remove(0, 1);
                        OArtiklu.Stopa=kom[1];
                        OArtiklu.Cena=DldStr.Val(kom[2]);
                        OArtiklu.Zaliha=DldStr.Val(kom[3]);
                        OArtiklu.Naziv=kom[4];
                        if (kom.GetUpperBound(0) == 10)
                        {
                            OArtiklu.Vrednost=DldStr.Val(kom[5]);
                        }
                    }
                }
                else
                {
                    OArtiklu.Sifra=-1;
                    return OArtiklu;
                }
            }
        }
        else 
            return null;
        return OArtiklu;
        }

        /// <summary>
        /// Defines one article. Checks: a numeric price, rounded to two decimals with zero raised
        /// to 0.01; a tax rate found in the A to H list, or else A; a numeric PLU not above MaxPLU,
        /// else -3. The name is cut to the printer's maximum length, to 27 characters when the
        /// price is above 99, and made ASCII. Returns the PLU used, -2 when rejected, or -1 on an
        /// exception, also reported with code 1001.
        /// </summary>
        public int ArtikalDefin(string sPorStopa, string sPlu, string sCena, string sNaziv, 
            string sKolicina)
        {
            int ArtikalDefin;
            try
            {
                if (!DldStr.IsNumeric(sCena))
                {
                    PorukaGreska("Cena nije u ispravnom formatu: " + sCena, 4);
                    return -2;
                }
                sCena=sCena.Replace( ",", "." );
                string sKomanda;

                decimal iCena=decimal.Parse( sCena, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);

                iCena=Round( iCena, 2 );
                if (iCena==decimal.Zero)
                {
                    iCena=0.01M;
                }
                sCena=DldStr.FormatZaFP(iCena);
                if (!"A,B,C,D,E,F,G,H".Contains(sPorStopa))
                {
                    sPorStopa="A";
                }
                // _brojArtikala is filled as a side effect of ArtikliBrojDefinisanih; the MaxPLU
                // and MaxDuzina checks below depend on it.
                if( _brojArtikala == null ) ArtikliBrojDefinisanih();
                if( !DldStr.IsNumeric( sPlu ))
                {
                    ArtikalDefin=-2;
                    return ArtikalDefin;
                }

                int iplu = 0;
                int.TryParse( sPlu, out iplu );
                if( iplu > _brojArtikala.MaxPLU )
                {
                    if(Poruka!=null) Poruka("PLU prelazi maksimalni broj dozvoljenih artikala u printeru.");
                    ArtikalDefin=-3;
                    return ArtikalDefin;
                }

                Int32 duzinaRobe=_brojArtikala.MaxDuzina;
                if( _comPort.IsOpen)
                {
                    sNaziv=DldStr.Left( sNaziv, duzinaRobe );

                    if (iCena > 99 && sNaziv.Length > 27)
                        sNaziv= sNaziv.Substring(0,27);
                    sNaziv=NazivKasa( sNaziv );
                    // PLU 0 means the next free number: the whole list is walked with F and N, the
                    // PLU is read from characters 3 to 7 of each reply, and the last one plus one
                    // is used; an empty list starts at 1.
                    if( iplu==0)
                    {
                        sKomanda=KomandaFP( KodFp550.Artikli, "F" );
                        if( sKomanda.Length==1)
                        {
                            iplu=1;
                        }
                        else
                        {
                            iplu=int.Parse( sKomanda.Substring( 3, 5 ) );
                            while( sKomanda.Length>1 )
                            {
                                sKomanda=KomandaFP( KodFp550.Artikli, "N" );
                                if( sKomanda.Length==1) break;
                                iplu=int.Parse( sKomanda.Substring( 3, 5 ) );
                            }
                            iplu++;
                            if( iplu> _brojArtikala.MaxPLU)
                            {
                                if( Poruka!=null) Poruka("PLU prelazi maksimalni broj dozvoljenih artikala u printeru. Potrebno je isprazniti printer i ponovo ga napuniti samo sa aktivnim artiklima!!!");
                                ArtikalDefin=-3;
                                return ArtikalDefin;
                            }
                        }
                    }
                    sPlu=iplu.ToString("00000");
                    // The first four characters of the version text decide the format: 1.6 or
                    // above, or _fp1000, adds a stock field. Example: rate "B", PLU 42, price
                    // 12.5, no stock and name "Caj" give "PB00042," + FormatZaFP(12.5) +
                    // ",0.000,Caj".
                    string sverion=_fpVerzijaBiosa.Substring(0, 4);
                    double dverzija = 0;
                    double.TryParse( sverion, out dverzija );
                    if( dverzija >= 1.6 || _fp1000 )
                    {
                        if( string.IsNullOrEmpty( sKolicina ) ) sKolicina="0";
                        if (DldStr.Val(sKolicina) <= 0)
                        {
                            sKomanda="P" + sPorStopa + sPlu + "," + sCena + ",0.000," + sNaziv;
                        }
                        else
                        {
                            sKolicina=DldStr.FormatZaFP( DldStr.Val( sKolicina ), "0.000");
                            sKomanda="P" + sPorStopa + sPlu + "," + sCena + "," + sKolicina + "," + sNaziv;
                        }
                    }
                    else
                    {
                        sKomanda="P" + sPorStopa + sPlu + "," + sCena + "," + sNaziv;
                    }

                    sKomanda=KomandaFP( KodFp550.Artikli, sKomanda );
                    // F or an empty reply marks the article rejected and returns -2; any other
                    // non-P reply returns the PLU unless it starts with GRESKA.
                    if (sKomanda=="P")
                    {
                        ArtikalDefin=iplu;
                    }
				    else if (sKomanda=="F" | sKomanda == string.Empty)
				    {
					    if(Poruka!=null) Poruka("Odbacen PLU:" + iplu.ToString() + " " + sNaziv + " cena:"+sCena + " kol:"+sKolicina);
					    iplu=-2;
				    }
	                else
	                {
					    if(Poruka!=null) Poruka("Za Plu:" + iplu.ToString() + " FP vraća: "+sKomanda);
					    if( DldStr.Left( sKomanda, 6 ) =="GRESKA" )
						    return -2;
	                }
                    ArtikalDefin=iplu;

                }
                else
                {
                    ArtikalDefin=-2;
                }
            }
            catch (Exception)
            {
                ArtikalDefin=-1;
                PorukaGreska(sPlu + " " + sNaziv, 1001);
            }
            return ArtikalDefin;

        }

        /// <summary>
        /// Returns 0 without sending anything.
        /// </summary>
        public int ArtikalDefin( Artikal[] artLista)
        {
            return 0;
        }

        /// <summary>
        /// Sets the clock with seconds, without parsing the reply; 1 sent, 0 closed.
        /// </summary>
        public int ZadajVreme(System.DateTime dDatum)
        {
            int ZadajVreme=0;
            string status=null;
            if( _comPort.IsOpen)
            {
                status=dDatum.ToString("dd-MM-yy HH:mm:ss");
                KomandaFP( KodFp550.ZadajVreme, status, false );
                ZadajVreme=1;
            }
            return ZadajVreme;
        }

        /// <summary>
        /// Programs an operator and marks one as logged in, reporting code 1 when the port will not
        /// open. The code is normalized as in OtvoriRacun and the name made ASCII and cut to 24
        /// characters. Any password other than "0000" is replaced by "0000", which is also stored
        /// in Opcije.OperaterPass. A GRESKA reply returns 0 and clears the login flag.
        /// </summary>
        public int PostaviOperatera(string sCode, string sPwd, string sName)
        {
            int PostaviOperatera=0;
            string parCmd;
            if (!SpremiPort1())
            {
                PorukaGreska( "Nemoguce otvoriti komunikaciju sa stampacem", 1, KodFp550.PostaviOperatera);
                PostaviOperatera=0;
                _operaterPrijavljen=false;
                return PostaviOperatera;
            }
            if (_comPort.IsOpen)
            {
			    if (Dld.Util.DldStr.IsNumeric(sCode))
                {
				    if( int.Parse(sCode) > 8 )
                    {
					    sCode=Opcije.OperaterDefaultInt.ToString();
				    } 
                    else
					    sCode=int.Parse(sCode).ToString();
			    }
			    else
					    sCode=Opcije.OperaterDefaultInt.ToString();
                sName=NazivKasa( sName );
                if( sPwd != "0000" )
                {
                    Opcije.OperaterPass="0000";
                    sPwd="0000";
                }
                parCmd=sCode + "," + sPwd + "," + Dld.Util.DldStr.Left( sName, 24 );
                parCmd=KomandaFP(KodFp550.PostaviOperatera , parCmd);
                if (Dld.Util.DldStr.Left(parCmd, 6)=="GRESKA")
                {
                    PostaviOperatera=0;
                    _operaterPrijavljen=false;
                }
                else
                {
                    PostaviOperatera=1;
				    _operaterPrijavljen=true;
                }
            }
            else
            {
                _operaterPrijavljen=false;
            }
            return PostaviOperatera;
        }

        /// <summary>
        /// Sends the code and Opcije.OperaterPass, replacing any other password, without parsing
        /// the reply; 1 sent, 0 closed.
        /// </summary>
        public int NulirajOperatera(string sCode, string sPwd)
        {
            int NulirajOperatera=0;
            string sKomanda=null;
            if (_comPort.IsOpen)
            {
                if (sPwd != Opcije.OperaterPass) {
				    sPwd = Opcije.OperaterPass;
                }
                sKomanda = sCode + "," + sPwd;
                KomandaFP(KodFp550.NulirajOperatera ,sKomanda , false );
                NulirajOperatera=1;
            }
            return NulirajOperatera;
        }

        /// <summary>
        /// Sends code, old and new password as given, without parsing the reply; 1 sent, 0 closed.
        /// </summary>
        public int PromeniLozinku(string sCode, string sOldPwd, string sNewPwd)
        {
            int PromeniLozinku=0;
            if( _comPort.IsOpen )
            {
                KomandaFP(KodFp550.PromeniLozinku, sCode + "," + sOldPwd + "," + sNewPwd , false );
                PromeniLozinku=1;
            }
            return PromeniLozinku;
        }

        /// <summary>
        /// Reads the current tax rates. GRESKA gives null, two or more fields fill the rates from
        /// index 0 with Decimala 1, and anything else, or an exception, gives an empty object.
        /// </summary>
        public TrenPorez TrenPorez()
        {
            TrenPorez porez=null;
            string poruka="";
            porez=new TrenPorez();
            try
            {
                if( _comPort.IsOpen )
                {
                    poruka=KomandaFP( KodFp550.TrenPorez ,"",true );
                }
                string[] delovi=null;
                delovi=poruka.Split( new char[] { ',' } );
                if( poruka.StartsWith( "GRESKA" ) )
                {
                    return null;
                }
                if( delovi.GetUpperBound(0) > 0 )
                {
                    porez.Decimala=1;
                    porez.SetPorez(delovi,0);
                }
                
            }
            catch (Exception)
            {
                porez=new TrenPorez();
            }
            return porez;
        }
    }
}
