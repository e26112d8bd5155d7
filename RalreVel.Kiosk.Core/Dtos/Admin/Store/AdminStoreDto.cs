/*
 * Store as the admin pages edit it; AutoMapper maps it to and from Store by member name, so a
 * property with no namesake on Store is not carried either way.
 */
namespace RalreVel.Kiosk.Core.Dtos.Admin.Store
{
    public class AdminStoreDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsActive { get; set; }

        public bool? IsDeleted { get; set; }

        /// <summary>
        /// The software's name, e.g. "Zennenex".
        /// </summary>
        public string Software { get; set; }

        public int? CategoryId { get; set; }

        public string BaseAddress { get; set; }

        public string InterfaceKey { get; set; }

        public string LogoImage { get; set; }
    }
}
