/*
 * Maps Category to the Category table with a required Name of up to 50 characters. It links
 * categories many-to-many with wares through a CategoryWare join table and gives each category
 * optional contents keyed by WareCategoryId.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Resource;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class CategoryConfiguration : EntityTypeConfiguration<Category>
    {
        public CategoryConfiguration()
        {
            ToTable("Category");
            Property(c => c.Name).IsRequired().HasMaxLength(50);
            Property(c => c.StoreCategoryId).HasMaxLength(128);

            // CategoryId and WareId become the two key columns of CategoryWare, so renaming them
            // here renames database columns.
            HasMany(c => c.Wares)
                .WithMany(w => w.Categories)
                .Map(cw =>
                {
                    cw.MapLeftKey("CategoryId");
                    cw.MapRightKey("WareId");
                    cw.ToTable("CategoryWare");
                });

            HasMany(c => c.Contents)
                .WithOptional(s => s.WareCategory)
                .HasForeignKey(s => s.WareCategoryId);
        }
    }
}
