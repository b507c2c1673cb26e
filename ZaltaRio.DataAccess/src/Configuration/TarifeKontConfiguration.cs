/*
 * Maps the TarifeKont table with the same tariff code key and KontoR columns as the Tarife
 * mapping, but with a longer NazivTarife limit and without Fazni or ZiroRacunR. Tarifa gets no
 * DatabaseGeneratedOption, and EF conventions do not generate string keys, so the application
 * still supplies it.
 */
using ZaltaRio.Data;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class TarifeKontConfiguration : EntityTypeConfiguration<TarifeKont>
    {
        public TarifeKontConfiguration(string schema = "dbo")
        {
            ToTable(schema + ".TarifeKont");
            HasKey(x => x.Tarifa);

            Property(x => x.Tarifa)
                .HasColumnName("Tarifa")
                .IsRequired()
                .HasMaxLength(4);

            // NazivTarife allows 50 characters here against 30 in Tarife, so a name copied from
            // this table into Tarife can be too long.
            Property(x => x.NazivTarife)
                .HasColumnName("NazivTarife")
                .IsOptional()
                .HasMaxLength(50);

            Property(x => x.TarifaA)
                .HasColumnName("TarifaA")
                .IsOptional()
                .HasMaxLength(1);

            Property(x => x.ZbirnaStopa)
                .HasColumnName("ZbirnaStopa")
                .IsOptional();

            Property(x => x.Republicki)
                .HasColumnName("Republicki")
                .IsOptional();

            // The KontoR columns use the same underscore names and the same limit of 10 as in
            // Tarife.
            Property(x => x.KontoR)
                .HasColumnName("KontoR")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.KontoRMp)
                .HasColumnName("KontoR_MP")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.KontoRVp)
                .HasColumnName("KontoR_VP")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.KontoRPrenet)
                .HasColumnName("KontoR_Prenet")
                .IsOptional()
                .HasMaxLength(10);

            Property(x => x.KontoRKom)
                .HasColumnName("KontoR_KOM")
                .IsOptional()
                .HasMaxLength(10);
        }
    }
}
