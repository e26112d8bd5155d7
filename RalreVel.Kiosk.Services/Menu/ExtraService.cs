/*
 * Data access for extras, which are found by store id together with the id the store gives each
 * extra. Add, Update and DeleteRange only stage changes in the repository. Nothing is written
 * until SaveChanges commits the unit of work, and Dispose releases both the repository and the
 * unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Menu
{
    public class ExtraService : IExtraService
    {
        private readonly IExtraRepository _extraRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="extraRepository">Repository for Extras</param>
        /// <param name="unitOfWork">UnitOfWork class</param>
        public ExtraService(IExtraRepository extraRepository, IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _extraRepository = extraRepository;
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        public Extra Get(int storeId, int storeExtraId)
        {
            return _extraRepository.Get(e => e.StoreId == storeId && e.StoreExtraId == storeExtraId);
        }

        public void Add(Extra extra)
        {
            _extraRepository.Add(extra);
        }

        public void Update(Extra extra)
        {
            _extraRepository.Update(extra);
        }

        public IQueryable<Extra> GetStoreExtras(int storeId, List<int> storeExtraIds)
        {
            // Casting to int? lets Contains take StoreExtraId as a nullable value. The cast
            // sequence is lazy and is read only when the returned query runs.
            var wareExtrasIds = storeExtraIds.Cast<int?>();
            return _extraRepository.GetMany(e => e.StoreId == storeId
                && wareExtrasIds.Contains(e.StoreExtraId));
        }

        /// <summary>
        /// Each delete is only staged; it reaches the database when SaveChanges commits.
        /// </summary>
        public void DeleteRange(List<Extra> wareExtrasForDelete)
        {
            foreach (var extra in wareExtrasForDelete)
            {
                _extraRepository.Delete(extra);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // The null-conditional calls let Dispose run even if a dependency was never supplied.
            _extraRepository?.Dispose();
            _unitOfWork?.Dispose();
        }
    }
}
