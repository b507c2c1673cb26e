/*
 * Keeps a static, in-memory copy of the article table read from the articles.xml file in FROM_FP,
 * and turns its rows into Artikal objects. FindAll loads the copy on first use. When the file is
 * missing, it first sends READ_PLU through Cmd. FindOne, First and Next all read that same cached
 * table, and First and Next share a cursor, so Next only follows First. The Add overloads append a
 * row only when FindOne finds nothing for the article's Plu, then write the whole data set back to
 * the same file. Reset drops the cache so the next lookup rereads the file.
 */
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System;
using System.Linq;
namespace ZaltaRio.FP.Best
{
    public class ArtikliXml
    {
        #region Polja
        /// <summary>
        /// Cursor shared by First and Next: First sets it to 0 and each Next call moves it on by
        /// one.
        /// </summary>
        private static int _poz;
        private const string IME_FAJLART = @"c:\HCP\FROM_FP\articles.xml";
        /// <summary>
        /// Cached table. Null means not loaded yet, and FindAll returns it unchanged once set.
        /// </summary>
        static PLU_BASE.DATADataTable _art;
        /// <summary>
        /// Owns _art when it was read from the file. It stays null until a file has been read, and
        /// while it is null the write-backs below are skipped.
        /// </summary>
        static PLU_BASE _baza;
        #endregion


        /// <summary>
        /// Empties both tables and drops the table reference, so the next FindAll rereads the file.
        /// _baza keeps its emptied instance.
        /// </summary>
        public static void Reset()
        {
            if (_art != null) _art.Clear();
            if (_baza != null) _baza.Clear();
            _art = null;
        }
        public static PLU_BASE.DATADataTable FindAll()
        {
            // Once cached, even an empty table is returned, so a file written later is only read
            // after Reset.
            if (_art != null) return _art;
            // READ_PLU is sent so the file can be produced. Its result is not used; the second
            // File.Exists below decides what gets loaded.
            if (!File.Exists(IME_FAJLART))
            {
                var cmd = new Cmd();
                cmd.Izvrsi(Cmd.KomandaHcp.READ_PLU);
            }
            // Empty fallback, so callers get a table even without a file. It is replaced by the
            // loaded DATA table when the file exists.
            _art = new PLU_BASE.DATADataTable();

            if (File.Exists(IME_FAJLART))
            {
                _baza = new PLU_BASE();
                _baza.ReadXml(IME_FAJLART);
                _art = _baza.DATA;
            }

            return _art;
        }

        /// <summary>
        /// A null row maps to null, which is how FindOne reports no match. Price and stock are
        /// parsed by KasaBest.StrToDouble, and VAT by Artikal.VatToTarifa.
        /// </summary>
        public static Artikal ToArtikal(PLU_BASE.DATARow red)
        {
            return red == null ? null : new Artikal
            {
                Plu = red.BARCODE,
                Cena = KasaBest.StrToDouble(red.PRICE),
                JM = red.MEASURE,
                Naziv = red.DESCRIPTION,
                Stopa = Artikal.VatToTarifa(red.VAT),
                Zaliha = KasaBest.StrToDouble(red.LAGER),
            };
        }

        public static Artikal FindOne(string plu)
        {
            if (_art == null) FindAll();
            // Linear scan comparing BARCODE as an exact, case-sensitive string. With duplicates,
            // the first row in table order wins.
            return ToArtikal(_art.AsEnumerable().Where(a => a.BARCODE == plu).FirstOrDefault());
        }

        public static Artikal First()
        {
            if (_art == null) FindAll();
            if (_art != null && _art.Count > 0)
            {
                _poz = 0;
                return ToArtikal(_art[_poz]);
            }
            return null;
        }

        public static Artikal Next()
        {
            // Next never loads the table. Past the last row, _poz keeps growing and null is
            // returned: with 3 rows, First gives row 0, Next gives rows 1 and 2, and the next call
            // returns null.
            if (_art != null && _art.Count > 0)
            {
                _poz++;
                if (_poz >= _art.Count) return null;
                var red = _art[_poz];
                if (red != null) return ToArtikal(red);
            }
            return null;
        }

        /// <summary>
        /// Returns true whether or not a row was added. Values are written as invariant text: price
        /// 12.5 becomes "12.50", stock 2 becomes "2.000" and the code becomes plain integer text.
        /// </summary>
        public static bool Add(Artikal artN)
        {
            if (FindOne(artN.Plu) == null)
            {
                _art.AddDATARow(
                    artN.Naziv,
                    artN.Sifra.ToString("0", CultureInfo.InvariantCulture),
                    artN.Cena.ToString("0.00", CultureInfo.InvariantCulture),
                    artN.Vat,
                    "0",
                    artN.JmBest,
                    "1",
                    "0",
                    artN.Zaliha.ToString("0.000", CultureInfo.InvariantCulture));
                if (_baza != null) _baza.WriteXml(IME_FAJLART);
            }
            return true;
        }

        /// <summary>
        /// Adds without saving per item, then accepts changes and writes once. Any exception is
        /// printed to the console and gives false, and rows added before it stay in the cache.
        /// </summary>
        public static bool AddAll(Artikal[] artLista)
        {
            try
            {
                foreach (var art in artLista)
                {
                    if (FindOne(art.Plu) == null)
                    {
                        _art.AddDATARow(
                            art.Naziv,
                            art.Sifra.ToString("0", CultureInfo.InvariantCulture),
                            art.Cena.ToString("0.00", CultureInfo.InvariantCulture),
                            art.Vat,
                            "0",
                            art.JmBest,
                            "1",
                            "0",
                            art.Zaliha.ToString("0.000", CultureInfo.InvariantCulture));
                    }
                }
                if (_baza != null)
                {
                    _art.AcceptChanges();
                    _baza.AcceptChanges();
                    _baza.WriteXml(IME_FAJLART);
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }

        }

        /// <summary>
        /// Converts a row from the PLU schema, with Sifra coming from BCR via StrToInt. The data
        /// set is loaded first when none exists, and the file is written again after Add.
        /// </summary>
        public static void Add(PLU.DATARow artN)
        {
            if (_baza == null) FindAll();
            Add(new Artikal
            {
                Sifra = KasaBest.StrToInt(artN.BCR),
                Stopa = artN.VAT,
                Cena = KasaBest.StrToDouble(artN.PRC),
                JM = artN.MES,
                Naziv = artN.DSC,
                Zaliha = KasaBest.StrToDouble(artN.LGR)
            });
            if (_baza != null) _baza.WriteXml(IME_FAJLART);
        }
    }
}
