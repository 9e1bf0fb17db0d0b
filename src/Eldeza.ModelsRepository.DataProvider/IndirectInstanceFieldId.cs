using Eldeza.Functional;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Identifies a value field through the chain of families that leads to it, from a product
/// instance or, without one, from the current model's product.
/// </summary>
public readonly record struct IndirectInstanceFieldId(
    Optional<ProductInstanceId> ProductInstanceId,
    NestedFamilyFieldIdInHierarchy FamilyFieldIdChain);
