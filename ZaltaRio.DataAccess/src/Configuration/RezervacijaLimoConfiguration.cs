/*
 * Maps limo reservations to the RezervacijeLimo table, using the same column names and limits as
 * the Rezervacija mapping. Here, though, Broj is nullable, and this class configures no
 * relationship, no RezervacijaId column and no unique index. Id is named as the key without column
 * settings, so whether the database generates it is left to EF conventions.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class RezervacijaLimoConfiguration : EntityTypeConfiguration<RezervacijaLimo>
    {
        /// <summary>
        /// The schema argument is prefixed with a dot, so the default gives the table
        /// dbo.RezervacijeLimo.
        /// </summary>
        public RezervacijaLimoConfiguration(string schema = "dbo")
        {
            // Tabela
            ToTable(schema + ".RezervacijeLimo");
            // Primarni ključ
            HasKey(x => x.Id);

            // Mapiranje kolona
            Property(x => x.Broj)
                .HasColumnName("Broj")
                .IsOptional();

            // Both reference fields are nullable and limited to 20 characters, as in Rezervacija.
            Property(x => x.RezervacijaBroj)
                .HasColumnName("RezervacijaBroj")
                .IsOptional()
                .HasMaxLength(20);

            Property(x => x.IdRezervacije)
                .HasColumnName("IdRezervacije")
                .IsOptional()
                .HasMaxLength(20);

            Property(x => x.Datum)
                .HasColumnName("Datum")
                .IsRequired();

            Property(x => x.PocetakVoznje)
                .HasColumnName("PocetakVoznje")
                .IsRequired();

            // decimal(12,2), matching Rezervacija, so amounts run up to 9,999,999,999.99.
            Property(x => x.Iznos)
                .HasColumnName("Iznos")
                .IsRequired()
                .HasPrecision(12, 2);

            Property(x => x.KlijentNaziv)
                .HasColumnName("KlijentNaziv")
                .IsOptional()
                .HasMaxLength(100);

            Property(x => x.KlijentPib)
                .HasColumnName("KlijentPib")
                .IsOptional()
                .HasMaxLength(13);

            Property(x => x.Relacija)
                .HasColumnName("Relacija")
                .IsOptional()
                .HasMaxLength(150);

            Property(x => x.Vozilo)
                .HasColumnName("Vozilo")
                .IsOptional()
                .HasMaxLength(100);

            Property(x => x.Vozac)
                .HasColumnName("Vozac")
                .IsOptional()
                .HasMaxLength(50);
        }
    }
}
