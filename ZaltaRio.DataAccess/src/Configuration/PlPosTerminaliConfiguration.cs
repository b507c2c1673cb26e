/*
 * Maps the POS terminal entity to the PL_PosTerminali table with a single key column that the
 * application supplies rather than the database. The other columns are nullable, and the card
 * mapping links its rows here through PosTerminal.
 */
using ZaltaRio.Data;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class PlPosTerminaliConfiguration : EntityTypeConfiguration<PlPosTerminali>
    {
        /// <summary>
        /// The schema argument is joined to the table name with a dot, so the default gives
        /// dbo.PL_PosTerminali.
        /// </summary>
        public PlPosTerminaliConfiguration(string schema = "dbo")
        {
            ToTable(schema + "." + "PL_PosTerminali");
            HasKey(x => x.PosTerminal);

            Property(x => x.PosTerminal)
                .HasColumnName("PosTerminal")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(x => x.Banka)
                .HasColumnName("Banka")
                .IsOptional()
                .HasMaxLength(30);

            Property(x => x.Partner)
                .HasColumnName("Partner")
                .IsOptional()
                .HasMaxLength(8);

            Property(x => x.Aktivan)
                .HasColumnName("Aktivan")
                .IsOptional();
        }
    }
}
