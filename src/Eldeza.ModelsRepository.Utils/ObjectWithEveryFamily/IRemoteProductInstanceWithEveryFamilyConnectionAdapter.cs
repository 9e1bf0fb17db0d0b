using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

/// <summary>
/// The repository connection the remote objects with every family read products and instances
/// through.
/// </summary>
public interface IRemoteProductInstanceWithEveryFamilyConnectionAdapter
{
    bool TryGetProductInstance(ProductInstanceId id, [MaybeNullWhen(false)] out IReadOnlyProductInstance productInstance);

    bool TryGetProduct(ProductId id, [MaybeNullWhen(false)] out IReadOnlyProduct product);

    /// <summary>
    /// The root product of the model.
    /// </summary>
    bool TryGetProduct(ModelId id, [MaybeNullWhen(false)] out IReadOnlyProduct product);
}
