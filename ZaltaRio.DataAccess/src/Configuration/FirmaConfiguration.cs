/*
 * Maps the Firma entity onto the Firma table as one wide row of optional text columns, each with
 * its own length limit. The key is the two-character Sifra, which the application must supply. Id
 * is a separate column that the database generates, and it is not part of the key. Several
 * property names differ from their column names, so raw SQL against this table must use the names
 * given in HasColumnName.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class FirmaConfiguration : EntityTypeConfiguration<Firma>
    {
        public FirmaConfiguration(string schema = "dbo")
        {
            this.ToTable(schema + ".Firma");

            // Sifra, not Id, identifies the entity, so Find takes a Sifra value and two rows
            // cannot share one.
            this.HasKey(x => x.Sifra);

            // The database still fills in Id on insert and it is read back after saving, even
            // though it plays no part in identifying the entity.
            this.Property(x => x.Id).HasColumnName("Id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(x => x.Sifra).HasColumnName("Sifra").IsRequired().HasMaxLength(2).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // The Naziv property is stored in a column named Firma, the same name as the table.
            this.Property(x => x.Naziv).HasColumnName("Firma").IsOptional().HasMaxLength(150);
            this.Property(x => x.Ime).HasColumnName("Ime").IsOptional().HasMaxLength(255);
            this.Property(x => x.Mesto).HasColumnName("Mesto").IsOptional().HasMaxLength(20);
            this.Property(x => x.Adresa).HasColumnName("Adresa").IsOptional().HasMaxLength(50);
            this.Property(x => x.ZiroRacun).HasColumnName("ZiroRacun").IsOptional().HasMaxLength(50);
            this.Property(x => x.Telefon).HasColumnName("Telefon").IsOptional().HasMaxLength(50);
            this.Property(x => x.Slika).HasColumnName("Slika").IsOptional().HasMaxLength(100);
            this.Property(x => x.Baza).HasColumnName("Baza").IsOptional().HasMaxLength(250);
            this.Property(x => x.MaticniBroj).HasColumnName("MaticniBroj").IsOptional().HasMaxLength(15);
            this.Property(x => x.RegBroj).HasColumnName("RegBroj").IsOptional().HasMaxLength(15);
            this.Property(x => x.SifraDelatnosti).HasColumnName("SifraDelatnosti").IsOptional().HasMaxLength(6);
            this.Property(x => x.Fax).HasColumnName("Fax").IsOptional().HasMaxLength(20);
            this.Property(x => x.Pib).HasColumnName("PIB").IsOptional().HasMaxLength(13);
            this.Property(x => x.SifraPoslovnice).HasColumnName("SifraPoslovnice").IsOptional().HasMaxLength(3);
            // The numbered account columns allow 22 characters, while ZiroRacun above allows 50.
            this.Property(x => x.ZiroRacun1).HasColumnName("ZiroRacun1").IsOptional().HasMaxLength(22);
            this.Property(x => x.ZiroRacun2).HasColumnName("ZiroRacun2").IsOptional().HasMaxLength(22);
            this.Property(x => x.ZiroRacun3).HasColumnName("ZiroRacun3").IsOptional().HasMaxLength(22);
            this.Property(x => x.Banka).HasColumnName("Banka").IsOptional().HasMaxLength(30);
            this.Property(x => x.Banka1).HasColumnName("Banka1").IsOptional().HasMaxLength(30);
            this.Property(x => x.Banka2).HasColumnName("Banka2").IsOptional().HasMaxLength(30);
            this.Property(x => x.Banka3).HasColumnName("Banka3").IsOptional().HasMaxLength(30);
            this.Property(x => x.Opstina).HasColumnName("Opstina").IsOptional().HasMaxLength(30);
            this.Property(x => x.Direktor).HasColumnName("Direktor").IsOptional().HasMaxLength(50);
            this.Property(x => x.PibRadnika).HasColumnName("PIBRadnika").IsOptional().HasMaxLength(13);
            // The column name is lower-case email, unlike the capitalized names used elsewhere in
            // this table.
            this.Property(x => x.Email).HasColumnName("email").IsOptional().HasMaxLength(50);
        }
    }
}
