/*
 * Exposes the data provider shared by a temporary repository.
 */
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Implementation;

internal interface IConcurrentTemporaryRepositoryWithCommonDataProvider
{
     IRepositoryDataProvider DataProvider { get; }
}
