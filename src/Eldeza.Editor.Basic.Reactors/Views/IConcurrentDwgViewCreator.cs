using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ViewDocuments;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// Builds drawing views for a product, with the families a drawing view needs.
/// </summary>
public interface IConcurrentDwgViewCreator
{
    /// <summary>
    /// Adds a new drawing view to <paramref name="product"/> with fresh families set from <paramref name="creationData"/>.
    /// </summary>
    IProductSpaceDwgView CreateView(IProduct product, ProductDwgViewCreationData creationData);

    /// <summary>
    /// Adds a new drawing view to <paramref name="product"/>, cloning each family that <paramref name="sourceView"/> holds.
    /// </summary>
    IProductSpaceDwgView CreateViewCloningFamiliesIfPossible(IProduct product, ProductDwgViewCreationData creationData,
        IReadOnlyProductSpaceDwgView sourceView, ICloningRepositoryAccess cloningAccess);
}
