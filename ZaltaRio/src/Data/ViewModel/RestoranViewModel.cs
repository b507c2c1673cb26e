/*
 * Builds a view model for a restaurant floor: fixed lists of three table statuses, three
 * departments and 40 tables, plus users loaded through the injected unit of work. The constructor
 * stores the repository before calling Inicijalizacija, because the user load reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZaltaRio.Data.ViewModel
{
    public class RestoranViewModel
    {
        public RestoranViewModel(ZaltaRio.DataAccess.IKasaUow repository)
        {
            this.repository = repository;
            Inicijalizacija();
        }

        private void Inicijalizacija() 
        {
            StatusStolaLista = new List<StatusStolaDTO>
            {
                new StatusStolaDTO { Id = 1, Naziv = "Slobodan" },
                new StatusStolaDTO { Id = 2, Naziv = "Otvoren" },
                new StatusStolaDTO { Id = 3, Naziv = "Rezervisan" }
            };

            Odeljenja = new List<OdeljenjeDTO>
            {
                new OdeljenjeDTO { Id = 1, Naziv = "Restoran" },
                new OdeljenjeDTO { Id = 2, Naziv = "Šank" },
                new OdeljenjeDTO { Id = 3, Naziv = "Terasa" }
            };


            // Ids run 1 to 40 across the three loops, because each uses Id = i + 1 with
            // consecutive ranges of i.
            Stolovi = new List<StoDTO>();
            // Tables 1 to 10 are named R1 to R10, have 4 chairs and belong to department 1.
            for (int i=0; i<10; i++)
            {
                var sto = new StoDTO
                {
                    Id = i + 1,
                    Naziv = $"R{i + 1}",
                    BrojStolica = 4,
                    OdeljenjeId = 1,
                    StatusStolaId = 1
                };
                Stolovi.Add(sto);
            }
            // Name numbers continue from the Id rather than restarting per department. For
            // example, i = 10 gives Id 11 and name B11, with 2 chairs in department 2.
            for (int i = 10; i < 20; i++)
            {
                var sto = new StoDTO
                {
                    Id = i + 1,
                    Naziv = $"B{i + 1}",
                    BrojStolica = 2,
                    OdeljenjeId = 2,
                    StatusStolaId = 1
                };
                Stolovi.Add(sto);
            }
            // Twenty tables, T21 to T40, each with 4 chairs, belong to department 3. Every table
            // starts with status 1, the first entry in StatusStolaLista.
            for (int i = 20; i < 40; i++)
            {
                var sto = new StoDTO
                {
                    Id = i + 1,
                    Naziv = $"T{i + 1}",
                    BrojStolica = 4,
                    OdeljenjeId = 3,
                    StatusStolaId = 1
                };
                Stolovi.Add(sto);
            }

            try
            {
                using (new RestoranUow())
                {
                    // Each user is projected to a KorisniciDao carrying only Id, Ime and Korisnik,
                    // and ToList runs the query immediately.
                    Konobari = repository.Korisnicis.Select(s => new KorisniciDao { Id = s.Id, Ime = s.Ime, Korisnik = s.Korisnik }).ToList();
                    var artikli = repository.ArtikliFps.OrderBy(s => s.Sifra).ToList();
                    var brojartikala = artikli.Count;
                }
            }
            catch (Exception ex)
            {
                // Any load error propagates to the caller, so the constructor fails and no view
                // model is produced.
                throw;
            }
        }

        public List<StatusStolaDTO> StatusStolaLista { get; set; }
        public List<OdeljenjeDTO> Odeljenja { get; private set; }
        public List<StoDTO> Stolovi { get; private set; }
        public List<KorisniciDao> Konobari { get; private set; }

        private readonly ZaltaRio.DataAccess.IKasaUow repository;
    }
}
