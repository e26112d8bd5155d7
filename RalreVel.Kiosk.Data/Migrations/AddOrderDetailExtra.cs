namespace RalreVel.Kiosk.Data.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddOrderDetailExtra : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201810091310591_AddOrderDetailExtra"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return Resources.GetString("Source"); }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddOrderDetailExtra));
        
        public override void Up()
        {
            CreateTable(
                "dbo.OrderDetailExtra",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        OrderDetailId = c.Int(nullable: false),
                        ExtraId = c.Int(nullable: false),
                        CreateDateTime = c.DateTime(),
                        UpdateDateTime = c.DateTime(),
                        Deleted = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Extra", t => t.ExtraId)
                .ForeignKey("dbo.OrderDetail", t => t.OrderDetailId)
                .Index(t => t.OrderDetailId)
                .Index(t => t.ExtraId);
            
            AlterColumn("dbo.Extra", "StoreExtraId", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.OrderDetailExtra", "OrderDetailId", "dbo.OrderDetail");
            DropForeignKey("dbo.OrderDetailExtra", "ExtraId", "dbo.Extra");
            DropIndex("dbo.OrderDetailExtra", new[] { "ExtraId" });
            DropIndex("dbo.OrderDetailExtra", new[] { "OrderDetailId" });
            AlterColumn("dbo.Extra", "StoreExtraId", c => c.String(maxLength: 128));
            DropTable("dbo.OrderDetailExtra");
        }
    }
}
