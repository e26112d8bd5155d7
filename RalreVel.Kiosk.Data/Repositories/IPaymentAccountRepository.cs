/*
 * Repository of PaymentAccount entities, adding nothing to the generic IRepository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Core.Domain.Payment;
    using Infrastructure;

    public interface IPaymentAccountRepository : IRepository<PaymentAccount>
    {
    }
}
