/*
 * Maps tariff rates to the TarifeStope table under a database-generated Id. One Tarifa code can
 * therefore have several rate rows, each with an optional DatumOd to DatumDo range and an optional
 * DrzavaId. No relationship to the Tarife table is configured here.
 */
using ZaltaRio.Data;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class TarifeStopeConfiguration : EntityTypeConfiguration<TarifeStope>
    {
        public TarifeStopeConfiguration(string schema = "dbo")
        {
            ToTable(schema + ".TarifeStope");
            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("Id")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // IsUnicode(false) makes this a non-Unicode varchar(4) column, unlike the other text
            // columns in these mappings.
            Property(x => x.Tarifa)
                .HasColumnName("Tarifa")
                .IsRequired()
                .IsUnicode(false)
                .HasMaxLength(4);

            Property(x => x.Opis)
                .HasColumnName("Opis")
                .IsOptional()
                .HasMaxLength(30);

            // decimal(10,4) runs up to 999,999.9999, so a rate of 21 is stored as 21.0000.
            Property(x => x.Stopa)
                .HasColumnName("Stopa")
                .IsRequired()
                .HasPrecision(10, 4);

            Property(x => x.DatumOd)
                .HasColumnName("DatumOd")
                .IsOptional();

            Property(x => x.DatumDo)
                .HasColumnName("DatumDo")
                .IsOptional();

            Property(x => x.DrzavaId)
                .HasColumnName("DrzavaId")
                .IsOptional();
        }
    }
}
