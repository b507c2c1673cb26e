namespace ZaltaRio.DataAccess.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;
    
    public sealed partial class initial : System.Data.Entity.Migrations.DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        [Serializable]
        private sealed class cc
        {
            internal global::v<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> yv(ColumnBuilder c)
            {
                return new global::v<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                    c.Int(nullable: false),
                    c.String(maxLength: 13),
                    c.String(maxLength: 50),
                    c.String(maxLength: 3),
                    c.String(maxLength: 4),
                    c.Decimal(precision: 8, scale: 2),
                    c.String(maxLength: 13),
                    c.Int(),
                    c.Decimal(precision: 8, scale: 2),
                    c.Boolean(nullable: false),
                    c.Boolean(nullable: false),
                    c.Boolean(nullable: false),
                    c.Int(),
                    c.Decimal(precision: 5, scale: 2),
                    c.String(maxLength: 1),
                    c.Int(),
                    c.Short(),
                    c.Int(nullable: false, identity: true));
            }

            internal global::w<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> yw(ColumnBuilder c)
            {
                return new global::w<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                    c.Int(nullable: false, identity: true),
                    c.DateTime(),
                    c.Decimal(precision: 19, scale: 4),
                    c.Decimal(precision: 19, scale: 4),
                    c.String(maxLength: 20),
                    c.String(maxLength: 36),
                    c.String(maxLength: 3),
                    c.String(maxLength: 3));
            }

            internal global::aa<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> yx(ColumnBuilder c)
            {
                return new global::aa<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                    c.String(nullable: false, maxLength: 2),
                    c.Int(nullable: false, identity: true),
                    c.String(maxLength: 150),
                    c.String(maxLength: 255),
                    c.String(maxLength: 20),
                    c.String(maxLength: 50),
                    c.String(maxLength: 50),
                    c.String(maxLength: 50),
                    c.String(maxLength: 100),
                    c.String(maxLength: 250),
                    c.String(maxLength: 15),
                    c.String(maxLength: 15),
                    c.String(maxLength: 6),
                    c.String(maxLength: 20),
                    c.String(maxLength: 13),
                    c.String(maxLength: 3),
                    c.String(maxLength: 22),
                    c.String(maxLength: 22),
                    c.String(maxLength: 22),
                    c.String(maxLength: 30),
                    c.String(maxLength: 30),
                    c.String(maxLength: 30),
                    c.String(maxLength: 30),
                    c.String(maxLength: 30),
                    c.String(maxLength: 50),
                    c.String(maxLength: 13),
                    c.String(maxLength: 50));
            }
        }
    }
}
