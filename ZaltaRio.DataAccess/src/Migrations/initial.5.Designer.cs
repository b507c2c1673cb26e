namespace ZaltaRio.DataAccess.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class initial : DbMigration, IMigrationMetadata
    {
        private static object CreateColumns(ColumnBuilder c) => new
            {
                Naziv = c.String(nullable: false, maxLength: 3),
                VrijemePocetka = c.String(maxLength: 30),
                VrijemeZavrsetka = c.String(maxLength: 30),
                KorisnikOd = c.String(maxLength: 10),
                GotovinaId = c.Int(),
                OznakaOperatera = c.String(maxLength: 10),
                OznakaCaxa = c.String(maxLength: 10),
                NazivBl = c.String(maxLength: 50),
                BrojBl = c.String(maxLength: 10),
                PdvId = c.String(maxLength: 1),
                OstvarenPromet = c.Boolean(nullable: false),
                OsnovniPutnickiPromet = c.Boolean(nullable: false),
                ProsireniPutnickiPromet = c.Boolean(nullable: false),
                PutnickiPrijevoz = c.Boolean(nullable: false),
                PrometNaRate = c.Boolean(nullable: false),
                BrojRacuna = c.Int(),
                PrometNaAkontacije = c.Boolean(nullable: false),
                PoslovniProstorToString = c.String(maxLength: 10),
                OpcinaToString = c.String(maxLength: 10),
                GotovinaToString = c.String(maxLength: 3),
                ZkiKod = c.String(maxLength: 6),
                IspravljenRacun = c.Boolean(),
                Datoteka = c.String(maxLength: 8),
                OznakaBl = c.String(maxLength: 10),
                GotovinaId2 = c.String(maxLength: 10, unicode: false),
                GotovinaId3 = c.String(maxLength: 10, unicode: false),
                GotovinaId4 = c.String(maxLength: 10, unicode: false),
                GotovinaId5 = c.String(maxLength: 10, unicode: false),
                GotovinaId6 = c.String(maxLength: 10, unicode: false),
                GotovinaId7 = c.String(maxLength: 10, unicode: false),
                GotovinaId8 = c.String(maxLength: 10, unicode: false),
                GotovinaId9 = c.String(maxLength: 10, unicode: false),
            };
    }
}
