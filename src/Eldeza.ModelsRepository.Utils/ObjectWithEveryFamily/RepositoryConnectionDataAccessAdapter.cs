/*
 * Adapts a repository connection data access to the adapter interface used by the remote
 * every-family views. Each lookup becomes a generic object lookup: instance and product ids are
 * converted to untyped ids, and a model id resolves to that model's root object.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

internal sealed class RepositoryConnectionDataAccessAdapter : IRemoteProductInstanceWithEveryFamilyConnectionAdapter
{
    /// <summary>
    /// Sole dependency: every lookup goes through it, and the adapter keeps no state of its own.
    /// </summary>
    private readonly IRepositoryConnectionDataAccess _connectionDataAccess;

    public RepositoryConnectionDataAccessAdapter(IRepositoryConnectionDataAccess connectionDataAccess)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
        _connectionDataAccess = connectionDataAccess;
    }

    /// <inheritdoc />
    public bool TryGetProductInstance(ProductInstanceId id,
                                      [MaybeNullWhen(false)] out IReadOnlyProductInstance productInstance)
        => _connectionDataAccess.TryGetObject(id.AsUntyped(), out productInstance);

    /// <inheritdoc />
    public bool TryGetProduct(ProductId id,
                              [MaybeNullWhen(false)] out IReadOnlyProduct product)
        => _connectionDataAccess.TryGetObject(id.AsUntyped(), out product);

    /// <inheritdoc />
    public bool TryGetProduct(ModelId id,
                              [MaybeNullWhen(false)] out IReadOnlyProduct product)
        => _connectionDataAccess.TryGetRootObject(id, out product);
}
