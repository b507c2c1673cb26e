/*
 * Sets up Entity Framework migrations for ApplicationDbContext: schema changes come only from
 * explicit migration classes, and the Seed step after migrating adds no data.
 */
using Ninject;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using ZaltaRio.Data;
using System.Configuration;
using System.Collections.Concurrent;
using ZaltaRio.DataAccess.DataModel;
using ZaltaRio.EscPos.DataModel;
using System.Data.Entity.Migrations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace ZaltaRio.DataAccess.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<ZaltaRio.DataAccess.Migrations.ApplicationDbContext>
    {
        public Configuration()
        {
            // With this turned off, a model change that lacks its own migration class is never
            // applied automatically.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(ZaltaRio.DataAccess.Migrations.ApplicationDbContext context)
        {
        }
    }
}
