/*
 * Turns a flat list of constructions in a tree into ConstructionCandidate lists. Binding
 * candidates take every construction, each flagged as having no mapped instance. Mapping
 * candidates keep only constructions of one required product, optionally only those inside an
 * enclosing construction, and flag those that already hold a mapped instance of the same product.
 * The two mapping entry points validate their arguments and then share CollectMappingCandidates.
 */
namespace Eldeza.Constructions.CommandHandlers
{
	using Eldeza.Constructions.Commands;
	using Eldeza.ModelsRepository;
	using Eldeza.ModelsRepository.DataProvider;
	using Prisarix.Collections.WriteProtected.Constant.List;
	using Prisarix.Common.Guard;
	using System.Collections.Generic;

	internal static class ConstructionCandidates
	{
		internal static ConstantList<ConstructionCandidate> SelectBindingCandidates(ConstantList<ConstructionInTree> constructionsInTree)
		{
			// IsValid false marks a default ConstantList struct, which is rejected. An empty but
			// valid list gives an empty result.
			Guard.ThrowIf.Argument.IsStructNotInitialized(constructionsInTree.IsValid, nameof(constructionsInTree));
			// Capacity equals the input count because every entry becomes exactly one candidate.
			ConstantList<ConstructionCandidate>.Builder candidates = ConstantList.CreateBuilder<ConstructionCandidate>(constructionsInTree.Count);
			foreach(ConstructionInTree constructionInTree in constructionsInTree)
			{
				candidates.Add(ConvertToCandidate(constructionInTree, false));
			}
			return candidates.MoveToConstant();
		}

		internal static ConstantList<ConstructionCandidate> SelectMappingCandidates(ConstantList<ConstructionInTree> constructionsInTree, ProductId requiredConstructionProduct, IReadOnlySet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(constructionsInTree.IsValid, nameof(constructionsInTree));
			// An empty required product id is rejected through the same uninitialised-struct
			// guard.
			Guard.ThrowIf.Argument.IsStructNotInitialized(!requiredConstructionProduct.IsEmpty(), nameof(requiredConstructionProduct));
			Guard.ThrowIf.Argument.IsNull(constructionsWithMappedInstancesOfSameProduct, nameof(constructionsWithMappedInstancesOfSameProduct));
			// The enclosing filter in CollectMappingCandidates applies only when this id IsValid.
			return CollectMappingCandidates(constructionsInTree, requiredConstructionProduct, constructionsWithMappedInstancesOfSameProduct, enclosingConstructionId: ProductInstanceId.Empty);
		}

		/// <summary>
		/// Unlike the product id, constructionId is not guarded here. If it is not IsValid, no
		/// enclosing filter is applied and candidates come from the whole tree.
		/// </summary>
		internal static ConstantList<ConstructionCandidate> SelectInnerMappingCandidates(ConstantList<ConstructionInTree> constructionsInTree, ProductId requiredConstructionProduct, IReadOnlySet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct, ProductInstanceId constructionId)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(constructionsInTree.IsValid, nameof(constructionsInTree));
			Guard.ThrowIf.Argument.IsStructNotInitialized(!requiredConstructionProduct.IsEmpty(), nameof(requiredConstructionProduct));
			Guard.ThrowIf.Argument.IsNull(constructionsWithMappedInstancesOfSameProduct, nameof(constructionsWithMappedInstancesOfSameProduct));
			return CollectMappingCandidates(constructionsInTree, requiredConstructionProduct, constructionsWithMappedInstancesOfSameProduct, constructionId);
		}

		private static ConstantList<ConstructionCandidate> CollectMappingCandidates(ConstantList<ConstructionInTree> constructionsInTree, ProductId requiredConstructionProduct, IReadOnlySet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct, ProductInstanceId enclosingConstructionId)
		{
			// Capacity starts at 0 because the number of entries that pass the filters is not
			// known beforehand.
			ConstantList<ConstructionCandidate>.Builder candidates = ConstantList.CreateBuilder<ConstructionCandidate>(0);
			foreach(ConstructionInTree constructionInTree in constructionsInTree)
			{
				// Filter one: the construction's product must equal the required product exactly.
				if(constructionInTree.ConstructionProduct!=requiredConstructionProduct)
					continue;
				// Filter two applies only with a valid enclosing id. It keeps constructions whose
				// id, compared as an untyped id, IsInnerOf that enclosing id.
				if(enclosingConstructionId.IsValid && !constructionInTree.ConstructionId.AsUntyped().IsInnerOf(enclosingConstructionId.AsUntyped()))
					continue;
				// This set lookup is the only source of the candidate's flag. A construction
				// listed in the set is marked as already holding a mapped instance of the same
				// product.
				bool hasMappedInstanceOfSameProduct = constructionsWithMappedInstancesOfSameProduct.Contains(constructionInTree.ConstructionId);
				candidates.Add(ConvertToCandidate(constructionInTree, hasMappedInstanceOfSameProduct));
			}
			return candidates.MoveToConstant();
		}

		/// <summary>
		/// Copies the id, product, path and placement from the tree entry. Only the flag comes from
		/// the caller.
		/// </summary>
		private static ConstructionCandidate ConvertToCandidate(ConstructionInTree constructionInTree, bool hasMappedInstanceOfSameProduct)
		{
			return new ConstructionCandidate(
				constructionInTree.ConstructionId,
				constructionInTree.ConstructionProduct,
				constructionInTree.Path,
				constructionInTree.Placement,
				hasMappedInstanceOfSameProduct);
		}
	}
}
