/*
 * Client entity tied to at most one Store through the nullable StoreId and its Store navigation.
 */
namespace RalreVel.Kiosk.Core.Domain.Client
{
    public class Client : BaseEntity
    {
        public int? StoreId { get; set; }

        public Store.Store Store { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
