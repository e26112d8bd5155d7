/*
 * Holds the data for one printed order. PrintModel carries the header fields, amounts and
 * settings, and WarePrintModel holds one line item. Neither class contains any logic.
 */
using System.Collections.Generic;

namespace RalreVel.Kiosk.Printer.Models
{
    public class WarePrintModel
    {
        public string Name { get; set; }
        public int Quantity { get; set; }
        public int Price { get; set; }
        public string Extras { get; set; }
    }

    public class PrintModel
    {
        public string MobileNumber { get; set; }
        public int FactureNumber { get; set; }
        public int FactureId { get; set; }

        public string RestaurantName { get; set; }
        public int TaxPrice { get; set; }
        public string MemberName { get; set; }
        public string Address { get; set; }
        public string Logo { get; set; }
        public int TotalExtrasPrice { get; set; }

        /// <summary>
        /// This list is not initialized here, so it stays null until a caller assigns one.
        /// </summary>
        public List<WarePrintModel> Wares { get; set; }
        
        /// <summary>
        /// The property starts as true on every new instance and changes only when a caller sets it
        /// to false.
        /// </summary>
        public bool FillBlackAreas { get; set; } = true;
    }
}
