/*
 * Maps the KasaFpSt entity to the KasaFPSt table for Entity Framework 6. The constructor sets the
 * table name, a two-part key, the column names, nullability, decimal precision and string lengths.
 * It also requires each row to reference a KasaFp through Broj, and deleting that KasaFp cascades
 * to its rows. These settings apply once an instance is added to a model builder's configurations.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class KasaFpStConfiguration : EntityTypeConfiguration<KasaFpSt>
    {
        /// <summary>
        /// The schema argument defaults to dbo and is joined to the table name with a dot, so the
        /// default maps to dbo.KasaFPSt.
        /// </summary>
        public KasaFpStConfiguration(string schema = "dbo")
        {
            // Broj and RedBroj together form the key, so RedBroj need only be unique within one
            // Broj. Find expects key values in the order Broj, then RedBroj.
            ToTable(schema + ".KasaFPSt");

            // Primary Key
            HasKey(x => new
            {
                x.Broj,
                x.RedBroj
            });

            // Properties
            Property(x => x.Broj)
                .HasColumnName(@"Broj")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // The database generates neither key part, so the caller must assign both before
            // SaveChanges, and a repeated pair fails the insert. Because Broj is also the foreign
            // key, removing a row from its parent's KasaFpSts collection deletes that row.
            Property(x => x.RedBroj)
                .HasColumnName(@"RedBroj")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(x => x.Sifra)
                .HasColumnName(@"Sifra")
                .IsRequired();

            // Kolicina is decimal(8,3), which allows five whole digits and three decimals, so its
            // maximum is 99999.999. By the same rule, Cena (8,2) reaches 999999.99, Rabat (5,2)
            // reaches 999.99 and Stopa (4,1) reaches 999.9.
            Property(x => x.Kolicina)
                .HasColumnName(@"Kolicina")
                .IsOptional()
                .HasPrecision(8, 3);

            Property(x => x.Cena)
                .HasColumnName(@"Cena")
                .IsOptional()
                .HasPrecision(8, 2);

            Property(x => x.Rabat)
                .HasColumnName(@"Rabat")
                .IsOptional()
                .HasPrecision(5, 2);

            Property(x => x.TarifaA)
                .HasColumnName(@"TarifaA")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(1);

            Property(x => x.Stopa)
                .HasColumnName(@"Stopa")
                .IsOptional()
                .HasPrecision(4, 1);

            Property(x => x.Operater)
                .HasColumnName(@"Operater")
                .IsOptional();

            Property(x => x.Storno)
                .HasColumnName(@"Storno")
                .IsOptional();

            Property(x => x.Kasa)
                .HasColumnName(@"Kasa")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(3);

            Property(x => x.Opis)
                .HasColumnName(@"Opis")
                .IsOptional()
                .HasMaxLength(150);

            Property(x => x.Zakljucenje)
                .HasColumnName(@"Zakljucenje")
                .IsOptional();

            // Relationships
            HasRequired(a => a.KasaFp)
                .WithMany(b => b.KasaFpSts)
                .HasForeignKey(c => c.Broj)
                .WillCascadeOnDelete();
        }
    }
}
