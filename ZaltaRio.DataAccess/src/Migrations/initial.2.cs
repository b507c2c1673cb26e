/*
 * Builds the first fiscal schema: Up creates tables for invoices, invoice items, printer
 * operations, tax rates and fiscal devices, and Down drops all five in reverse order. No foreign
 * keys are declared here, so FiscalInvoiceID in the items and tax-rate tables links to
 * FiscalInvoices.ID only by matching values. Columns built with c.String() or c.DateTime() and no
 * nullable argument accept NULL.
 */
namespace ZaltaRio.DataAccess.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class initial : DbMigration
    {
        /// <summary>
        /// Each CreateTable call takes a lambda whose anonymous-type property names become the
        /// column names, and PrimaryKey then picks the key columns from that same shape.
        /// </summary>
        public override void Up()
        {
            // Totals use precision 18 and scale 2, which leaves at most 16 digits before the point
            // and two after it, so a value such as 1234.567 cannot be stored exactly. ID is an
            // identity column, so the database assigns it on insert. RequestStatus and
            // RequestError set no maxLength, so unlike the other strings here they have no length
            // cap.
            CreateTable(
                "dbo.FiscalInvoices",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        POSId = c.Int(nullable: false),
                        OZNPOSPR = c.String(maxLength: 20),
                        IIC = c.String(maxLength: 50),
                        FIC = c.String(maxLength: 50),
                        DateSent = c.DateTime(),
                        DateReceived = c.DateTime(),
                        LastError = c.String(maxLength: 50),
                        RetryCount = c.Int(nullable: false),
                        FiscalInvoiceType = c.Byte(nullable: false),
                        TotalAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TotalVATAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TotalTourismVATAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DocumentType = c.String(maxLength: 20),
						CashierName = c.String(maxLength: 50),
                        CashierCode = c.String(maxLength: 50),
                        SendStatus = c.Short(nullable: false),
                        CreationDateTime = c.DateTime(),
						IsOffline = c.Boolean(nullable: false),
						RequestStatus = c.String(),
                        RequestError = c.String(),
						ResendCounter = c.Byte(),
						ResendEventDateTime = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Item amounts carry scale 8 and Quantity carries scale 5, which leaves 10 and 13
            // digits before the point. VATRate has scale 0, so it holds whole rates such as 20 but
            // cannot hold 5.5 exactly. Unit allows only a single character.
            CreateTable(
                "dbo.FiscalInvoicesItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        FiscalInvoiceID = c.Int(nullable: false),
                        TariffCode = c.String(maxLength: 30),
                        ItemName = c.String(maxLength: 100),
                        ItemCode = c.String(maxLength: 50),
                        UnitPrice = c.Decimal(nullable: false, precision: 18, scale: 8),
                        Quantity = c.Decimal(nullable: false, precision: 18, scale: 5),
                        RegularDiscountAmount = c.Decimal(nullable: false, precision: 18, scale: 8),
                        TotalAmount = c.Decimal(nullable: false, precision: 18, scale: 8),
                        VATAmount = c.Decimal(nullable: false, precision: 18, scale: 8),
                        TourismVATAmount = c.Decimal(nullable: false, precision: 18, scale: 8),
                        VATRate = c.Decimal(nullable: false, precision: 18, scale: 0),
                        Order = c.Int(nullable: false),
						Unit = c.String(maxLength: 1),
                        DepartmentId = c.Int(nullable: false),
                        CIN = c.String(maxLength: 10),
                        GoodsOrServices = c.Boolean(nullable: false),
                        ExciseDutyAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
						SDCItemName = c.String(maxLength: 36),
                    })
                .PrimaryKey(t => t.ID);
            
            // IIC allows 50 characters here, as in FiscalInvoices.
            CreateTable(
                "dbo.FiscalPrinterOperation",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        POSId = c.Int(nullable: false),
                        OZNPOSPR = c.String(maxLength: 20),
                        Date = c.DateTime(),
                        CashierCode = c.String(maxLength: 50),
                        CashierName = c.String(maxLength: 50),
                        SendStatus = c.Short(nullable: false),
                        CreationDateTime = c.DateTime(),
                        IsOffline = c.Boolean(nullable: false),
                        IIC = c.String(maxLength: 50),
                        FIC = c.String(maxLength: 50),
                        DateSent = c.DateTime(),
                        DateReceived = c.DateTime(),
                        Error = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.ID);
            
            // The key combines FiscalInvoiceID, TaxGroupId and TaxCategoryId. One invoice
            // therefore holds one row per group-and-category pair, and a second row for the same
            // pair is rejected. The amount ranges are narrow: BaseAmount (8,3) tops out at
            // 99999.999, TaxAmount (8,2) at 999999.99 and RateValue (4,1) at 999.9. Label and
            // CurrencyCode are non-Unicode, one and three characters long.
            CreateTable(
                "dbo.FiscalTaxRates",
                c => new
                    {
                        FiscalInvoiceID = c.Int(nullable: false),
                        TaxGroupId = c.Int(nullable: false),
                        TaxCategoryId = c.Int(nullable: false),
                        BaseAmount = c.Decimal(precision: 8, scale: 3),
                        TaxAmount = c.Decimal(precision: 8, scale: 2),
                        Rate = c.Decimal(precision: 5, scale: 2),
                        Label = c.String(maxLength: 1, unicode: false),
                        RateValue = c.Decimal(precision: 4, scale: 1),
                        CategoryType = c.Int(),
                        IsExempt = c.Boolean(),
                        CurrencyCode = c.String(maxLength: 3, unicode: false),
                        Status = c.Short(),
                        ValidFrom = c.DateTime(),
                        ValidTo = c.DateTime(),
                    })
                .PrimaryKey(t => new { t.FiscalInvoiceID, t.TaxGroupId, t.TaxCategoryId });
            
            // ID is not an identity column, so every insert must supply its own value. All other
            // columns here are nullable.
            CreateTable(
                "dbo.FiscalDevices",
                c => new
                    {
                        ID = c.Int(nullable: false),
                        OZNPOSPR = c.String(maxLength: 20),
                        SerialNumber = c.String(maxLength: 20),
                        Name = c.String(maxLength: 50),
                        DateFrom = c.DateTime(),
                        DateTo = c.DateTime(),
                        TaxNumber = c.String(maxLength: 10),
                        Location = c.String(maxLength: 50),
                        Status = c.Short(),
                        IsActive = c.Boolean(),
                        Code = c.String(maxLength: 6),
                        BusinessUnit = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        /// <summary>
        /// Dropping a table also discards every row stored in it, so rolling back loses all fiscal
        /// data recorded since Up ran.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.FiscalDevices");
            DropTable("dbo.FiscalTaxRates");
            DropTable("dbo.FiscalPrinterOperation");
            DropTable("dbo.FiscalInvoicesItems");
            DropTable("dbo.FiscalInvoices");
        }
    }
}
