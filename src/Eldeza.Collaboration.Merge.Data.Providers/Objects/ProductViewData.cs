/*
 * Holds merge data for a product view with an optional catalog. Through IRepositoryObjectData, its
 * typed id is exposed untyped.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

internal sealed record ProductViewData(
    ViewId Id,
    string? Catalog,
    string Name,
    IProductData Product,
    DataTypeId DataTypeId) : IProductViewData
{
    InstanceId IRepositoryObjectData.Id => Id.AsUntyped();
}
