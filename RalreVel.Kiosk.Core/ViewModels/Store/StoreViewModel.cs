/*
 * Store for views, mapped from Store; CategoryName is filled only through AutoMapper name matching
 * or flattening.
 */
namespace RalreVel.Kiosk.Core.ViewModels.Store
{
    public class StoreViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsActive { get; set; }

        public string CategoryName { get; set; }

        public string Image { get; set; }
    }
}
