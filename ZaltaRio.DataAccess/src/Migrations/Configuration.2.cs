/*
 * Entity Framework migrations setup for KasaDbContext: schema changes apply only through
 * explicitly added migrations, and no seed data is inserted.
 */
using System.Data.Entity.Migrations;
using ZaltaRio.DataAccess.Context;

namespace ZaltaRio.DataAccess.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<KasaDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(KasaDbContext context)
        {
        }
    }
}
