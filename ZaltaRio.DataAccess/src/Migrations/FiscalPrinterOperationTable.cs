/*
 * A migration step whose Up and Down both leave the database schema unchanged.
 */
namespace ZaltaRio.DataAccess.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FiscalPrinterOperationTable : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
