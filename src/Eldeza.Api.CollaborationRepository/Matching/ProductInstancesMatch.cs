/*
 * Holds the outcome of nested instance matching: each exchange instance paired with its repository
 * instance, and, per exchange owner, the repository instances that found no partner.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal sealed class ProductInstancesMatch
{
    public ProductInstancesMatch(
        ConstantDictionary<IReadOnlyExchangeProductInstance, IReadOnlyProductInstance> matched,
        ConstantDictionary<IReadOnlyExchangeProduct, ConstantList<IReadOnlyProductInstance>> obsoleteByOwner)
    {
        // Both dictionaries are structs, so default, uninitialized values are rejected.
        Guard.ThrowIf.Argument.IsStructNotInitialized(matched.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(obsoleteByOwner.IsValid);

        Matched = matched;
        ObsoleteByOwner = obsoleteByOwner;
    }

    public ConstantDictionary<IReadOnlyExchangeProductInstance, IReadOnlyProductInstance> Matched { get; }

    /// <summary>
    /// Contains only owners that have at least one unmatched repository instance.
    /// </summary>
    public ConstantDictionary<IReadOnlyExchangeProduct, ConstantList<IReadOnlyProductInstance>> ObsoleteByOwner { get; }
}
