/*
 * Payment account that must belong to a store, since StoreId is not nullable.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RalreVel.Kiosk.Core.Domain.Payment
{
    public class PaymentAccount : BaseEntity
    {
        public string Name { get; set; }

        /// <summary>
        /// This single-column unique index spans the whole table, so no two accounts can share an
        /// AccountOrder, even across stores.
        /// </summary>
        [Index(IsUnique = true)]
        public int AccountOrder { get; set; }

        public int StoreId { get; set; }

        public Store.Store Store { get; set; }
    }
}
