/*
 * Maps Partneri to the Partneri table, keyed by Partner, a caller-assigned string of up to six
 * characters. Next to the key sits PartnerID, a separate identity column that the database fills
 * on insert. All remaining columns are nullable. They include strings with maximum lengths, three
 * decimals at precision (19,4), and columns without facets whose types come from the entity.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class PartneriConfiguration : EntityTypeConfiguration<Partneri>
    {
        /// <summary>
        /// The schema argument defaults to dbo and is joined to the table name with a dot. Passing
        /// another schema maps the same entity to that schema's Partneri table.
        /// </summary>
        public PartneriConfiguration(string schema = "dbo")
        {
            ToTable(schema + ".Partneri");
            // Partner, not PartnerId, is the key, so Find, foreign keys from other entities and
            // change tracking all use the six-character code.
            HasKey(x => x.Partner);

            // The caller supplies the code. A second row with the same code fails on insert, and a
            // code over six characters fails EF validation at SaveChanges.
            Property(x => x.Partner)
                .HasColumnName(@"Partner")
                .IsRequired()
                .HasMaxLength(6)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(x => x.NazivFirme)
                .HasColumnName(@"NazivFirme")
                .IsOptional()
                .HasMaxLength(80);

            Property(x => x.Mesto)
                .HasColumnName(@"Mesto")
                .IsOptional()
                .HasMaxLength(20);

            Property(x => x.BrojPoste)
                .HasColumnName(@"BrojPoste")
                .IsOptional()
                .HasMaxLength(5);

            Property(x => x.Ulica)
                .HasColumnName(@"Ulica")
                .IsOptional()
                .HasMaxLength(30);

            Property(x => x.Broj)
                .HasColumnName(@"Broj")
                .IsOptional()
                .HasMaxLength(5);

            Property(x => x.ZiroRacun)
                .HasColumnName(@"ZiroRacun")
                .IsOptional()
                .HasMaxLength(20);

            Property(x => x.Pozivni)
                .HasColumnName(@"Pozivni")
                .IsOptional()
                .HasMaxLength(3);

            Property(x => x.Telefon)
                .HasColumnName(@"Telefon")
                .IsOptional()
                .HasMaxLength(30);

            Property(x => x.Fax)
                .HasColumnName(@"Fax")
                .IsOptional()
                .HasMaxLength(35);

            Property(x => x.Mobilni)
                .HasColumnName(@"Mobilni")
                .IsOptional()
                .HasMaxLength(35);

            // Property EMail maps to the column spelled eMail, and the explicit name keeps that
            // casing in generated SQL.
            Property(x => x.EMail)
                .HasColumnName(@"eMail")
                .IsOptional()
                .HasMaxLength(100);

            Property(x => x.KontaktOsoba)
                .HasColumnName(@"KontaktOsoba")
                .IsOptional()
                .HasMaxLength(40);

            Property(x => x.MaticniBroj)
                .HasColumnName(@"MaticniBroj")
                .IsOptional()
                .HasMaxLength(13);

            Property(x => x.RegBr0)
                .HasColumnName(@"RegBr0")
                .IsOptional()
                .HasMaxLength(10);

            // Rok and Popust, like the other columns here without HasMaxLength or HasPrecision,
            // are only made nullable. Their SQL types follow EF's defaults for the entity's
            // property types.
            Property(x => x.Rok)
                .HasColumnName(@"Rok")
                .IsOptional();

            Property(x => x.Popust)
                .HasColumnName(@"Popust")
                .IsOptional();

            Property(x => x.Izjava)
                .HasColumnName(@"Izjava")
                .IsOptional()
                .HasMaxLength(40);

            Property(x => x.DatumIzjave)
                .HasColumnName(@"DatumIzjave")
                .IsOptional();

            Property(x => x.Ugovor)
                .HasColumnName(@"Ugovor")
                .IsOptional()
                .HasMaxLength(10);

            // Identity on a non-key column means EF leaves PartnerID out of INSERT and UPDATE
            // statements. After an insert it reads the database's value back, so whatever the
            // entity held before SaveChanges is replaced. IsRequired keeps the column NOT NULL.
            Property(x => x.PartnerId)
                .HasColumnName(@"PartnerID")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(x => x.SifDel)
                .HasColumnName(@"SifDel")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.Pib)
                .HasColumnName(@"PIB")
                .IsOptional()
                .HasMaxLength(13);

            Property(x => x.Komerc)
                .HasColumnName(@"Komerc")
                .IsOptional()
                .HasMaxLength(20);

            Property(x => x.Depozit)
                .HasColumnName(@"Depozit")
                .IsOptional()
                .HasMaxLength(50);

            Property(x => x.RegBroj)
                .HasColumnName(@"RegBroj")
                .IsOptional()
                .HasMaxLength(15);

            Property(x => x.Tip)
                .HasColumnName(@"Tip")
                .IsOptional();

            Property(x => x.Kategorija)
                .HasColumnName(@"Kategorija")
                .IsOptional()
                .HasMaxLength(6);

            // Partner2 has the same six-character limit as the Partner key and Kategorija. It is
            // mapped as a plain column, with no relationship configured in this class.
            Property(x => x.Partner2)
                .HasColumnName(@"Partner2")
                .IsOptional()
                .HasMaxLength(6);

            Property(x => x.Kupac)
                .HasColumnName(@"Kupac")
                .IsOptional();

            Property(x => x.Dobavljac)
                .HasColumnName(@"Dobavljac")
                .IsOptional();

            Property(x => x.Proizvodjac)
                .HasColumnName(@"Proizvodjac")
                .IsOptional();

            Property(x => x.Poslovnica)
                .HasColumnName(@"Poslovnica")
                .IsOptional();

            Property(x => x.Bonitet)
                .HasColumnName(@"Bonitet")
                .IsOptional();

            // Limit, PrometPg and PlaniraniPromet are decimal(19,4), which allows four decimal
            // places and up to 15 digits before the point. For example, 123456789012345.6789 is
            // the widest value that fits.
            Property(x => x.Limit)
                .HasColumnName(@"Limit")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.PravoPovrata)
                .HasColumnName(@"PravoPovrata")
                .IsOptional();

            Property(x => x.Karton)
                .HasColumnName(@"Karton")
                .IsOptional();

            Property(x => x.Garancija)
                .HasColumnName(@"Garancija")
                .IsOptional();

            // Putnik and Putnik1 hold at most 3 characters here, while Korisnici allows 6 for its
            // Putnik. A longer value that is valid there therefore fails validation here.
            Property(x => x.Putnik)
                .HasColumnName(@"Putnik")
                .IsOptional()
                .HasMaxLength(3);

            Property(x => x.Udaljen)
                .HasColumnName(@"Udaljen")
                .IsOptional();

            Property(x => x.Putnik1)
                .HasColumnName(@"Putnik1")
                .IsOptional()
                .HasMaxLength(3);

            Property(x => x.PrometPg)
                .HasColumnName(@"PrometPG")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.PlaniraniPromet)
                .HasColumnName(@"PlaniraniPromet")
                .IsOptional()
                .HasPrecision(19, 4);

            Property(x => x.SysDatum)
                .HasColumnName(@"SysDatum")
                .IsOptional();

            // Ruta, KontoK and KontoD are varchar, whereas Objekat maps its Konto as nvarchar(10).
            // Text copied from there can lose characters outside this column's code page.
            Property(x => x.Ruta)
                .HasColumnName(@"Ruta")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(4);

            Property(x => x.KontoK)
                .HasColumnName(@"KontoK")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);

            Property(x => x.KontoD)
                .HasColumnName(@"KontoD")
                .IsOptional()
                .IsUnicode(false)
                .HasMaxLength(10);
        }
    }
}
