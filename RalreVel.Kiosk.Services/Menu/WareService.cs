/*
 * Data access for wares, which are found by store id together with the store's own ware id, held
 * as a string. Add, Update and DeleteRange stage changes in the repository, and SaveChanges
 * commits them through the unit of work. Dispose releases both dependencies.
 */
using System.Collections.Generic;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Menu
{
    public class WareService : IWareService
    {
        private readonly IWareRepository _wareRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wareRepository">Repository for Wares</param>
        /// <param name="unitOfWork">UnitOfWork class</param>
        public WareService(IWareRepository wareRepository, IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _wareRepository = wareRepository;
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        public Ware Get(int storeId, int storeWareId)
        {
            // The int id is turned into text to match the string column, so 42 matches "42" but
            // not "042".
            return _wareRepository.Get(w => w.StoreId == storeId && w.StoreWareId == storeWareId.ToString());
        }

        public void Update(Ware ware)
        {
            _wareRepository.Update(ware);
        }

        public void Add(Ware ware)
        {
            _wareRepository.Add(ware);
        }

        public IQueryable<Ware> GetStoreWares(int storeId, List<int> waresIds)
        {
            // The ids become strings to match StoreWareId; the Select is lazy and runs when the
            // returned query is executed.
            var storeWareIds = waresIds.Select(e => e.ToString());

            return _wareRepository.GetMany(e => e.StoreId == storeId
                                                && storeWareIds.Contains(e.StoreWareId));
        }

        /// <summary>
        /// Deletes are only staged here; SaveChanges must follow to apply them.
        /// </summary>
        public void DeleteRange(IEnumerable<Ware> forDelete)
        {
            foreach (var ware in forDelete)
            {
                _wareRepository.Delete(ware);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            _wareRepository?.Dispose();
            _unitOfWork?.Dispose();
        }
    }
}
