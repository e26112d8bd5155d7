// Stand-in for the store back-office server (not served here): its own data, read from a JSON file.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace RalreVel.Kiosk.Stubs.BackOffice
{
    public class BackOfficeData
    {
        public List<StoreData> Stores { get; set; } = new List<StoreData>();

        public List<ImageData> Images { get; set; } = new List<ImageData>();

        public static BackOfficeData Load(string path)
        {
            return JsonConvert.DeserializeObject<BackOfficeData>(File.ReadAllText(path)) ?? new BackOfficeData();
        }
    }

    public class StoreData
    {
        public string InterfaceKey { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 0 out of service, 1 up and running, 2 closed. Only a running store takes orders.
        /// </summary>
        public int Status { get; set; }

        public List<CategoryData> Categories { get; set; } = new List<CategoryData>();

        public List<ExtraData> Extras { get; set; } = new List<ExtraData>();
    }

    public class CategoryData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int? ImageId { get; set; }

        public List<WareData> Wares { get; set; } = new List<WareData>();
    }

    public class WareData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }

        /// <summary>
        /// The served DiscountPrice is computed from it: floor(Price * DiscountPercent / 100).
        /// </summary>
        public int DiscountPercent { get; set; }

        public int TaxPercent { get; set; }

        /// <summary>
        /// 0-6 Sunday to Saturday, 7 every day.
        /// </summary>
        public int DayOfWeek { get; set; } = 7;

        public string Description { get; set; }

        public string Ingredients { get; set; }

        public int? ImageId { get; set; }

        /// <summary>
        /// Ids of this store's extras offered with the ware.
        /// </summary>
        public List<int> ExtraIds { get; set; } = new List<int>();
    }

    public class ExtraData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }
    }

    /// <summary>
    /// An image is drawn on request: a square of Size pixels in Color with a lighter disc, encoded
    /// as Format (png or jpeg).
    /// </summary>
    public class ImageData
    {
        public int Id { get; set; }

        public string Color { get; set; }

        public string Format { get; set; } = "png";

        public int Size { get; set; } = 64;
    }
}
