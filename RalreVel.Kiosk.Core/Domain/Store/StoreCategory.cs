/*
 * Groups stores under a name and description and holds the content files attached to the group.
 * Both collections start empty, never null.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.Resource;

namespace RalreVel.Kiosk.Core.Domain.Store
{
    public class StoreCategory : BaseEntity
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public virtual ICollection<Store> Stores { get; set; } = new List<Store>();


        public virtual ICollection<ContentFile> Contents { get; set; } = new List<ContentFile>();
    }
}
