/*
 * Looks up clients through an injected unit of work and client repository. GetClient passes the id
 * straight to the repository's GetById. SaveChanges commits the unit of work, and Dispose releases
 * both dependencies.
 */
using RalreVel.Kiosk.Core.Domain.Client;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Client
{
    public class ClientService : IClientService
    {

        private readonly IUnitOfWork _unitOfWork;
        private readonly IClientRepository _clientRepository;

        public ClientService(IUnitOfWork unitOfWork, IClientRepository clientRepository)
        {
            _unitOfWork = unitOfWork;
            _clientRepository = clientRepository;
        }

        public void Dispose()
        {
            // The repository is disposed before the unit of work. The null-conditional calls let
            // Dispose finish even if either dependency was injected as null.
            _clientRepository?.Dispose();
            _unitOfWork?.Dispose();
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        public Core.Domain.Client.Client GetClient(int id)
        {
            return _clientRepository.GetById(id);
        }
    }
}
