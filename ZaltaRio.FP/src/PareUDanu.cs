/*
 * Day totals by payment kind, with a receipt counter, a closure string and a deposit, stored as
 * XML in the fixed file c:\HCP\KOMANDE\pare.xml. ToXml writes the current object there, and
 * FromXml reads it back or returns a new object with the constructor defaults when the file does
 * not exist. XmlSerializer stores only public read-write properties, so Ukupno and
 * BrojSledecegRacuna are not written. BrojSledecegRacuna is rebuilt on load because deserialising
 * sets Broj through its setter.
 */
namespace ZaltaRio.FP
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    public class PareUDanu
    {
        private string _brojSledecegRacuna;
        private int _broj;
        private decimal _depozit;

        public PareUDanu()
        {
            Zakljucenje = "0";
            Cek = 0D;
            Broj = 1;
        }

        public double Kes { get; set; }

        public double Kredit { get; set; }

        public double Debit { get; set; }

        public double Cek { get; set; }
        /// <summary>
        /// The setter keeps the formatted number in step: Broj 7 gives "0007", and 12345 gives
        /// "12345" because the format only pads with zeros. The constructor sets Broj to 1, so a
        /// new object reports "0001".
        /// </summary>
        public int Broj
        {
            get => _broj;
            set
            {
                _broj = value;
                _brojSledecegRacuna = _broj.ToString("0000");
            }
        }

        public double Ukupno
        {
            get => Kes + Cek + Debit + Kredit;
        }

        public string Zakljucenje { get; set; }

        public string BrojSledecegRacuna => _brojSledecegRacuna;
        public decimal Depozit { get => _depozit; set => _depozit = value; }

        /// <summary>
        /// Any exception from creating or writing the file is caught and dropped, so callers get no
        /// sign that the write failed.
        /// </summary>
        public void ToXml()
        {
            try
            {
                string dataPath = System.IO.Path.Combine("c:\\HCP\\KOMANDE\\", "pare.xml");
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                StreamWriter file = new StreamWriter(dataPath);
                serializer.Serialize(file, this);
                file.Close();
                file.Dispose();
            }
            catch (Exception e)
            {

            }
        }

        public static PareUDanu FromXml()
        {
            PareUDanu pareuDanu = new PareUDanu();
            try
            {
                string filePath = System.IO.Path.Combine("c:\\HCP\\KOMANDE\\", "pare.xml");
                // A missing file is normal and yields the defaults: Broj 1, Zakljucenje "0" and
                // zero amounts.
                if (!File.Exists(filePath))
                {
                    return pareuDanu;
                }
                XmlSerializer serializer = new XmlSerializer(typeof(PareUDanu));
                PareUDanu p;
                using (System.IO.StreamReader file = new System.IO.StreamReader(filePath))
                {
                    p = (PareUDanu)serializer.Deserialize(file);
                }
                return p;
            }
            catch (Exception e)
            {
                // Any other failure, such as unreadable or malformed XML, is rethrown as a new
                // Exception that carries the original as its inner exception.
                throw new Exception("Nije moguće pročitati poslednji dokument", e);
            }
        }
    }
}
