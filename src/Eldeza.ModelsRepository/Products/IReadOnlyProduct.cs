/*
 * Read-only product: a root repository object and deprecatable instance composition. It exposes
 * its ids, read-only views and families, along with typed predefined family lookups.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Products;

public interface IReadOnlyProduct : IReadOnlyProductInstanceComposition, IReadOnlyRepositoryRootObject, IDeprecatable
{
    ProductId Id { get; }

    /// <summary>
    /// A separate ModelId, distinct from the ProductId returned by Id.
    /// </summary>
    ModelId ProductId { get; }

    IEnumerable<IReadOnlyProductView> ModelViewsRead { get; }

    bool TryGetModelView(ViewId viewId, [MaybeNullWhen(false)] out IReadOnlyProductView view);

    bool TryGetModelView<TView>(ViewId viewId, [MaybeNullWhen(false)] out TView view)
        where TView : class, IReadOnlyProductView;

    /// <summary>
    /// Takes the nested instance ids as a read-only list and yields the resulting ids as a
    /// sequence.
    /// </summary>
    IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances);

    IEnumerable<ReadOnlyProductFamily> Families { get; }
    IEnumerable<ReadOnlyProductFamily> GetFamilies(FamilyFacadeId facadeId);
    ReadOnlyProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

    /// <summary>
    /// Unlike IProduct.GetPredefinedFamilies, any predefined facade is accepted here, not only
    /// multiple-family ones.
    /// </summary>
    IEnumerable<ReadOnlyProductPredefinedFamily<T>> GetPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade;

    ReadOnlyProductPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;
}
