/*
 * Maps the Art3X entity onto the Art3x table for Entity Framework, with a key made of ID and bar
 * code together, and both of those values supplied by the application.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class Art3XConfiguration : EntityTypeConfiguration<Art3X>
    {
        public Art3XConfiguration(string schema = "dbo")
        {
            this.ToTable(schema + ".Art3x");

            // This is a composite key, so one ID may appear on several rows as long as each row
            // has a different bar code.
            this.HasKey(x => new { x.Id, x.BarCode });

            this.Property(x => x.Id).HasColumnName("ID").IsRequired().HasMaxLength(10).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(x => x.BarCode).HasColumnName("Bar_code").IsRequired().HasMaxLength(14).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(x => x.PluNaziv).HasColumnName("plu_naziv").IsOptional().HasMaxLength(25);
            this.Property(x => x.IdDrugi).HasColumnName("ID_drugi").IsOptional().HasMaxLength(10);
        }
    }
}
