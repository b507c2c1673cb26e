/*
 * Maps Korisnici to the Korisnici table in the given schema, dbo by default, keyed by RBr. Every
 * other column is nullable, and most text columns have a maximum length that EF validation checks
 * at SaveChanges.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class KorisniciConfiguration : EntityTypeConfiguration<Korisnici>
    {
        public KorisniciConfiguration(string schema = "dbo")
        {
            ToTable(schema + ".Korisnici");
            // Setting the key explicitly stops EF from choosing Id by convention. Id below is a
            // nullable string of up to 10 characters and takes no part in identity.
            HasKey(x => x.RBr);

            // The database does not generate RBr, so each new row needs it set by the caller, and
            // a value already in the table fails the insert.
            Property(x => x.RBr)
                .HasColumnName(@"RBr")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(x => x.Korisnik)
                .HasColumnName(@"Korisnik")
                .IsOptional()
                .HasMaxLength(20);

            Property(x => x.Lozinka)
                .HasColumnName(@"Lozinka")
                .IsOptional()
                .HasMaxLength(20);

            Property(x => x.Ime)
                .HasColumnName(@"Ime")
                .IsOptional()
                .HasMaxLength(50);

            // LastLogIn and LastLogOut get no extra facets, so their column types follow EF's
            // defaults for the property types.
            Property(x => x.LastLogIn)
                .HasColumnName(@"LastLogIn")
                .IsOptional();

            Property(x => x.LastLogOut)
                .HasColumnName(@"LastLogOut")
                .IsOptional();

            Property(x => x.Id)
                .HasColumnName(@"ID")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.Adresa)
                .HasColumnName(@"Adresa")
                .IsOptional()
                .HasMaxLength(50);

            Property(x => x.Nivo)
                .HasColumnName(@"Nivo")
                .IsOptional();

            Property(x => x.Aktivan)
                .HasColumnName(@"Aktivan")
                .IsOptional();

            Property(x => x.Putnik)
                .HasColumnName(@"Putnik")
                .IsOptional()
                .HasMaxLength(6);

            Property(x => x.OperaterCode)
                .HasColumnName(@"OperaterCode")
                .IsOptional()
                .HasMaxLength(10);
        }
    }
}
