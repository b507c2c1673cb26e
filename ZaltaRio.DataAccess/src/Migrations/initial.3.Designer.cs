namespace ZaltaRio.DataAccess.Migrations {
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class initial : DbMigration, IMigrationMetadata {
        private void CreateDocumentTable(string tableName) {
            CreateTable(tableName, c => new {
                Id = c.Int(nullable: false), 
                StoreId = c.Decimal(precision: 19, scale: 4), 
                EuDocNum = c.String(maxLength: 6), 
                CreatedDate = c.DateTime(), 
                UpdatedDate = c.DateTime(), 
                EuDocType = c.Int(), 
                BcCreatedDate = c.DateTime(), 
                BcCreatedUserId = c.String(maxLength: 3), 
                Active = c.Boolean(nullable: false), 
                ProcessStatus = c.Short(), 
                EuDocId = c.Int(), 
                IsCanceled = c.Boolean(nullable: false), 
                BcUpdatedUserId = c.String(maxLength: 15), 
                Status = c.Int(), 
                TotalBaseAmount = c.Decimal(precision: 10, scale: 4), 
                WarehouseId = c.String(maxLength: 3), 
                PartnerId = c.String(maxLength: 50), 
                IsApproved = c.Boolean(nullable: false), 
                TransferStatus = c.Short(), 
                CreatedBy = c.String(maxLength: 50), 
                LastApprovedBy = c.String(maxLength: 50), 
                ReferenceAccount = c.String(maxLength: 50), 
                Printed = c.Byte(), 
                PrintCount = c.Byte(), 
                PosCloseId = c.String(maxLength: 3), 
                FiscalOfflineDocNum = c.String(maxLength: 6), 
                Quantity = c.Decimal(precision: 10, scale: 4), 
                PaymentMethodId = c.String(maxLength: 3), 
                EditedBy1 = c.Byte(), 
                EditedBy2 = c.Byte(), 
                TotalAmount = c.Decimal(precision: 19, scale: 4), 
            });
        }

        private void CreateCancellationTable(string tableName) {
            CreateTable(tableName, c => new {
                Id = c.Int(nullable: false), 
                CancelReasonId = c.Int(nullable: false), 
                DocEDDMId = c.Int(), 
                TotalBaseAmount = c.Decimal(precision: 10, scale: 4), 
                TotalNetAmount = c.Decimal(precision: 10, scale: 4), 
                StoreId = c.Decimal(precision: 19, scale: 4), 
                TotalTax = c.Decimal(precision: 10, scale: 4), 
                CancelationGUID = c.String(maxLength: 50), 
                SuperId = c.Int(), 
                IsCanceled = c.Boolean(nullable: false), 
                IsStorned = c.Boolean(nullable: false), 
                TotalAmount = c.Decimal(precision: 10, scale: 4), 
                FisicalZNumber = c.Int(), 
                ClientFee = c.Decimal(precision: 10, scale: 4), 
                FisicalRacNum = c.String(maxLength: 4), 
                Active = c.Boolean(), 
            });
        }
    }
}
