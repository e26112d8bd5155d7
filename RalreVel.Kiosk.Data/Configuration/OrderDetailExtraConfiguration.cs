/*
 * Maps OrderDetailExtra to its table and lets each row optionally reference an Extra through
 * ExtraId, with the extra listing its detail extras.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Ordering;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class OrderDetailExtraConfiguration : EntityTypeConfiguration<OrderDetailExtra>
    {
        public OrderDetailExtraConfiguration()
        {
            ToTable("OrderDetailExtra");

            HasOptional(ode => ode.Extra)
                .WithMany(e => e.OrderDetailExtras)
                .HasForeignKey(ode => ode.ExtraId);
        }
    }
}
