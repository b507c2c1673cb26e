/*
 * Maps tax tariffs to the Tarife table, keyed by the Tarifa code, which the application supplies.
 * Several property names differ from their columns, where an underscore separates the suffix.
 * Renaming such a property therefore leaves the column name unchanged, while editing the column
 * string changes which column is read.
 */
using ZaltaRio.Data;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class TarifeConfiguration : EntityTypeConfiguration<Tarife>
    {
        public TarifeConfiguration(string schema = "dbo")
        {
            ToTable(schema + ".Tarife");
            HasKey(x => x.Tarifa);

            // Tarifa is the key and is capped at 4 characters; None states that no value is
            // generated on insert.
            Property(x => x.Tarifa)
                .HasColumnName("Tarifa")
                .IsRequired()
                .HasMaxLength(4)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(x => x.TarifaA)
                .HasColumnName("TarifaA")
                .IsOptional()
                .HasMaxLength(1);

            Property(x => x.NazivTarife)
                .HasColumnName("NazivTarife")
                .IsOptional()
                .HasMaxLength(30);

            Property(x => x.KontoR)
                .HasColumnName("KontoR")
                .IsOptional()
                .HasMaxLength(10);

            // KontoRMp maps to KontoR_MP, and the other KontoR suffix columns follow the same
            // underscore pattern.
            Property(x => x.KontoRMp)
                .HasColumnName("KontoR_MP")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.KontoRVp)
                .HasColumnName("KontoR_VP")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.KontoRKom)
                .HasColumnName("KontoR_KOM")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.KontoRPrenet)
                .HasColumnName("KontoR_Prenet")
                .IsOptional()
                .HasMaxLength(10);

            // Fazni is the only required column besides the key, and ZbirnaStopa and Republicki
            // get no length or precision here.
            Property(x => x.Fazni)
                .HasColumnName("Fazni")
                .IsRequired();

            Property(x => x.ZbirnaStopa)
                .HasColumnName("ZbirnaStopa")
                .IsOptional();

            Property(x => x.Republicki)
                .HasColumnName("Republicki")
                .IsOptional();

            Property(x => x.ZiroRacunR)
                .HasColumnName("ZiroRacunR")
                .IsOptional()
                .HasMaxLength(20);
        }
    }
}
