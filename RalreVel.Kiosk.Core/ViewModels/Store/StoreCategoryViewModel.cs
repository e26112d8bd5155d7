/*
 * Store category for views, mapped from StoreCategory by AutoMapper.
 */
namespace RalreVel.Kiosk.Core.ViewModels.Store
{
    public class StoreCategoryViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
