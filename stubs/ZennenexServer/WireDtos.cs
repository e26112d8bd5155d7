// Stand-in for the store back-office server (not served here): the JSON shapes it serves and reads.
using System;
using System.Collections.Generic;

namespace RalreVel.Kiosk.Stubs.BackOffice
{
    public class StatusResult
    {
        public int Status { get; set; }
    }

    public class MenuResult
    {
        public List<MenuCategory> Categories { get; set; } = new List<MenuCategory>();

        public List<MenuExtra> Extras { get; set; } = new List<MenuExtra>();
    }

    public class MenuCategory
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ImageId { get; set; }

        public List<MenuWare> Wares { get; set; } = new List<MenuWare>();
    }

    public class MenuWare
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }

        public int DiscountPrice { get; set; }

        public int DiscountPercent { get; set; }

        public int TaxPercent { get; set; }

        public int DayOfWeek { get; set; }

        public string Description { get; set; }

        public string Ingredients { get; set; }

        public string ImageId { get; set; }

        public List<int> WareExtras { get; set; } = new List<int>();
    }

    public class MenuExtra
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }
    }

    public class OrderBody
    {
        public string InterfaceKey { get; set; }

        public int FactureNo { get; set; }

        public string Mobile { get; set; }

        public int DeliveryPlace { get; set; }

        public string Description { get; set; }

        public int TotalPrice { get; set; }

        public int TotalDiscountPrice { get; set; }

        public int TotalTaxPrice { get; set; }

        public List<OrderLine> OrderDetails { get; set; } = new List<OrderLine>();
    }

    public class OrderLine
    {
        public int WareId { get; set; }

        public int Quantity { get; set; }

        public int Price { get; set; }

        public int DiscountPrice { get; set; }

        public int TaxPrice { get; set; }

        public int TaxPercent { get; set; }

        public List<OrderLineExtra> Extras { get; set; } = new List<OrderLineExtra>();
    }

    public class OrderLineExtra
    {
        public int ExtraId { get; set; }

        public int Price { get; set; }
    }

    /// <summary>
    /// ResultType: 1 success (OrderId set), 2 failure (Message says why).
    /// </summary>
    public class PlaceOrderResult
    {
        public int ResultType { get; set; }

        public string Message { get; set; }

        public int OrderId { get; set; }
    }

    public class StoredOrder
    {
        public int OrderId { get; set; }

        public DateTime ReceivedAt { get; set; }

        public OrderBody Order { get; set; }
    }
}
