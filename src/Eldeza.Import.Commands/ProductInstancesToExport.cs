/*
 * Holds the owner product, lists of nested product instance info keyed by instance id, and a set
 * of used system ids. The constructor rejects a null owner or an uninitialized collection and
 * stores the values without further processing.
 */
namespace Eldeza.Import.Commands;

using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

using System.Collections.Generic;


public sealed class ProductInstancesToExport
{
    public ProductInstancesToExport (
        ProductInfo owner,
        ConstantDictionary<InstanceId, IReadOnlyList<ProductInstanceInfo>> nestedProductInstances,
        ConstantSet<InstanceId> usedSystemIds)
    {
        // Both constant collections are structs, so they are checked for initialization instead of
        // null. The owner is a reference and is checked for null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(nestedProductInstances.IsValid, nameof(nestedProductInstances));
        Guard.ThrowIf.Argument.IsStructNotInitialized(usedSystemIds.IsValid, nameof(usedSystemIds));
        Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));

        Owner = owner;
        NestedProductInstances = nestedProductInstances;
        UsedSystemIds = usedSystemIds;
    }


    public ProductInfo Owner { get; }


    public ConstantDictionary<InstanceId, IReadOnlyList<ProductInstanceInfo>> NestedProductInstances { get; }


    public ConstantSet<InstanceId> UsedSystemIds { get; }
}
