/*
 * A user record with login name, password, display name, level, active flag and the times of the
 * last login and logout.
 */
using System;

namespace ZaltaRio.Data
{
    public class Korisnici
    {
        public int RBr { get; set; }
        public string Korisnik { get; set; }
        public string Lozinka { get; set; }
        public string Ime { get; set; }
        public DateTime? LastLogIn { get; set; }
        public DateTime? LastLogOut { get; set; }

        public string Id { get; set; }

        public string Adresa { get; set; }
        public short? Nivo { get; set; }
        public bool? Aktivan { get; set; }
        public string Putnik { get; set; }
        public string OperaterCode { get; set; }

        /// <summary>
        /// A new user starts inactive, at level 0 and with RBr 0.
        /// </summary>
        public Korisnici()
        {
            RBr = 0;
            Nivo = 0;
            Aktivan = false;
        }
    }
}
