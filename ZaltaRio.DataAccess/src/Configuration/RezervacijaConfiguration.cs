/*
 * Maps reservations to the Rezervacije table. Id is an identity column, so the database assigns it
 * on insert and EF reads it back into the entity. Each reservation must belong to a KasaFp row
 * through Broj, with cascade delete turned off. A KasaFp row that still has reservations therefore
 * cannot be deleted until they are removed or reassigned. RezervacijaId carries a unique index
 * named IX_RezervacijaId, so saving a second row with an existing value fails in the database.
 */
using ZaltaRio.Data;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class RezervacijaConfiguration : EntityTypeConfiguration<Rezervacija>
    {
        public RezervacijaConfiguration(string schema = "dbo")
        {
            // Tabela
            ToTable(schema + ".Rezervacije");
            // Primarni ključ
            HasKey(x => x.Id);

            // Mapiranje kolona
            Property(x => x.Id)
                .HasColumnName("Id")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.Broj)
                .HasColumnName("Broj")
                .IsRequired();

            // RezervacijaId is required, and the unique index set further down means every row
            // must hold a different value; the database enforces this on insert or update, not EF.
            Property(x => x.RezervacijaId)
                .HasColumnName("RezervacijaId")
                .IsRequired();

            // RezervacijaBroj and IdRezervacije are separate nullable text columns of up to 20
            // characters, distinct from the required RezervacijaId.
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

            // decimal(12,2) leaves ten integer digits, so amounts run up to 9,999,999,999.99.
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

            // Odnosi
            HasRequired(kf => kf.KasaFp)
                .WithMany(kfp => kfp.Rezervacije)
                .HasForeignKey(kf => kf.Broj)
                .WillCascadeOnDelete(false);

            // Indeksi
            HasIndex(x => x.RezervacijaId)
                .IsUnique()
                .HasName("IX_RezervacijaId");
        }
    }
}
