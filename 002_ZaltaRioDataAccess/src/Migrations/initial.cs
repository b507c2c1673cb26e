namespace ZaltaRio.DataAccess.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class initial : DbMigration
    {
        public override void Up()
        {
        }

        public override void Down()
        {
            // Foreign keys go first so PL_PosTerminali, KasaFP and Izlaz0 can be dropped whatever
            // the table order below.
            DropForeignKey("dbo.PLKartice", "PosTerminal", "dbo.PL_PosTerminali");
            DropForeignKey("dbo.KasaFPSt", "Broj", "dbo.KasaFP");
            DropForeignKey("dbo.Izlaz", "Broj", "dbo.Izlaz0");
            // The name of the index to drop is derived from this column list, so it must match the
            // columns the index was created with.
            DropIndex("dbo.Zakljucenja", new[] { "Objekat", "Kasa", "Zakljucenje", "Datum" });
            DropIndex("dbo.PLKartice", new[] { "PosTerminal" });
            DropIndex("dbo.KasaFPSt", new[] { "Broj" });
            DropIndex("dbo.Izlaz", new[] { "Broj" });
            DropTable("dbo.Zakljucenja");
            DropTable("dbo.TarifeStope");
            DropTable("dbo.Tarife");
            DropTable("dbo.TarifeKont");
            DropTable("dbo.Stanje");
            DropTable("dbo.PL_PosTerminali");
            DropTable("dbo.PLKartice");
            DropTable("dbo.PartneriTipovi");
            DropTable("dbo.Partneri");
            DropTable("dbo.Objekat");
            DropTable("dbo.Korisnici");
            DropTable("dbo.KasaFPSt");
            DropTable("dbo.KasaFP");
            DropTable("dbo.Izlaz");
            DropTable("dbo.Izlaz0");
            DropTable("dbo.Firma");
            DropTable("dbo.Depozit");
            DropTable("dbo.ArtikliFP");
            DropTable("dbo.Art3x");
        }
    }
}
