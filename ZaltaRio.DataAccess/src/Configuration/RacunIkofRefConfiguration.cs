/*
 * Maps fiscal receipt references to the RacunIkofRefs table and ties each one to a required KasaFp
 * row through Broj. Deletion cascades from that parent, so removing a KasaFp row also removes its
 * references in the database, and EF marks any of them it has loaded as deleted.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class RacunIkofRefConfiguration : EntityTypeConfiguration<RacunIkofRef>
    {
        public RacunIkofRefConfiguration(string schema = "dbo")
        {
            ToTable(schema + "." + "RacunIkofRefs");
            // Id gets no column settings here, so its mapping is left to EF conventions.
            HasKey(x => x.Id);

            Property(x => x.Broj)
                .HasColumnName("Broj")
                .IsRequired();

            // The three BrojRacun0, BrojRacunU0 and BrojIzlaz0 columns are nullable, unlike Broj
            // and BrojKasaFp, which are required.
            Property(x => x.BrojRacun0)
                .HasColumnName("BrojRacun0")
                .IsOptional();

            Property(x => x.BrojRacunU0)
                .HasColumnName("BrojRacunU0")
                .IsOptional();

            Property(x => x.BrojIzlaz0)
                .HasColumnName("BrojIzlaz0")
                .IsOptional();

            Property(x => x.BrojKasaFp)
                .HasColumnName("BrojKasaFp")
                .IsRequired();

            Property(x => x.Ikof)
                .HasColumnName("Ikof")
                .IsRequired()
                .HasMaxLength(32);

            Property(x => x.Jikr)
                .HasColumnName("Jikr")
                .IsRequired()
                .HasMaxLength(36);

            Property(x => x.Datum)
                .HasColumnName("Datum")
                .IsRequired();

            // decimal(10,2) leaves eight integer digits, so the largest amount is 99,999,999.99.
            Property(x => x.Iznos)
                .HasColumnName("Iznos")
                .IsRequired()
                .HasPrecision(10, 2);

            HasRequired(a => a.KasaFp)
                .WithMany(b => b.RacunIkofRefs)
                .HasForeignKey(c => c.Broj)
                .WillCascadeOnDelete(true);
        }
    }
}
