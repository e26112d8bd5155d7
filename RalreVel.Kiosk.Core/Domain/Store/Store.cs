/*
 * Store entity: its name, active and online flags, base address, software type and interface key.
 * It also holds its menu categories, content files, clients, payment accounts and an optional
 * StoreCategory.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.Client;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.Domain.Store
{
    public class Store : BaseEntity
    {
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// IsActive starts false, so a new store is inactive until set.
        /// </summary>
        public bool IsActive { get; set; }

        public StoreOnlineStatus OnlineStatus { get; set; }

        public string BaseAddress { get; set; }

        /// <summary>
        /// Software defaults to 0, the enum's only value.
        /// </summary>
        public SoftwareType Software { get; set; }

        public string InterfaceKey { get; set; }

        public virtual ICollection<Category> WareCategories { get; set; } = new List<Category>();

        /// <summary>
        /// Contents and OwnedContents are two separate ContentFile collections, matching the two
        /// store references ContentFile keeps.
        /// </summary>
        public virtual ICollection<ContentFile> Contents { get; set; } = new List<ContentFile>();

        public virtual ICollection<ContentFile> OwnedContents { get; set; } = new List<ContentFile>();

        public virtual ICollection<Client.Client> Clients { get; set; } = new List<Client.Client>();

        public virtual ICollection<PaymentAccount> PaymentAccounts { get; set; } = new List<PaymentAccount>();

        public int? CategoryId { get; set; }

        public StoreCategory Category { get; set; }


        public int? StoreBankPosId { get; set; }
    }
}
