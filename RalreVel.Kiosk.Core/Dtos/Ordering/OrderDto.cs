/*
 * Order as the services hand it out, mapped from Order by AutoMapper; the lines and their extras
 * map through the OrderDetail and OrderDetailExtra maps, and names such as StoreName are matched
 * by name or flattened path.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.Dtos.Ordering
{
    public class OrderDto
    {
        public int Id { get; set; }

        public int? StoreId { get; set; }

        public string StoreName { get; set; }

        public int FactureNo { get; set; }

        public string Mobile { get; set; }

        public int? ClientId { get; set; }

        public DeliveryPlace DeliveryPlace { get; set; }

        public string Description { get; set; }

        public string ClubDiscountCode { get; set; }

        public string ClubPhone { get; set; }

        public List<OrderDetailDto> OrderDetails { get; set; }
    }
}
