/*
 * Adapts a repository read access to the same adapter interface, passing each lookup straight
 * through with its typed id. This lets the remote every-family views run over a read connection
 * instead of a connection data access.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

public sealed class RepositoryReadConnectionAdapter : IRemoteProductInstanceWithEveryFamilyConnectionAdapter
{
    /// <summary>
    /// Only state: the adapter adds no caching or translation, so its lookups fail exactly when the
    /// read access fails them.
    /// </summary>
    private readonly IRepositoryReadAccess _readConnection;

    public RepositoryReadConnectionAdapter(IRepositoryReadAccess readConnection)
    {
        Guard.ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));
        _readConnection = readConnection;
    }

    /// <inheritdoc />
    public bool TryGetProductInstance(ProductInstanceId id,
                                      [MaybeNullWhen(false)] out IReadOnlyProductInstance productInstance)
        => _readConnection.TryGetProductInstance(id, out productInstance);

    /// <inheritdoc />
    public bool TryGetProduct(ProductId id,
                              [MaybeNullWhen(false)] out IReadOnlyProduct product)
        => _readConnection.TryGetProduct(id, out product);

    /// <inheritdoc />
    public bool TryGetProduct(ModelId id,
                              [MaybeNullWhen(false)] out IReadOnlyProduct product)
        => _readConnection.TryGetProduct(id, out product);
}
