/*
 * Maps Order to the Order table, bounding Mobile to 11 characters and Description to 1000, and
 * ties the order to its details and events through OrderId.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Ordering;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class OrderConfiguration : EntityTypeConfiguration<Order>
    {
        public OrderConfiguration()
        {
            ToTable("Order");
            Property(o => o.Mobile).HasMaxLength(11);
            Property(o => o.Description).HasMaxLength(1000);

            HasMany(o => o.OrderDetails)
                .WithOptional(od => od.Order)
                .HasForeignKey(od => od.OrderId);

            // Unlike a detail, an event is required to have an order.
            HasMany(o => o.OrderEvents)
                .WithRequired(e => e.Order)
                .HasForeignKey(o => o.OrderId);
        }
    }
}
