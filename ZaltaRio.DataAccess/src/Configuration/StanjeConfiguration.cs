/*
 * Maps stock records to the Stanje table, keyed by the pair Objekat and Sifra, which the
 * application supplies. Apart from the key, every column is nullable. Most numeric columns share
 * the decimal(19,4) shape, while Komision has no precision set and keeps whatever EF's default
 * gives its type.
 */
using ZaltaRio.Data;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class StanjeConfiguration : EntityTypeConfiguration<Stanje>
    {
        public StanjeConfiguration(string schema = "dbo")
        {
            ToTable(schema + "." + "Stanje");
            // Objekat is listed first in the anonymous type, which sets the key order, so Find
            // takes the Objekat value before the Sifra value.
            HasKey(x => new { x.Objekat, x.Sifra });

            // Objekat is capped at length 3, the only length limit inside the key.
            Property(x => x.Objekat)
                .HasColumnName("Objekat")
                .IsRequired()
                .HasMaxLength(3)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(x => x.Sifra)
                .HasColumnName("Sifra")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // decimal(19,4) keeps four decimal places and fifteen integer digits, so a quantity of
            // 12.5 is stored as 12.5000 and the largest value is 999,999,999,999,999.9999.
            Property(x => x.Zalihe)
                .HasColumnName("Zalihe")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.Rezervacija)
                .HasColumnName("Rezervacija")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.Cena)
                .HasColumnName("Cena")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.MpCena)
                .HasColumnName("MPCena")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.NabCena)
                .HasColumnName("NabCena")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.Komision)
                .HasColumnName("Komision")
                .IsOptional();

            Property(x => x.CenaBod)
                .HasColumnName("CenaBod")
                .IsOptional()
                .HasPrecision(19, 4);

            // Dobavljac is the only length-capped column outside the key, at 6.
            Property(x => x.Dobavljac)
                .HasColumnName("Dobavljac")
                .IsOptional()
                .HasMaxLength(6);

            Property(x => x.FakturnaCena)
                .HasColumnName("FakturnaCena")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.Vrednost)
                .HasColumnName("Vrednost")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.NabavnaVrednost)
                .HasColumnName("NabavnaVrednost")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.MinZalihe)
                .HasColumnName("MinZalihe")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.MaxZalihe)
                .HasColumnName("MaxZalihe")
                .IsOptional()
                .HasPrecision(19, 4);
        }
    }
}
