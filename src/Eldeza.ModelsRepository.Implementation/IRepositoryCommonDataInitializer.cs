/*
 * Initializes common repository data through a connection data access.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.Implementation;

internal interface IRepositoryCommonDataInitializer
{
    void Initialize( IRepositoryConnectionDataAccess access );
}
