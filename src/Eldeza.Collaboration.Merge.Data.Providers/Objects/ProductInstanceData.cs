/*
 * Holds merge data for a product instance: typed id, optional name, outer composition, product and
 * data type id. IRepositoryObjectData sees the id untyped.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

internal sealed record ProductInstanceData(
    ProductInstanceId Id,
    string? Name,
    OneOfProductInstanceCompositionsData OuterComposition,
    IProductData Product,
    DataTypeId DataTypeId) : IProductInstanceData
{
    InstanceId IRepositoryObjectData.Id => Id.AsUntyped();
}
