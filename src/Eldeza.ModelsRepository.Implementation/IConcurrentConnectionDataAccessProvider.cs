/*
 * Creates connection data access for a connection and a data provider; caching is on unless
 * cacheEnabled is passed as false.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;

namespace Eldeza.ModelsRepository.Implementation;

internal interface IConcurrentConnectionDataAccessProvider
{
    IRepositoryConnectionDataAccess NewConnectionQueries( IRepositoryConnection connection, IRepositoryDataProvider dataProvider, bool cacheEnabled = true );
}
