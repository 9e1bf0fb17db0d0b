/*
 * Pairs the product instances held by each exchange owner with repository instances nested in that
 * owner's matched repository product, and gathers the repository instances left unpaired as
 * obsolete per owner. Owners, and instances whose product is absent from matchedProducts, are
 * skipped. A caller-supplied delegate builds the candidate index for each owner. One
 * KeyValuesComparison serves the whole call, so evaluated repository values are cached across
 * owners. A repository instance id claimed earlier, by this owner or another, is reported as a
 * warning and not matched again.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal sealed class NestedInstancesMatcher
{
    private readonly IKeyValueIdentityComparer _keyValueComparer;

    public NestedInstancesMatcher(IKeyValueIdentityComparer keyValueComparer)
    {
        Guard.ThrowIf.Argument.IsNull(keyValueComparer);
        _keyValueComparer = keyValueComparer;
    }

    public ProductInstancesMatch Match(
        IEnumerable<IReadOnlyExchangeProduct> owners,
        ReadOnlyDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> matchedProducts,
        Func<IReadOnlyExchangeProduct, IReadOnlyProduct, NestedInstancesIndex> indexOwnerInstances,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(owners);
        Guard.ThrowIf.Argument.IsStructNotInitialized(matchedProducts.IsValid);
        Guard.ThrowIf.Argument.IsNull(indexOwnerInstances);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        // Reference equality keeps distinct exchange objects as separate keys even if they compare
        // equal by value.
        var matched = ConstantDictionary.CreateBuilder<IReadOnlyExchangeProductInstance, IReadOnlyProductInstance>(ReferenceEqualityComparer.Instance);
        var obsoleteByOwner = ConstantDictionary.CreateBuilder<IReadOnlyExchangeProduct, ConstantList<IReadOnlyProductInstance>>(ReferenceEqualityComparer.Instance);
        var keyValuesComparison = new KeyValuesComparison(_keyValueComparer);
        // Claimed ids are tracked across all owners, not reset per owner.
        var matchedInstanceIds = new HashSet<ProductInstanceId>();

        foreach (var owner in owners)
        {
            if (!matchedProducts.TryGetValue(owner, out var ownerProduct))
            {
                continue;
            }

            var ownerInstances = indexOwnerInstances(owner, ownerProduct);
            // Starts as every candidate of the owner; matched ones are removed, and what remains
            // becomes the owner's obsolete list.
            var unmatchedInstances = new HashSet<IReadOnlyProductInstance>(ownerInstances.Instances.AsEnumerable());

            foreach (var productInstance in owner.ProductInstances)
            {
                if (!matchedProducts.TryGetValue(productInstance.Product, out var instancedProduct))
                {
                    continue;
                }

                var matchedInstance = FindInstance(productInstance, instancedProduct, ownerInstances, keyValuesComparison);
                if (matchedInstance is not null)
                {
                    // The first exchange instance to claim a repository instance keeps it; a later
                    // claimant is only logged and stays out of the matched map.
                    if (!matchedInstanceIds.Add(matchedInstance.Id))
                    {
                        operationDiagnosticLog.Report(Resources.Diagnostics.RepositoryProductInstanceMatchedMoreThanOnce(matchedInstance.Id), OutputLevel.Warning);
                    }
                    else
                    {
                        matched.Add(productInstance, matchedInstance);
                        unmatchedInstances.Remove(matchedInstance);
                    }
                }
            }

            // Owners with nothing left over get no entry, and neither do owners skipped above.
            if (unmatchedInstances.Count > 0)
            {
                obsoleteByOwner.Add(owner, unmatchedInstances.ToConstantList());
            }
        }

        return new(matched.MoveToConstant(), obsoleteByOwner.MoveToConstant());
    }

    private static IReadOnlyProductInstance? FindInstance(
        IReadOnlyExchangeProductInstance productInstance,
        IReadOnlyProduct instancedProduct,
        NestedInstancesIndex ownerInstances,
        KeyValuesComparison keyValuesComparison)
    {
        // For a linear product the search covers all of the owner's instances and LinearSegments
        // decides the fit; otherwise only instances already grouped under the instanced product's
        // id are tried.
        var isLinear = productInstance.Product is IReadOnlyExchangeLinearProduct;
        var candidates = isLinear ? ownerInstances.Instances : ownerInstances.OfProduct(instancedProduct);

        for (var index = 0; index < candidates.Count; index++)
        {
            var candidate = candidates[index];
            // Candidates are tried in list order and the first whose keys match and which fits the
            // product is returned.
            if (keyValuesComparison.AreIdentical(productInstance.KeyProperties, candidate) && IsInstanceOf(candidate, instancedProduct, isLinear))
            {
                return candidate;
            }
        }

        return null;
    }

    private static bool IsInstanceOf(IReadOnlyProductInstance candidate, IReadOnlyProduct instancedProduct, bool isLinear)
    {
        if (!isLinear)
        {
            return candidate.Product.ProductId.Equals(instancedProduct.ProductId);
        }

        return LinearSegments.IsInstanceOf(candidate, instancedProduct);
    }
}
