/*
 * Adds a nullable InterfaceKey text column of up to 1024 characters to dbo.Store, and removes it
 * when the migration is reverted.
 */
namespace RalreVel.Kiosk.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddInterfaceKeyTOStore : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Store", "InterfaceKey", c => c.String(maxLength: 1024));
        }
        
        public override void Down()
        {
            // Dropping the column discards any keys already stored in it.
            DropColumn("dbo.Store", "InterfaceKey");
        }
    }
}
