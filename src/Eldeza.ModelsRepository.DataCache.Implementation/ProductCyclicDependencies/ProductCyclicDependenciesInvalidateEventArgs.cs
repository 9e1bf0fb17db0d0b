/*
 * Carries the product ids whose names changed, along with the reference-collection items added and
 * removed, as arguments of an invalidation event.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;

internal sealed class ProductCyclicDependenciesInvalidateEventArgs : EventArgs
{
    public ProductCyclicDependenciesInvalidateEventArgs(
        IReadOnlyCollection<ProductId> changedProductNameIds,
        IReadOnlyCollection<ReferenceCollectionFieldItemAddedEventArgs> itemAddedArgs,
        IReadOnlyCollection<ReferenceCollectionFieldItemRemovedEventArgs> itemRemovedArgs)
    {
        // All three collections are required but may be empty. The properties keep the passed
        // references rather than copies.
        Guard.ThrowIf.Argument.IsNull(itemRemovedArgs);
        Guard.ThrowIf.Argument.IsNull(itemAddedArgs);
        Guard.ThrowIf.Argument.IsNull(changedProductNameIds);
        ChangedProductNameIds = changedProductNameIds;
        ItemAddedArgs = itemAddedArgs;
        ItemRemovedArgs = itemRemovedArgs;
    }

    public IReadOnlyCollection<ProductId> ChangedProductNameIds { get; }

    public IReadOnlyCollection<ReferenceCollectionFieldItemAddedEventArgs> ItemAddedArgs { get; }

    public IReadOnlyCollection<ReferenceCollectionFieldItemRemovedEventArgs> ItemRemovedArgs { get; }
}
