/*
 * Maps OrderDetail to its table. A detail may point to a ware through WareId and holds optional
 * extras keyed by OrderDetailId, and both links allow a null key.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Ordering;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class OrderDetailConfiguration : EntityTypeConfiguration<OrderDetail>
    {
        public OrderDetailConfiguration()
        {
            ToTable("OrderDetail");

            HasOptional(od => od.Ware)
                .WithMany(w => w.OrderDetails)
                .HasForeignKey(od => od.WareId);

            HasMany(od => od.OrderDetailExtras)
                .WithOptional(ode => ode.OrderDetail)
                .HasForeignKey(od => od.OrderDetailId);
        }
    }
}
