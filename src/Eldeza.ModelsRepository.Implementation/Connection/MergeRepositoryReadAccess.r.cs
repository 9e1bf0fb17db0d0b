/*
 * Pairs a data-provider read view with a repository read view as one immutable record value.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal sealed record MergeRepositoryReadAccess(
    IDataProviderReadAccess DataAccess,
    IRepositoryReadAccess RepositoryAccess
) : IMergeRepositoryReadAccess;
