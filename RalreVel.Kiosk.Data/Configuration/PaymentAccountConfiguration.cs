/*
 * Maps PaymentAccount to its table with a required Name of up to 50 characters, and marks
 * AccountOrder as required as well.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Payment;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class PaymentAccountConfiguration : EntityTypeConfiguration<PaymentAccount>
    {
        public PaymentAccountConfiguration()
        {
            ToTable("PaymentAccount");

            Property(w => w.Name).IsRequired().HasMaxLength(50);
            Property(w => w.AccountOrder).IsRequired();
        }
    }
}
