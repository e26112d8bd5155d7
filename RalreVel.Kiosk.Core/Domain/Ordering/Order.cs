/*
 * Customer order entity: optional store and client links, a FactureNo, a mobile number and the
 * delivery place. Its line items are in OrderDetails and its status history is in OrderEvents.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using System.Collections.Generic;

namespace RalreVel.Kiosk.Core.Domain.Ordering
{
    public class Order : BaseEntity
    {
        public int? StoreId { get; set; }

        public int FactureNo { get; set; }

        public Store.Store Store { get; set; }

        public string Mobile { get; set; }

        /// <summary>
        /// Left unset, this is In (0).
        /// </summary>
        public DeliveryPlace DeliveryPlace { get; set; }

        public virtual ICollection<OrderDetail> OrderDetails { get; set; } = new List<OrderDetail>();

        public virtual ICollection<OrderEvent> OrderEvents { get; set; } = new List<OrderEvent>();

        public string Description { get; set; }

        public int? ClientId { get; set; }
        public Client.Client Client { get; set; }

        public int? StoreBankPosId { get; set; }

        public int? StoreOrderId { get; set; }
    }
}
