namespace RalreVel.Kiosk.Data.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddExtraTax : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201811211317438_AddExtraTax"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddExtraTax));
        
        public override void Up()
        {
            AddColumn("dbo.OrderDetailExtra", "Price", c => c.Int(nullable: false));
            AddColumn("dbo.OrderDetailExtra", "TaxPrice", c => c.Int(nullable: false));
            AddColumn("dbo.OrderDetailExtra", "TaxPercent", c => c.Int(nullable: false));
            AddColumn("dbo.OrderDetail", "TaxPercent", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OrderDetail", "TaxPercent");
            DropColumn("dbo.OrderDetailExtra", "TaxPercent");
            DropColumn("dbo.OrderDetailExtra", "TaxPrice");
            DropColumn("dbo.OrderDetailExtra", "Price");
        }
    }
}
