// Part of the central-server stand-in: the data it holds, one file per kind in Folder, each a
// DataContractSerializer list. It serves <Type>.xml (ArtikliPrenos, Art3x, CenovnikPrenos, Partneri,
// Kategorije, Tarife, ArtikalBarkod, KalkMP0, NivelMP0, Popis0) and keeps what shops send in
// Primljeno.<Type>.xml (Izlaz0, KasaFP, Zakljucenja, KalkMP0, Popis0, Popis0Dto).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace PrenosServer
{
    public static class Skladiste
    {
        public const string Primljeno = "Primljeno.";
        public static string Folder { get; set; }
        private static readonly object _zakljucaj = new object();

        public static string Putanja<T>(string prefiks = "") => Path.Combine(Folder, prefiks + typeof(T).Name + ".xml");

        public static List<T> Citaj<T>(string prefiks = "")
        {
            lock (_zakljucaj)
            {
                var putanja = Putanja<T>(prefiks);
                if (!File.Exists(putanja)) return new List<T>();
                using (var fs = File.OpenRead(putanja))
                    return (List<T>)new DataContractSerializer(typeof(List<T>)).ReadObject(fs);
            }
        }

        /// <summary>Adds the items to a kind's list in place of those the same as them.</summary>
        public static void Dodaj<T>(string prefiks, IEnumerable<T> nove, Func<T, T, bool> isti)
        {
            lock (_zakljucaj)
            {
                var lista = Citaj<T>(prefiks);
                foreach (var n in nove)
                {
                    lista.RemoveAll(x => isti(x, n));
                    lista.Add(n);
                }
                Directory.CreateDirectory(Folder);
                using (var fs = File.Create(Putanja<T>(prefiks)))
                    new DataContractSerializer(typeof(List<T>)).WriteObject(fs, lista);
            }
        }
    }
}
