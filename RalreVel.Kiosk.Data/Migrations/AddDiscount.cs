namespace RalreVel.Kiosk.Data.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddDiscount : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202311141711156_AddDiscount"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddDiscount));
        
        public override void Up()
        {
            AddColumn("dbo.OrderDetail", "DiscountPrice", c => c.Int(nullable: true));
            Sql("update dbo.Setting set Description = 'EghtesadeNovin = 1, Saderat = 2, Melli = 3, Saman = 4, Parsian = 5, BehPardakht = 6' where Id = 24");
        }
        
        public override void Down()
        {
            DropColumn("dbo.OrderDetail", "DiscountPrice");
        }
    }
}
