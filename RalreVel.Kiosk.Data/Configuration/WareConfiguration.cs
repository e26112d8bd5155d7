/*
 * Maps Ware to its table: a required name and price, bounded text fields, and nullable day,
 * discount and tax columns, plus optional links from content rows.
 */
namespace RalreVel.Kiosk.Data.Configuration
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using Core.Domain.Menu;
    using Core.Domain.Resource;

    public class WareConfiguration : EntityTypeConfiguration<Ware>
    {
        public WareConfiguration()
        {
            ToTable("Ware");
            Property(w => w.Name).IsRequired().HasMaxLength(50);
            Property(w => w.DayOfWeek).IsOptional();
            Property(w => w.Description).HasMaxLength(255);
            Property(w => w.Ingredients).IsOptional().HasMaxLength(255);
            Property(w => w.StoreWareId).HasMaxLength(128);
            Property(w => w.Price).IsRequired();
            // Discount and tax are each mapped in both percent and price form as separate nullable
            // columns, set independently of one another.
            Property(w => w.DiscountPercent).IsOptional();
            Property(w => w.DiscountPrice).IsOptional();
            Property(w => w.TaxPercent).IsOptional();
            Property(w => w.TaxPrice).IsOptional();
            HasMany(c => c.Contents)
              .WithOptional(s => s.Ware)
              .HasForeignKey(s => s.WareId);

        }
    }
}
