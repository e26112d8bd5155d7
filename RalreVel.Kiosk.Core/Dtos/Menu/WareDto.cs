using System.Collections.Generic;

namespace RalreVel.Kiosk.Core.Dtos.Menu
{
    /// <summary>
    /// A ware of the menu as the kiosk shows and orders it; Price already has the discount taken off.
    /// </summary>
    public class WareDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }

        public int DiscountPrice { get; set; }

        public int TaxPercent { get; set; }

        public int TaxPrice { get; set; }

        public string Description { get; set; }

        public string Ingredients { get; set; }

        public string Image { get; set; }

        public List<ExtraDto> Extras { get; set; }
    }
}
