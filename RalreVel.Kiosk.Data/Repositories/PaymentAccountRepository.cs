/*
 * Gives PaymentAccount entities the shared data access of RepositoryBase, built from the supplied
 * database factory.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class PaymentAccountRepository : RepositoryBase<PaymentAccount>, IPaymentAccountRepository
    {
        public PaymentAccountRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
