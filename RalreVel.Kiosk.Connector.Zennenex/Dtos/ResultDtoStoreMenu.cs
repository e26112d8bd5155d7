using System.Collections.Generic;

namespace RalreVel.Kiosk.Connector.Zennenex.Dtos
{
    /// <summary>
    /// Answer of api/v1/store/{key}/menu: the store's categories with their wares, and the
    /// store's extras, which wares link to by id.
    /// </summary>
    public class ResultDtoStoreMenu
    {
        public List<OnlineCategoryDto> Categories { get; set; } = new List<OnlineCategoryDto>();

        public List<WareExtraDto> Extras { get; set; } = new List<WareExtraDto>();
    }

    public class OnlineCategoryDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Remote image id as text; null or non-numeric means no image.
        /// </summary>
        public string ImageId { get; set; }

        public List<WareDto> Wares { get; set; } = new List<WareDto>();
    }

    public class WareDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }

        public int DiscountPrice { get; set; }

        public int DiscountPercent { get; set; }

        public int TaxPercent { get; set; }

        /// <summary>
        /// 0-6 Sunday to Saturday, 7 every day (DayInWeek numbering).
        /// </summary>
        public int DayOfWeek { get; set; }

        public string Description { get; set; }

        public string Ingredients { get; set; }

        /// <summary>
        /// Remote image id as text; null or non-numeric means no image.
        /// </summary>
        public string ImageId { get; set; }

        /// <summary>
        /// Ids of the store extras (WareExtraDto.Id) offered with this ware.
        /// </summary>
        public List<int> WareExtras { get; set; } = new List<int>();
    }

    public class WareExtraDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }
    }
}
