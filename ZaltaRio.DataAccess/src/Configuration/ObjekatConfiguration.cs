/*
 * Maps Objekat to the Objekat table, keyed by a caller-assigned string of up to three characters.
 * Most columns are nullable strings with fixed maximum lengths. Six columns are required but have
 * no length or precision, and the trailing block of Rabat and Realizacija columns is non-Unicode.
 * Explicit column names keep the database spelling wherever it differs from the property name, as
 * with Objekat_, NP, KnjigaPK and KnjigaTK.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class ObjekatConfiguration : EntityTypeConfiguration<Objekat>
    {
        public ObjekatConfiguration(string schema = "dbo")
        {
            ToTable(schema + ".Objekat");
            // The key property carries a trailing underscore because C# does not allow a member to
            // share its enclosing type's name. The mapping below points it back to the Objekat
            // column.
            HasKey(x => x.Objekat_);

            // None makes explicit that the caller supplies the key value. A key longer than three
            // characters fails EF validation at SaveChanges, before any SQL runs.
            Property(x => x.Objekat_)
                .HasColumnName(@"Objekat")
                .IsRequired()
                .HasMaxLength(3)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(x => x.Naziv)
                .HasColumnName(@"Naziv")
                .IsOptional()
                .HasMaxLength(30);

            Property(x => x.Racunopolagac)
                .HasColumnName(@"Racunopolagac")
                .IsOptional()
                .HasMaxLength(30);

            Property(x => x.Konto)
                .HasColumnName(@"Konto")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.TipCene)
                .HasColumnName(@"TipCene")
                .IsOptional();

            Property(x => x.Ruc)
                .HasColumnName(@"Ruc")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.Trosak)
                .HasColumnName(@"Trosak")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.Realizac)
                .HasColumnName(@"Realizac")
                .IsOptional()
                .HasMaxLength(50);

            Property(x => x.Preuz9)
                .HasColumnName(@"Preuz9")
                .IsOptional()
                .HasMaxLength(10);

            // Property Np maps to the upper-case NP column, and the length limit of 1 allows a
            // single character.
            Property(x => x.Np)
                .HasColumnName(@"NP")
                .IsOptional()
                .HasMaxLength(1);

            // Kartice, the four Knjiga columns and Komision are required without any length or
            // precision setting. Their columns are therefore NOT NULL, with the SQL type taken
            // from each property's CLR type.
            Property(x => x.Kartice)
                .HasColumnName(@"Kartice")
                .IsRequired();

            Property(x => x.KnjigaPk)
                .HasColumnName(@"KnjigaPK")
                .IsRequired();

            Property(x => x.KnjigaTk)
                .HasColumnName(@"KnjigaTK")
                .IsRequired();

            Property(x => x.KnjigaRashoda)
                .HasColumnName(@"KnjigaRashoda")
                .IsRequired();

            Property(x => x.KnjigaPrihoda)
                .HasColumnName(@"KnjigaPrihoda")
                .IsRequired();

            Property(x => x.Tip)
                .HasColumnName(@"Tip")
                .IsOptional();

            Property(x => x.Komision)
                .HasColumnName(@"Komision")
                .IsRequired();

            Property(x => x.RucF)
                .HasColumnName(@"RucF")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.RealizacF)
                .HasColumnName(@"RealizacF")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.PrCentar)
                .HasColumnName(@"PrCentar")
                .IsOptional()
                .HasMaxLength(3);

            Property(x => x.CMag)
                .HasColumnName(@"CMag")
                .IsOptional()
                .HasMaxLength(6);

            Property(x => x.Hotel)
                .HasColumnName(@"Hotel")
                .IsOptional();

            Property(x => x.AnalitikaP)
                .HasColumnName(@"AnalitikaP")
                .IsOptional()
                .HasMaxLength(8);

            // CenovnikId is a string of up to 10 characters, mapped only as a column, with no
            // relationship configured for it in this class.
            Property(x => x.CenovnikId)
                .HasColumnName(@"CenovnikID")
                .IsOptional()
                .HasMaxLength(10);

            // From here on, each column is varchar(10) rather than nvarchar(10). Characters
            // outside the column collation's code page may therefore not be stored as entered.
            Property(x => x.RealizacijaNs)
                .HasColumnName(@"RealizacijaNs")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.Realizacija0)
                .HasColumnName(@"Realizacija0")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.Rabat)
                .HasColumnName(@"Rabat")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.RabatNs)
                .HasColumnName(@"RabatNs")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.Rabat0)
                .HasColumnName(@"Rabat0")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.RabatEx)
                .HasColumnName(@"RabatEx")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.RabatExNs)
                .HasColumnName(@"RabatExNs")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.RabatEx0)
                .HasColumnName(@"RabatEx0")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);
        }
    }
}
