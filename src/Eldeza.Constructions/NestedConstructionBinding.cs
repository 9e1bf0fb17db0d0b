/*
 * An immutable pair of an instance and the construction id it is bound to; the constructor rejects
 * a null instance and an invalid id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

public readonly struct NestedConstructionBinding
{
    internal NestedConstructionBinding(IReadOnlyProductInstance boundInstance, ProductInstanceId constructionId)
    {
        ThrowIf.Argument.IsNull(boundInstance);
        ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid);
        BoundInstance = boundInstance;
        ConstructionId = constructionId;
    }

    public IReadOnlyProductInstance BoundInstance { get; }

    public ProductInstanceId ConstructionId { get; }
}
