/*
 * Maps the card entity to the PLKartice table with Entity Framework 6's fluent API. The key is the
 * pair of terminal and card id, and the application supplies both. Each card row must point at an
 * existing POS terminal through its PosTerminal column, which is both part of the key and the
 * foreign key.
 */
using ZaltaRio.Data;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class PlKarticeConfiguration : EntityTypeConfiguration<PlKartice>
    {
        public PlKarticeConfiguration(string schema = "dbo")
        {
            ToTable(schema + "." + "PLKartice");
            HasKey(x => new { x.PosTerminal, x.CardId });

            Property(x => x.PosTerminal)
                .HasColumnName("PosTerminal")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(x => x.CardId)
                .HasColumnName("CardID")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(x => x.Naziv)
                .HasColumnName("Naziv")
                .IsOptional()
                .HasMaxLength(30);

            Property(x => x.Partner)
                .HasColumnName("Partner")
                .IsOptional()
                .HasMaxLength(8);

            // Precision 5 with scale 2 leaves three integer digits, so values run up to 999.99; a
            // commission of 2.5 is stored as 2.50.
            Property(x => x.Provizija)
                .HasColumnName("Provizija")
                .IsOptional()
                .HasPrecision(5, 2);

            HasRequired(a => a.PlPosTerminali)
                .WithMany(b => b.PlKartices)
                .HasForeignKey(c => c.PosTerminal);
        }
    }
}
