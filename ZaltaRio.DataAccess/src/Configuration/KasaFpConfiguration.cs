/*
 * Maps the KasaFp entity onto the schema-qualified KasaFP table for Entity Framework 6, naming
 * every column, choosing required or optional, and fixing decimal precision, string length and
 * string encoding. All mapping happens in the constructor, so it applies once an instance is added
 * to a model builder's configurations. The entity has a single key and no navigation or
 * foreign-key mappings here, so it stands alone in the model.
 */
using ZaltaRio.Data;
using Fiskalizacija.Models;
using System.Data.Entity.ModelConfiguration;
using System.Security.Permissions;

namespace ZaltaRio.DataAccess.Configuration
{
    internal class KasaFpConfiguration : EntityTypeConfiguration<KasaFp>
    {
        public KasaFpConfiguration(string schema = "dbo")
        {
            // The schema argument is prefixed as is, so the default yields "dbo.KasaFP".
            ToTable(schema + ".KasaFP");
            HasKey(x => x.Broj);

            // Broj is the whole key and is not generated by the database, so each new row must
            // carry a Broj set in code before saving.
            Property(x => x.Broj).HasColumnName(@"Broj").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(x => x.Dokument).HasColumnName(@"Dokument").IsOptional().HasMaxLength(50);
            Property(x => x.Datum).HasColumnName(@"Datum").IsOptional();
            // Precision 12 with scale 2 allows up to 9999999999.99; the payment split columns
            // further down use 10,2 and top out at 99999999.99.
            Property(x => x.Iznos).HasColumnName(@"Iznos").IsOptional().HasPrecision(12,2);
            // Property and column names differ in case here, as with ok, CardID and ValidacijaID
            // below, so raw SQL must use the column names given in these calls.
            Property(x => x.IznosPdv).HasColumnName(@"IznosPDV").IsOptional().HasPrecision(12,2);
            Property(x => x.Placanje).HasColumnName(@"Placanje").IsOptional();
            Property(x => x.Promena).HasColumnName(@"Promena").IsOptional();
            Property(x => x.Partner).HasColumnName(@"Partner").IsOptional().HasMaxLength(8);
            Property(x => x.Valuta).HasColumnName(@"Valuta").IsOptional();
            Property(x => x.Protokol).HasColumnName(@"Protokol").IsOptional();
            Property(x => x.Knjizeno).HasColumnName(@"Knjizeno").IsRequired();
            // IsRequired makes the column NOT NULL, so this value is always written on insert and
            // update.
            Property(x => x.Ok).HasColumnName(@"ok").IsRequired();
            Property(x => x.Operater).HasColumnName(@"Operater").IsOptional();
            // IsUnicode(false) maps to a non-Unicode column, and the length of 6 limits the stored
            // value to six characters.
            Property(x => x.Objekat).HasColumnName(@"Objekat").IsOptional().IsUnicode(false).HasMaxLength(6);
            Property(x => x.Kasa).HasColumnName(@"Kasa").IsOptional().IsUnicode(false).HasMaxLength(3);
            Property(x => x.Zakljucenje).HasColumnName(@"Zakljucenje").IsOptional();
            Property(x => x.SysDatum).HasColumnName(@"SysDatum").IsOptional();
            Property(x => x.Iznos2).HasColumnName(@"Iznos2").IsOptional().HasPrecision(10,2);
            Property(x => x.Gotovina).HasColumnName(@"Gotovina").IsOptional().HasPrecision(10,2);
            Property(x => x.Kartica).HasColumnName(@"Kartica").IsOptional().HasPrecision(10,2);
            Property(x => x.Racun).HasColumnName(@"Racun").IsOptional().HasPrecision(10,2);
            Property(x => x.Kredit).HasColumnName(@"Kredit").IsOptional().HasPrecision(10,2);
            Property(x => x.Opis).HasColumnName(@"Opis").IsOptional().HasMaxLength(150);
            Property(x => x.Faktura).HasColumnName(@"Faktura").IsOptional().IsUnicode(false).HasMaxLength(50);
            Property(x => x.ExterniBroj).HasColumnName(@"ExterniBroj").IsOptional();
            Property(x => x.ExterniDokument).HasColumnName(@"ExterniDokument").IsOptional().HasMaxLength(40);
            Property(x => x.ExterniPromena).HasColumnName(@"ExterniPromena").IsOptional();
            Property(x => x.CardId).HasColumnName(@"CardID").IsOptional();
            Property(x => x.PoslatNaFp).HasColumnName(@"PoslatNaFP").IsOptional();
            Property(x => x.ZakljucenDan).HasColumnName(@"ZakljucenDan").IsOptional();
            Property(x => x.BrojKartice).HasColumnName(@"BrojKartice").IsOptional().IsUnicode(false).HasMaxLength(20);
            Property(x => x.PosTerminal).HasColumnName(@"PosTerminal").IsOptional();
            Property(x => x.Zamena).HasColumnName(@"Zamena").IsOptional();
            Property(x => x.Povrat).HasColumnName(@"Povrat").IsOptional();
            Property(x => x.BrojRata).HasColumnName(@"BrojRata").IsOptional();
            Property(x => x.PopustNaRacun).HasColumnName(@"PopustNaRacun").IsOptional().HasPrecision(10,2);
            Property(x => x.PartnerPopust).HasColumnName(@"PartnerPopust").IsOptional().IsUnicode(false).HasMaxLength(8);
            Property(x => x.Stornirano).HasColumnName(@"Stornirano").IsOptional();
            Property(x => x.Poslato).HasColumnName(@"Poslato").IsOptional();
            Property(x => x.ValidacijaId).HasColumnName(@"ValidacijaID").IsOptional();
            Property(x => x.KasaABroj).HasColumnName(@"KasaABroj").IsOptional();
            Property(x => x.Putnik).HasColumnName(@"Putnik").IsOptional().HasMaxLength(6);
            // Avans uses 19,4, giving it fifteen integer digits and four decimals, wider than the
            // other amounts in this table.
            Property(x => x.Avans).HasColumnName(@"Avans").IsOptional().HasPrecision(19,4);
            // The lengths of these text fields, 36, 32, 512 and 10, bound what the database column
            // accepts; longer values fail when saved.
            Property(x => x.Jikr).HasColumnName(@"Jikr").IsOptional().HasMaxLength(36);
            Property(x => x.Ikof).HasColumnName(@"Ikof").IsOptional().HasMaxLength(32);
            Property(x => x.QrCode).HasColumnName(@"QrCode").IsOptional().HasMaxLength(512);
            Property(x => x.OperaterCode).HasColumnName(@"OperaterCode").IsOptional().HasMaxLength(10);
            Property(x => x.BusinessUnitCode).HasColumnName(@"BusinessUnitCode").IsOptional().HasMaxLength(10);
            Property(x => x.TcrCode).HasColumnName(@"TcrCode").IsOptional().HasMaxLength(10);
            Property(x => x.IkofRef).HasColumnName(@"IkofRef").IsOptional().HasMaxLength(32);
            Property(x => x.OrderIkofRef).HasColumnName(@"OrderIkofRef").IsOptional().HasMaxLength(32);
            Property(x => x.BrojKarte).HasColumnName(@"BrojKarte").IsOptional().HasMaxLength(30);
            // These three closing properties are required, so the columns are NOT NULL and a value
            // is sent on every insert.
            Property(x => x.OtpremnicaRacun).HasColumnName(@"OtpremnicaRacun").IsRequired();
            Property(x => x.OrderZatvoren).HasColumnName(@"OrderZatvoren").IsRequired();
            Property(x => x.InvoiceFiskType).HasColumnName(@"InvoiceFiskType").IsRequired();
        }
    }
}
