/*
 * Contract for menu extras, addressed by the store id together with the store-side extra id.
 */
using System.Collections.Generic;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Dtos.Menu;

namespace RalreVel.Kiosk.Services.Menu
{
    public interface IExtraService :IService
    {
        Extra Get(int storeId, int storeExtraId);
        void Add(Extra extra);
        void Update(Extra extra);
        /// <summary>
        /// Returns an IQueryable that callers can compose further before it executes.
        /// </summary>
        IQueryable<Extra> GetStoreExtras(int storeId, List<int> storeExtraIds);
        void DeleteRange(List<Extra> wareExtrasForDelete);

    }
}
