/*
 * Entity Framework migration that creates the ArticleGroups and TranslationArticleGroups tables in
 * Up and drops them in Down. ArticleGroups is keyed by a string ID of at most four characters.
 * TranslationArticleGroups has its own identity key and a separate four-character ID column, but
 * this migration declares no foreign key or index between the two tables.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace ZaltaRio.DataAccess.Migrations
{
    public partial class initial : DbMigration
    {
        /// <summary>
        /// Applies the migration by creating both tables with their primary keys.
        /// </summary>
        public override void Up()
        {
            // Only ID and outOfDate are non-nullable here, and the five DMF columns are nullable
            // doubles; every other column is a nullable length-limited string, so inserts need
            // only those two values.
            CreateTable(
                "dbo.ArticleGroups",
                c => new
                    {
                        ID = c.String(nullable: false, maxLength: 4),
                        Description = c.String(maxLength: 20),
                        parlevel = c.String(maxLength: 20),
                        internalCode = c.String(maxLength: 10),
                        source = c.String(maxLength: 10),
                        internalTarget = c.String(maxLength: 10),
                        storno = c.String(maxLength: 10),
                        OwnerCode = c.String(maxLength: 10),
                        manualInput = c.String(maxLength: 10),
                        manualbeforeInput = c.String(maxLength: 10),
                        useForCashdesk = c.String(maxLength: 10),
                        compositeOptionalUsage = c.String(maxLength: 10),
                        ImageName = c.String(maxLength: 10),
                        SynCode = c.String(maxLength: 10),
                        recordChangedTime = c.String(maxLength: 10),
                        animLocation = c.String(maxLength: 10),
                        Rang = c.String(maxLength: 10),
                        paperDocNr = c.String(maxLength: 10),
                        osKeyboardLock = c.String(maxLength: 10),
                        storeServiceAmountIfOzero = c.String(maxLength: 10),
                        kitchenPrinter = c.String(maxLength: 10),
                        barPrinter = c.String(maxLength: 10),
                        displayColor = c.String(maxLength: 10),
                        outOfDate = c.Boolean(nullable: false),
                        ComponentCardSumPosition = c.String(maxLength: 1),
                        ComponentCardSumDescription = c.String(maxLength: 30),
                        DMFDepartment = c.Double(),
                        DMFpartner = c.Double(),
                        DMFTarifa = c.Double(),
                        DMFArticle = c.Double(),
                        DMFDiscount = c.Double(),
                        LocassID = c.String(maxLength: 20),
                        ReductionGroup = c.String(maxLength: 20),
                    })
                .PrimaryKey(t => t.ID);
            
            // AgroupID is an identity column, so the database assigns it on insert. ID is
            // non-unicode (varchar) while ArticleGroups.ID is unicode. Amount is decimal(10,4),
            // holding up to six integer digits and four decimals, for example 123456.7890.
            CreateTable(
                "dbo.TranslationArticleGroups",
                c => new
                    {
                        AgroupID = c.Int(nullable: false, identity: true),
                        ID = c.String(nullable: false, maxLength: 4, unicode: false),
                        Name = c.String(maxLength: 30),
                        Amount = c.Decimal(nullable: false, precision: 10, scale: 4),
                        ValidFrom = c.DateTime(),
                        ValidTo = c.DateTime(),
                        ID_Culture = c.Int(),
                    })
                .PrimaryKey(t => t.AgroupID);
        }
        
        /// <summary>
        /// Reverts Up by dropping both tables, which discards their data.
        /// </summary>
        public override void Down()
        {
            // Drops the tables in the reverse of their creation order.
            DropTable("dbo.TranslationArticleGroups");
            DropTable("dbo.ArticleGroups");
        }
    }
}
