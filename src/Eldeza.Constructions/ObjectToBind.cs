/*
 * Pairs a writable product instance with the construction id it is to be bound to, and both must
 * be given, with a valid id, when it is created.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

public sealed class ObjectToBind
{
    public ObjectToBind(IProductInstance instance, ProductInstanceId constructionId)
    {
        ThrowIf.Argument.IsNull(instance);
        ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid);
        Instance = instance;
        ConstructionId = constructionId;
    }

    public IProductInstance Instance { get; }

    public ProductInstanceId ConstructionId { get; }
}
