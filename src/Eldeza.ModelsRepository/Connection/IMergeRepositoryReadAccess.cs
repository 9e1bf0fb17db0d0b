/*
 * Pairs the data provider's read access with the repository read access for merge reads.
 */
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Connection;

public interface IMergeRepositoryReadAccess
{
    IDataProviderReadAccess DataAccess { get; }
    IRepositoryReadAccess RepositoryAccess { get; }
}
