/*
 * Tells Entity Framework 6 how the Zakljucenja entity is stored: its table, identity key, column
 * names, lengths, nullability, decimal precision and a unique index over four columns. The
 * constructor does all the work, so the mapping takes effect only once an instance is added to a
 * model builder's configurations. The optional schema argument picks the schema that holds the
 * table.
 */
using ZaltaRio.Data;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class ZakljucenjaConfiguration : EntityTypeConfiguration<Zakljucenja>
    {
        public ZakljucenjaConfiguration(string schema = "dbo")
        {
            // EF6 reads the text before the dot as the schema, so the default gives
            // dbo.Zakljucenja and passing "arhiva" gives arhiva.Zakljucenja.
            ToTable($"{schema}.Zakljucenja");
            // This is a single-column key wrapped in an anonymous type; adding a member here would
            // make the key composite.
            HasKey(x => new { x.Id });
            // The database assigns Id on insert and EF reads it back after SaveChanges, so an Id
            // set before inserting is not sent.
            Property(x => x.Id).HasColumnName(@"Id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Objekat and Kasa are non-null and capped at 6 and 3 characters, and longer values
            // cannot be saved.
            Property(x => x.Objekat).HasColumnName(@"Objekat").IsRequired().HasMaxLength(6);
            Property(x => x.Kasa).HasColumnName(@"Kasa").IsRequired().HasMaxLength(3);
            // Datum and Zakljucenje are required and non-null, since both take part in the unique
            // index below.
            Property(x => x.Datum).HasColumnName(@"Datum").IsRequired();
            Property(x => x.Zakljucenje).HasColumnName(@"Zakljucenje").IsRequired();
            // Precision 19 with scale 4 allows up to 15 digits before the point and 4 after it, so
            // only four fractional digits are kept. IsOptional makes each of these columns
            // nullable.
            Property(x => x.Total).HasColumnName(@"Total").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxA).HasColumnName(@"TaxA").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxB).HasColumnName(@"TaxB").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxC).HasColumnName(@"TaxC").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxD).HasColumnName(@"TaxD").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxE).HasColumnName(@"TaxE").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxF).HasColumnName(@"TaxF").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxG).HasColumnName(@"TaxG").IsOptional().HasPrecision(19, 4);
            Property(x => x.TaxH).HasColumnName(@"TaxH").IsOptional().HasPrecision(19, 4);
            Property(x => x.PosSerijskiBroj).HasColumnName(@"PosSerijskiBroj").IsOptional().HasMaxLength(12);
            Property(x => x.PosFm).HasColumnName(@"PosFM").IsOptional().HasMaxLength(12);
            Property(x => x.SisDatum).HasColumnName(@"SisDatum").IsOptional();
            Property(x => x.BrRacuna).HasColumnName(@"BrRacuna").IsOptional();
            Property(x => x.BrPopusta).HasColumnName(@"BrPopusta").IsOptional();
            Property(x => x.Popusti).HasColumnName(@"Popusti").IsOptional().HasPrecision(19, 4);
            Property(x => x.BrStorna).HasColumnName(@"BrStorna").IsOptional();
            Property(x => x.Storna).HasColumnName(@"Storna").IsOptional().HasPrecision(19, 4);
            Property(x => x.BrArtikala).HasColumnName(@"BrArtikala").IsOptional();
            Property(x => x.BrProdaja).HasColumnName(@"BrProdaja").IsOptional();
            Property(x => x.Gotovina).HasColumnName(@"Gotovina").IsOptional().HasPrecision(19, 4);
            Property(x => x.Cek).HasColumnName(@"Cek").IsOptional().HasPrecision(19, 4);
            Property(x => x.Kartice).HasColumnName(@"Kartice").IsOptional().HasPrecision(19, 4);
            Property(x => x.Kredit).HasColumnName(@"Kredit").IsOptional().HasPrecision(19, 4);
            Property(x => x.StornaTax).HasColumnName(@"StornaTax").IsOptional().HasPrecision(19, 4);
            Property(x => x.Depozit).HasColumnName(@"Depozit").IsOptional().HasPrecision(19, 4);
            Property(x => x.Withdraw).HasColumnName(@"Withdraw").IsOptional().HasPrecision(19, 4);
            Property(x => x.OrderCount).HasColumnName(@"OrderCount").IsOptional();
            Property(x => x.OrderTotal).HasColumnName(@"OrderTotal").IsOptional().HasPrecision(19, 4);
            Property(x => x.OrderTax).HasColumnName(@"OrderTax").IsOptional().HasPrecision(19, 4);
            Property(x => x.OffLineCount).HasColumnName(@"OffLineCount").IsOptional();
            Property(x => x.OffLineTotal).HasColumnName(@"OffLineTotal").IsOptional().HasPrecision(19, 4);
            Property(x => x.OffLineTax).HasColumnName(@"OffLineTax").IsOptional().HasPrecision(19, 4);
            Property(x => x.OperaterCode).HasColumnName(@"OperaterCode").IsOptional().HasMaxLength(10);
            Property(x => x.TcrCode).HasColumnName(@"TcrCode").IsOptional().HasMaxLength(10);
            Property(x => x.BusinessUnitCode).HasColumnName(@"BusinessUnitCode").IsOptional().HasMaxLength(10);
            Property(x => x.OperaterName).HasColumnName(@"OperaterName").IsOptional().HasMaxLength(50);

            // There is one row per object, till, closing and date. A second row with the same four
            // values is rejected by the database, and SaveChanges then throws a DbUpdateException.
            HasIndex(x => new { x.Objekat, x.Kasa, x.Zakljucenje, x.Datum }).IsUnique();
        }
    }
}
