/*
 * Contract for menu wares, addressed by the store id together with the store-side ware id, plus
 * bulk lookup and removal.
 */
using System.Collections.Generic;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.Menu;

namespace RalreVel.Kiosk.Services.Menu
{
    public interface IWareService : IService
    {
        Ware Get(int storeId, int storeWareId);
        void Update(Ware ware);
        void Add(Ware ware);
        IQueryable<Ware> GetStoreWares(int storeId, List<int> waresIds);
        void DeleteRange(IEnumerable<Ware> forDelete);
        
    }
}
