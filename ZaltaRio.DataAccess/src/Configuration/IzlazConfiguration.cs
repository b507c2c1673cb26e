/*
 * Maps the Izlaz entity onto the schema-qualified Izlaz table for Entity Framework 6 through the
 * fluent API, which takes effect when an instance is added to a model builder. Rows are keyed by
 * Broj and RedBroj together, and Broj is also the foreign key to the required Izlaz0 navigation,
 * so many rows share one Broj and RedBroj tells them apart.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;
using System.Security.Permissions;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class IzlazConfiguration : EntityTypeConfiguration<Izlaz>
    {
        public IzlazConfiguration(string schema = "dbo")
        {
            // With the default schema the table name becomes "dbo.Izlaz".
            ToTable(schema + ".Izlaz");
            // Key order follows the anonymous type, Broj then RedBroj, and composite lookups must
            // pass values in that order.
            HasKey(x => new { x.Broj, x.RedBroj });

            // None means inserts send the key values set in code; the database supplies neither.
            Property(x => x.Broj).HasColumnName(@"Broj").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(x => x.RedBroj).HasColumnName(@"RedBroj").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(x => x.Sifra).HasColumnName(@"Sifra").IsOptional();
            // Precision 10 with scale 4 leaves six integer digits, so the largest value is
            // 999999.9999.
            Property(x => x.Kolicina).HasColumnName(@"Kolicina").IsOptional().HasPrecision(10,4);
            Property(x => x.Cena).HasColumnName(@"Cena").IsOptional().HasPrecision(10,4);
            Property(x => x.Iznos).HasColumnName(@"Iznos").IsOptional().HasPrecision(19,4);
            Property(x => x.Rabat).HasColumnName(@"Rabat").IsOptional().HasPrecision(10,4);
            Property(x => x.Opis).HasColumnName(@"Opis").IsOptional().HasMaxLength(50);
            Property(x => x.Protokol).HasColumnName(@"Protokol").IsOptional();
            Property(x => x.Knjizeno).HasColumnName(@"Knjizeno").IsRequired();
            Property(x => x.Porez).HasColumnName(@"Porez").IsRequired();
            Property(x => x.Stopa).HasColumnName(@"Stopa").IsOptional().HasPrecision(10,4);
            Property(x => x.Operater).HasColumnName(@"Operater").IsOptional();
            Property(x => x.NabCena).HasColumnName(@"NabCena").IsOptional().HasPrecision(10,4);
            Property(x => x.Tarifa).HasColumnName(@"Tarifa").IsOptional().HasMaxLength(4);
            Property(x => x.OKup).HasColumnName(@"OKup").IsOptional();

            // Foreign keys
            HasRequired(a => a.Izlaz0).WithMany(b => b.Izlazs).HasForeignKey(c => c.Broj);
        }
    }
}
