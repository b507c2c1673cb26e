namespace ZaltaRio.DataAccess.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class FiscalPrinterOperationTable : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FiscalPrinterOperationTable));
        
        string IMigrationMetadata.Id
        {
            get { return "202512081206432_FiscalPrinterOperationTable"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
