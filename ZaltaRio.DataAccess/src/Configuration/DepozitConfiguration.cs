/*
 * Maps the Depozit entity onto the Depozit table, with a key generated by the database and every
 * other column optional.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class DepozitConfiguration : EntityTypeConfiguration<Depozit>
    {
        public DepozitConfiguration(string schema = "dbo")
        {
            this.ToTable(schema + ".Depozit");

            this.HasKey(x => x.Id);

            // Identity means the database assigns ID on insert and Entity Framework reads it back,
            // so any value set before saving is not sent.
            this.Property(x => x.Id).HasColumnName("ID").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(x => x.Datum).HasColumnName("Datum").IsOptional();
            // Precision 19 with scale 4 allows up to 15 digits before the decimal point and 4
            // after; Izlaz below uses the same setting.
            this.Property(x => x.Ulaz).HasColumnName("Ulaz").IsOptional().HasPrecision(19, 4);
            this.Property(x => x.Izlaz).HasColumnName("Izlaz").IsOptional().HasPrecision(19, 4);
            this.Property(x => x.Opis).HasColumnName("Opis").IsOptional().HasMaxLength(20);
            this.Property(x => x.FCDC).HasColumnName("FCDC").IsOptional().HasMaxLength(36);
            this.Property(x => x.Operater).HasColumnName("Operater").IsOptional().HasMaxLength(3);
            this.Property(x => x.Kasa).HasColumnName("Kasa").IsOptional().HasMaxLength(3);
        }
    }
}
