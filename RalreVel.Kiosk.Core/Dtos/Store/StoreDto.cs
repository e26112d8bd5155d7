/*
 * Store as the kiosk lists it, mapped from Store by AutoMapper.
 */
namespace RalreVel.Kiosk.Core.Dtos.Store
{
    public class StoreDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Image { get; set; }
    }
}
