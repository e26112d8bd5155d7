/*
 * Maps OrderEvent to the OrderEvent table and caps Description at 2000 characters, while its Order
 * link is configured from the order side.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Ordering;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class OrderEventConfiguration : EntityTypeConfiguration<OrderEvent>
    {
        public OrderEventConfiguration()
        {
            ToTable("OrderEvent");
            Property(e => e.Description).HasMaxLength(2000);
        }
    }
}
