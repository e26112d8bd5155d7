/*
 * Maps StoreCategory to its table with EF6 fluent configuration: a required name of up to 50
 * characters, a bounded description, and two optional one-to-many links.
 */
namespace RalreVel.Kiosk.Data.Configuration
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using Core.Domain.Menu;
    using Core.Domain.Store;
    using Core.Domain.Resource;

    public class StoreCategoryConfiguration : EntityTypeConfiguration<StoreCategory>
    {
        public StoreCategoryConfiguration()
        {
            ToTable("StoreCategory");
            Property(s => s.Name).IsRequired().HasMaxLength(50);
            Property(s => s.Description).HasMaxLength(255);


            // WithOptional leaves CategoryId nullable, so a store can exist without a category;
            // contents below follow the same rule through StoreCategoryId.
            HasMany(c => c.Stores)
              .WithOptional(s => s.Category)
              .HasForeignKey(s => s.CategoryId);

            HasMany(c => c.Contents)
              .WithOptional(s => s.StoreCategory)
              .HasForeignKey(s => s.StoreCategoryId);




        }
    }
}
