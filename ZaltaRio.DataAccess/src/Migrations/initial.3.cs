/*
 * Defines the initial Entity Framework 6 code-first migration for nine tables in the dbo schema.
 * Up creates them and Down drops the same nine in reverse order, returning the schema to its state
 * before Up ran. The migrations framework calls Up when this migration is applied and Down when it
 * is rolled back. No foreign keys or indexes are declared, so no constraint in this migration ties
 * one table to another. Only the first three tables get a primary key here.
 */
namespace ZaltaRio.DataAccess.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class initial : DbMigration
    {
        /// <summary>
        /// Each CreateTable call builds its columns from an anonymous type, and each property name
        /// becomes a column name. A builder called without nullable: false gives a nullable column.
        /// A string column without unicode: false is created as nvarchar.
        /// </summary>
        public override void Up()
        {
            // Pkys is the only identity column here; Kna is a plain non-null short. The text columns use
            // unicode: false, so they are stored as single-byte varchar and only hold characters
            // from the database code page.
            CreateTable(
                "dbo.Vstct",
                c => new
                    {
                        Pkys = c.Int(nullable: false, identity: true),
                        Kys = c.String(maxLength: 50, unicode: false),
                        Atx = c.String(maxLength: 30, unicode: false),
                        Kna = c.Short(nullable: false),
                        Cnm = c.String(maxLength: 30, unicode: false),
                        Jll = c.String(unicode: false, storeType: "ntext"),
                        Lok = c.String(unicode: false, storeType: "ntext"),
                    })
                .PrimaryKey(t => t.Pkys);
            
            // Kys is required, up to 50 characters. The five Byte columns are non-null, so every
            // row must supply a value from 0 to 255 for each of them. Kna is a plain non-null
            // short; Pkys is the only identity column.
            CreateTable(
                "dbo.Sifre",
                c => new
                    {
                        Pkys = c.Int(nullable: false, identity: true),
                        Kys = c.String(nullable: false, maxLength: 50, unicode: false),
                        Cnm = c.String(maxLength: 30, unicode: false),
                        Aim = c.String(maxLength: 50, unicode: false),
                        Stp = c.String(maxLength: 50, unicode: false),
                        Nmr = c.String(maxLength: 50, unicode: false),
                        Sfr = c.String(maxLength: 150, unicode: false),
                        Dug = c.String(maxLength: 30, unicode: false),
                        Dgr = c.String(maxLength: 30, unicode: false),
                        Rrs = c.Byte(nullable: false),
                        Str = c.Byte(nullable: false),
                        Gsr = c.Byte(nullable: false),
                        Bsr = c.Byte(nullable: false),
                        Spr = c.Byte(nullable: false),
                        Per = c.String(maxLength: 30, unicode: false),
                        Atx = c.String(maxLength: 30, unicode: false),
                        Kna = c.Short(nullable: false),
                        Jll = c.String(unicode: false, storeType: "ntext"),
                        Lok = c.String(unicode: false, storeType: "ntext"),
                    })
                .PrimaryKey(t => t.Pkys);
            
            // Most amounts here use storeType money with precision 19 and scale 4, so each keeps
            // at most four fractional digits and must fit the SQL Server money range of roughly
            // plus or minus 922 trillion. Every money column is non-null, so a row with a null
            // amount is rejected. Zbn, Pld and Uop are required strings of at most 3, 4 and 1
            // characters, so a five-character Pld value is rejected. Rbt, Psr and Txi are also
            // non-null.
            CreateTable(
                "dbo.OrderLine",
                c => new
                    {
                        Pkys = c.Int(nullable: false, identity: true),
                        Kys = c.String(nullable: false, maxLength: 50, unicode: false),
                        Kls = c.String(maxLength: 50, unicode: false),
                        Pdk = c.String(maxLength: 50, unicode: false),
                        Zbn = c.String(nullable: false, maxLength: 3, unicode: false),
                        Ky1 = c.String(maxLength: 50, unicode: false),
                        Nzv = c.String(maxLength: 50, unicode: false),
                        Kzn = c.String(maxLength: 50, unicode: false),
                        Znk = c.String(maxLength: 30, unicode: false),
                        Rbt = c.Int(nullable: false),
                        Can = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Kol = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Bru = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Dug = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Pzk = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Psr = c.Boolean(nullable: false),
                        Mjr = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Ilm = c.String(maxLength: 50, unicode: false),
                        Ddv = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Ese = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Pzv = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Uko = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Ska = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Kor = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Dua = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Tko = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Doh = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Nep = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Atx = c.String(maxLength: 50, unicode: false),
                        Aln = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Pld = c.String(nullable: false, maxLength: 4, unicode: false),
                        Art = c.String(maxLength: 50, unicode: false),
                        Uop = c.String(nullable: false, maxLength: 1, unicode: false),
                        Tdk = c.String(maxLength: 10, unicode: false),
                        Ddk = c.String(maxLength: 10, unicode: false),
                        Fis = c.String(maxLength: 10, unicode: false),
                        Vpd = c.String(maxLength: 10, unicode: false),
                        Ilc = c.String(maxLength: 10, unicode: false),
                        Cen = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Dpa = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Imd = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Krt = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Atx2 = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Atx3 = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Sca = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Txi = c.Boolean(nullable: false),
                        Unp = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Ecr = c.String(maxLength: 6, unicode: false),
                        Irt = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Im2 = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Ipr = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Apr = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Kuk = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Dro = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Dtl = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                        Nop = c.Decimal(nullable: false, precision: 19, scale: 4, storeType: "money"),
                    })
                .PrimaryKey(t => t.Pkys);
            
            // No PrimaryKey call follows, so Pkys is an identity column but no key constraint is
            // created for it in this migration. Tip and Nbr are required. Dat and Vrm are varchar
            // text of up to 50 characters, not date or time types, so the database does not check
            // their format. Pos is the only non-null numeric column.
            CreateTable(
                "dbo.Orders",
                c => new
                    {
                        Pkys = c.Int(nullable: false, identity: true),
                        Tip = c.String(nullable: false, maxLength: 4, unicode: false),
                        Nbr = c.String(nullable: false, maxLength: 50, unicode: false),
                        Dat = c.String(maxLength: 50, unicode: false),
                        Vrm = c.String(maxLength: 50, unicode: false),
                        Brd = c.String(maxLength: 1, unicode: false),
                        Bps = c.String(maxLength: 1, unicode: false),
                        Kos = c.String(maxLength: 6, unicode: false),
                        Knk = c.String(maxLength: 6, unicode: false),
                        Pos = c.Int(nullable: false),
                        Ofc = c.String(maxLength: 1, unicode: false),
                    });
            
            // Id is non-null but not an identity column, so every insert must supply its own Id.
            // With no key declared, nothing in this table stops two rows from sharing an Id. Name
            // has no unicode: false, so it is nvarchar(50).
            CreateTable(
                "dbo.Sequences",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(maxLength: 50),
                    });
            
            // Rate is a nullable decimal(5,2), so it holds values up to 999.99 with two fractional
            // digits: 18.5 is stored as 18.50, and 1000 does not fit. CategoryId and RateId are
            // non-null shorts. The CategoryId column name matches the one in TaxCategories, but no
            // foreign key links the two tables.
            CreateTable(
                "dbo.TaxRates",
                c => new
                    {
                        CategoryId = c.Short(nullable: false),
                        RateId = c.Short(nullable: false),
                        Name = c.String(maxLength: 30),
                        Label = c.String(maxLength: 8),
                        Rate = c.Decimal(precision: 5, scale: 2),
                    });
            
            // Active is a nullable bit, so a row may hold true, false or null, and code that reads
            // it must handle null.
            CreateTable(
                "dbo.TaxCategories",
                c => new
                    {
                        CategoryId = c.Short(nullable: false),
                        Name = c.String(maxLength: 30),
                        Label = c.String(maxLength: 8),
                        Active = c.Boolean(),
                    });
            
            // Code (at most 3 characters) and Number are the only required columns. The eleven
            // Amount columns are plain decimal(19,4), not money, and each is nullable. They allow
            // up to 15 digits before the point and 4 after, so 123.45678 cannot be stored exactly.
            // Flag is a nullable bit, and Label is nvarchar(6).
            CreateTable(
                "dbo.Totals",
                c => new
                    {
                        Code = c.String(nullable: false, maxLength: 3),
                        Number = c.Int(nullable: false),
                        Amount1 = c.Decimal(precision: 19, scale: 4),
                        Amount2 = c.Decimal(precision: 19, scale: 4),
                        Amount3 = c.Decimal(precision: 19, scale: 4),
                        Amount4 = c.Decimal(precision: 19, scale: 4),
                        Amount5 = c.Decimal(precision: 19, scale: 4),
                        Flag = c.Boolean(),
                        Amount6 = c.Decimal(precision: 19, scale: 4),
                        Label = c.String(maxLength: 6),
                        Amount7 = c.Decimal(precision: 19, scale: 4),
                        Amount8 = c.Decimal(precision: 19, scale: 4),
                        Amount9 = c.Decimal(precision: 19, scale: 4),
                        Amount10 = c.Decimal(precision: 19, scale: 4),
                        Amount11 = c.Decimal(precision: 19, scale: 4),
                    });
            
            // Type, at most 4 characters, is the only required column. Count and Position are
            // nullable ints, unlike the non-null Pos in Orders. Code1 to Code5 are each
            // nvarchar(10).
            CreateTable(
                "dbo.DocumentCodes",
                c => new
                    {
                        Type = c.String(nullable: false, maxLength: 4),
                        Name = c.String(maxLength: 50),
                        Status = c.String(maxLength: 1),
                        Count = c.Int(),
                        Position = c.Int(),
                        Code1 = c.String(maxLength: 10),
                        Code2 = c.String(maxLength: 10),
                        Code3 = c.String(maxLength: 10),
                        Code4 = c.String(maxLength: 10),
                        Code5 = c.String(maxLength: 10),
                    });
            
        }
        
        /// <summary>
        /// Drops every table that Up created, along with all their rows, so rolling back this
        /// migration keeps none of the data they held.
        /// </summary>
        public override void Down()
        {
            // Tables are dropped in the reverse of their creation order. No foreign key declared
            // in this migration links them, so no drop here waits on another.
            DropTable("dbo.DocumentCodes");
            DropTable("dbo.Totals");
            DropTable("dbo.TaxCategories");
            DropTable("dbo.TaxRates");
            DropTable("dbo.Sequences");
            DropTable("dbo.Orders");
            DropTable("dbo.OrderLine");
            DropTable("dbo.Sifre");
            // Vstct was the first table created in Up, so it is dropped last.
            DropTable("dbo.Vstct");
        }
    }
}
