/*
 * Decides which construction in a destination product's tree a product being copied there should
 * be mapped to. ResolveMapping returns None when the destination is itself a construction or the
 * copied product has no root construction. Otherwise it returns a resolution that reports a
 * missing destination tree, reports no candidates, names the resolved construction, or lists
 * candidates to choose from. The set of destination constructions that already hold mapped
 * instances of the same product is computed once. That set is shared by the current-construction
 * verdict, the single-candidate check and the choice list. Those three steps run in that order,
 * and the first one that yields a construction wins.
 */
using System.Collections.Generic;
using Eldeza.Constructions.Commands;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using static Guard.ThrowIf;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// Resolves the construction a product being copied to the current construction is mapped to.
    /// </summary>
    internal static class ConstructionMappingResolver
    {
        /// <summary>
        /// Resolves the construction a product being copied to the destination product is mapped to.
        /// </summary>
        /// <param name="destinationProduct">A product the product to map is being copied to.</param>
        /// <param name="productToMap">A product being copied to the destination product.</param>
        /// <param name="currentConstructionId">An identifier of a construction being processed when copying the objects.</param>
        /// <returns> A value indicating if the construction is resolved, unresolved, or neither.</returns>
        internal static Optional<ConstructionMappingResolution> ResolveMapping(IReadOnlyProduct destinationProduct,
                                                                               IReadOnlyProduct productToMap,
                                                                               ProductInstanceId currentConstructionId)
        {
            Argument.IsNull(destinationProduct, nameof(destinationProduct));
            Argument.IsNull(productToMap, nameof(productToMap));

            if (ConstructionProducts.IsConstruction(destinationProduct))
            {
                // A product being copied to a construction is not mapped to a construction.
                return Optional<ConstructionMappingResolution>.None;
            }

            if (!ConstructionNavigation.TryGetRootConstruction(productToMap, out var rootConstructionOfProductToMap))
            {
                // The product does not belong to any construction, so it is not mapped to a construction.
                return Optional<ConstructionMappingResolution>.None;
            }

            if (!ConstructionNavigation.TryGetRootConstruction(destinationProduct, out var destinationRootConstruction))
            {
                // DetermineTreeAbsence asserts that its host is not a construction; that holds
                // here because construction destinations already returned None above. The
                // resolution carries whether the destination has no root construction or several
                // of them.
                return ConstructionMappingResolution.WithoutDestinationTree(destinationProduct.DetermineTreeAbsence());
            }

            // Candidates are matched by the product of the copied product's root construction, not
            // by that root's instance id, so any construction of the same product in the
            // destination tree can qualify.
            var requiredConstructionProductId = rootConstructionOfProductToMap.Product.Id;
            var mappableConstructionIds = ConstructionMappings.SelectMappingCandidates(destinationRootConstruction,
                                                                                       requiredConstructionProductId);

            if (mappableConstructionIds.Count == 0)
            {
                // Unlike None, this says the product does belong to a construction, but no
                // construction of the required product was selected in the destination tree.
                return ConstructionMappingResolution.NoCandidates;
            }

            // The destination product and the copied product's id are passed, with an empty set as
            // the last argument; the result feeds all three decision steps below.
            var constructionsWithMappedInstances =
                ConstructionMappings.SelectConstructionsWithMappedInstancesOf(destinationProduct,
                                                                              productToMap.Id,
                                                                              ConstantSet<ProductInstanceId>.Empty);

            // The current construction is consulted first, so a construction its rule names is
            // used even when several candidates exist.
            var currentConstructionVerdict = JudgeByCurrentConstruction(mappableConstructionIds,
                                                                        constructionsWithMappedInstances,
                                                                        currentConstructionId);

            if (currentConstructionVerdict.TryGetConstruction(out var mappedConstruction))
            {
                return ConstructionMappingResolution.Resolved(mappedConstruction.ConstructionId);
            }

            // Reached only when the current construction gives none: candidates [C1] with C1 not
            // in the mapped set resolve to C1, while [C1] with C1 in the set, or [C1, C2], fall
            // through to Unresolved.
            if (TryGetSingleCandidate(mappableConstructionIds, constructionsWithMappedInstances, out var singleConstructionId))
            {
                return ConstructionMappingResolution.Resolved(singleConstructionId);
            }

            // The verdict's IsChoiceAmongInnerCandidates picks which candidate selection builds
            // the list; only the inner selection also receives the current construction id.
            var candidatesForChoice = SelectCandidatesForChoice(destinationRootConstruction,
                                                                requiredConstructionProductId,
                                                                constructionsWithMappedInstances,
                                                                currentConstructionId,
                                                                currentConstructionVerdict.IsChoiceAmongInnerCandidates);

            return ConstructionMappingResolution.Unresolved(candidatesForChoice);
        }

        /// <summary>
        /// An invalid current id means no construction is being processed, so the None verdict is
        /// returned without wrapping any candidates.
        /// </summary>
        private static CurrentConstructionVerdict<MappingCandidate> JudgeByCurrentConstruction(
            ConstantList<ProductInstanceId> candidateIds,
            HashSet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct,
            ProductInstanceId currentConstructionId)
        {
            if (!currentConstructionId.IsValid)
            {
                return CurrentConstructionVerdict<MappingCandidate>.None;
            }

            var mappingCandidates = WrapMappingCandidates(candidateIds, constructionsWithMappedInstancesOfSameProduct);
            return CurrentConstructionMappingRule.Judge(mappingCandidates, currentConstructionId);
        }

        private static bool TryGetSingleCandidate(ConstantList<ProductInstanceId> candidateIds,
                                                  HashSet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct,
                                                  out ProductInstanceId singleCandidateId)
        {
            // Even a single candidate is not mapped silently when the product has a mapped instance in it.
            if (candidateIds.Count == 1 && !constructionsWithMappedInstancesOfSameProduct.Contains(candidateIds[0]))
            {
                singleCandidateId = candidateIds[0];
                return true;
            }

            // On failure the out value is ProductInstanceId.Empty, which callers must not use.
            singleCandidateId = ProductInstanceId.Empty;
            return false;
        }

        private static ConstantList<ConstructionCandidate> SelectCandidatesForChoice(
            IReadOnlyProductInstance destinationRootConstruction,
            ProductId requiredConstructionProduct,
            HashSet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct,
            ProductInstanceId currentConstructionId,
            bool isChoiceAmongInnerCandidates)
        {
            // The choice list is rebuilt by walking the whole destination tree from its root,
            // separately from the id list used in the earlier steps.
            var constructionsInTree = ConstructionNavigation.SelectConstructionsInTree(destinationRootConstruction);

            if (!isChoiceAmongInnerCandidates)
            {
                return ConstructionCandidates.SelectMappingCandidates(constructionsInTree,
                                                                      requiredConstructionProduct,
                                                                      constructionsWithMappedInstancesOfSameProduct);
            }

            return ConstructionCandidates.SelectInnerMappingCandidates(constructionsInTree,
                                                                       requiredConstructionProduct,
                                                                       constructionsWithMappedInstancesOfSameProduct,
                                                                       currentConstructionId);
        }

        /// <summary>
        /// The array keeps the order of candidateIds, and each entry is flagged by membership in
        /// the mapped-instance set so the current-construction rule can see which candidates
        /// already hold the product.
        /// </summary>
        private static MappingCandidate[] WrapMappingCandidates(ConstantList<ProductInstanceId> candidateIds,
                                                                HashSet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct)
        {
            var mappingCandidates = new MappingCandidate[candidateIds.Count];

            for (var i = 0; i < mappingCandidates.Length; i++)
            {
                var constructionId = candidateIds[i];
                var hasMappedInstanceOfSameProduct = constructionsWithMappedInstancesOfSameProduct.Contains(constructionId);
                mappingCandidates[i] = new MappingCandidate(constructionId, hasMappedInstanceOfSameProduct);
            }

            return mappingCandidates;
        }

        /// <summary>
        /// Carries only the id and flag the current-construction rule reads through
        /// IConstructionMappingCandidate.
        /// </summary>
        private readonly struct MappingCandidate : IConstructionMappingCandidate
        {
            internal MappingCandidate(ProductInstanceId constructionId, bool hasMappedInstanceOfSameProduct)
            {
                ConstructionId = constructionId;
                HasMappedInstanceOfSameProduct = hasMappedInstanceOfSameProduct;
            }

            public ProductInstanceId ConstructionId { get; }
            public bool HasMappedInstanceOfSameProduct { get; }
        }
    }
}
