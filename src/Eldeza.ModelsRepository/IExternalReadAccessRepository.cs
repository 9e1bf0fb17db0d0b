/*
 * External repository that can be read through a single read connection.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository;

public interface IExternalReadAccessRepository : IExternalRepository
{
    IRepositoryReadConnection ReadConnection();
}
