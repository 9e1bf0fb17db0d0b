/*
 * Value-equal record for a product with a nullable name; its model id and untyped id both derive
 * from the typed product id.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

[PublicAPI]
internal sealed record ProductData(ProductId Id, String? Name, DataTypeId DataTypeId) :
    IProductData
{
    public ModelId ModelId =>
        Id.ModelId;

    InstanceId IRepositoryObjectData.Id =>
        Id.AsUntyped();
}
