using System;

namespace RalreVel.Kiosk.Core.Domain
{
    /// <summary>
    /// Key and audit fields every stored entity shares. A null IsDeleted counts as not deleted.
    /// </summary>
    public abstract class BaseEntity
    {
        public int Id { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime? DateUpdated { get; set; }

        public bool? IsDeleted { get; set; }
    }
}
