/*
 * Builds the initial database schema as three tables. AppData is one wide table of settings and
 * amounts. TipJela is a parent table, and each Sastojci row must point to one TipJela row. Down
 * undoes Up in reverse: it removes the constraint and index first, then the tables.
 */
namespace ZaltaRio.DataAccess.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class initial : DbMigration
    {
        public override void Up()
        {
            // Only Id, ZKI, OIB, SigurnosniSustav and BrojPosljednjeg are required; every other
            // column accepts null. The decimal columns use precision 19 and scale 4, which holds
            // up to 15 digits before the point and 4 after, e.g. 123456789012345.6789.
            CreateTable(
                "dbo.AppData",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ZKI = c.String(nullable: false, maxLength: 6),
                        OIB = c.String(nullable: false, maxLength: 3),
                        SigurnosniSustav = c.DateTime(nullable: false),
                        BrojPosljednjeg = c.Int(nullable: false),
                        SifraPrimjer362 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer3640 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer642 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer8640 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer650 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer123000 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer22650 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer22666 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer22750 = c.Decimal(precision: 19, scale: 4),
                        DatumPromjeneCjenika = c.String(maxLength: 12),
                        VrijemePromjeneCjenika = c.String(maxLength: 12),
                        DatumAzuriranjaMinimum = c.DateTime(),
                        SifraAzuriranjaMinimum = c.Int(),
                        BrojTransakcije = c.Int(),
                        Iznos1 = c.Decimal(precision: 19, scale: 4),
                        StopaIznosa2 = c.Int(),
                        SifraIznosa657 = c.Decimal(precision: 19, scale: 4),
                        StopaIznosa3 = c.Int(),
                        StopaIznosa4 = c.Int(),
                        Iznos4 = c.Decimal(precision: 19, scale: 4),
                        Iznos5 = c.Decimal(precision: 19, scale: 4),
                        Iznos6 = c.Decimal(precision: 19, scale: 4),
                        Iznos7 = c.Decimal(precision: 19, scale: 4),
                        Iznos8 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer5150 = c.Decimal(precision: 19, scale: 4),
                        SifraPrimjer9666 = c.Decimal(precision: 19, scale: 4),
                        StopaIznosa5 = c.Int(),
                        Iznos9 = c.Decimal(precision: 19, scale: 4),
                        Iznos10 = c.Decimal(precision: 19, scale: 4),
                        StopaIznosa6 = c.Int(),
                        Iznos11 = c.Decimal(precision: 19, scale: 4),
                        Iznos12 = c.Decimal(precision: 19, scale: 4),
                        RadnoVrijeme = c.String(maxLength: 10),
                        MT = c.String(maxLength: 50),
                        KlasaVrijeme = c.String(maxLength: 10),
                        DbReserv5 = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.Id);
            
            // Each row needs a TipJelaID that exists in TipJela. Because cascadeDelete is true,
            // deleting a TipJela row also deletes every Sastojci row that refers to it. The index
            // on TipJelaID supports lookups of rows by their type.
            CreateTable(
                "dbo.Sastojci",
                c => new
                    {
                        Sastojakid = c.Int(nullable: false, identity: true),
                        RedniBroj = c.Int(nullable: false),
                        Naziv = c.String(nullable: false, maxLength: 100),
                        Cijena = c.Decimal(nullable: false, precision: 19, scale: 4),
                        NorvovikAzuriran = c.String(maxLength: 50),
                        NorvovikTisak = c.String(maxLength: 50),
                        Mt = c.Int(nullable: false),
                        StatusCijene = c.Int(nullable: false),
                        DetaljiOstalo = c.String(maxLength: 10),
                        DetaljiBoje = c.String(maxLength: 10),
                        Sifra = c.Int(nullable: false),
                        TipJelaID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Sastojakid)
                .ForeignKey("dbo.TipJela", t => t.TipJelaID, cascadeDelete: true)
                .Index(t => t.TipJelaID);
            
            // TipJelaID is the identity key that Sastojci refers to. Naziv has no maxLength and no
            // nullable flag, so it allows null and any length. The three int columns are required.
            CreateTable(
                "dbo.TipJela",
                c => new
                    {
                        TipJelaID = c.Int(nullable: false, identity: true),
                        Naziv = c.String(),
                        RedniBroj = c.Int(nullable: false),
                        Stampac = c.Int(nullable: false),
                        LogKlijenta = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipJelaID);
            
        }
        
        /// <summary>
        /// Runs in the reverse order of Up so that no step removes something another object still
        /// depends on.
        /// </summary>
        public override void Down()
        {
            // Drops the constraint first, because TipJela cannot be dropped while Sastojci still
            // refers to it.
            DropForeignKey("dbo.Sastojci", "TipJelaID", "dbo.TipJela");
            DropIndex("dbo.Sastojci", new[] { "TipJelaID" });
            // Can run before Sastojci is dropped only because the foreign key was removed above.
            DropTable("dbo.TipJela");
            DropTable("dbo.Sastojci");
            // AppData has no relations to the other tables, so its place in this order does not
            // matter.
            DropTable("dbo.AppData");
        }
    }
}
