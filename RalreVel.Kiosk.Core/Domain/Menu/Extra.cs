/*
 * Menu extra with an integer Price, linked to the wares that offer it and to the order-line rows
 * that record its use.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.Ordering;

namespace RalreVel.Kiosk.Core.Domain.Menu
{

        public class Extra : BaseEntity
        {
        public string Name { get; set; }
        public int Price { get; set; }

        public virtual ICollection<Ware> Wares { get; set; } = new List<Ware>();

        public virtual ICollection<OrderDetailExtra> OrderDetailExtras { get; set; } = new List<OrderDetailExtra>();

        public Extra()
        {

        }

        /// <summary>
        /// Both store fields are nullable, so an extra can exist without any store.
        /// </summary>
        public int? StoreId { get; set; }
        public int? StoreExtraId { get; set; }  

        public RalreVel.Kiosk.Core.Domain.Store.Store Store { get; set; }

    }


}
