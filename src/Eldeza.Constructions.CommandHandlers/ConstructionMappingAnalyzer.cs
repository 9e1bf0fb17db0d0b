/*
 * Gathers what is needed to decide how a top-level instance can be mapped into constructions of a
 * host product. CanBeMapped is the static precheck that produces the root construction to map.
 * Analyze then combines the instance's placement, its current mapping, mapping candidates from the
 * host's construction tree and nested binding groups into one ConstructionMappingAnalysis. Host
 * constructions are listed once in the constructor, and binding candidates are built lazily and
 * cached, so repeated Analyze calls on the same analyzer share them.
 */
namespace Eldeza.Constructions.CommandHandlers
{
	using Eldeza.Constructions.Commands;
	using Eldeza.Functional;
	using Eldeza.ModelsRepository;
	using Eldeza.ModelsRepository.BasicData;
	using Eldeza.ModelsRepository.BasicData.Constructions;
	using Eldeza.ModelsRepository.Connection;
	using Eldeza.ModelsRepository.DataProvider;
	using Eldeza.ModelsRepository.Products;
	using Prisarix.Collections.WriteProtected.Constant.List;
	using Prisarix.Collections.WriteProtected.Constant.Set;
	using Prisarix.Common.Guard;
	using Prisarix.Common.ValueObjects.Common;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	internal sealed partial class ConstructionMappingAnalyzer
	{
		private readonly IRepositoryReadAccess _access;
		private readonly IReadOnlyProduct _hostProduct;
		/// <summary>
		/// Listed once in the constructor and shared by both mapping-candidate and
		/// binding-candidate selection.
		/// </summary>
		private readonly ConstantList<ConstructionInTree> _constructionsInTree;
		/// <summary>
		/// Left as default, with IsValid false, until GetBindingCandidates first needs it.
		/// </summary>
		private ConstantList<ConstructionCandidate> _bindingCandidates;

		internal ConstructionMappingAnalyzer(IRepositoryReadAccess access, IReadOnlyProduct hostProduct, IReadOnlyProductInstance hostRootConstruction)
		{
			Guard.ThrowIf.Argument.IsNull(access, nameof(access));
			Guard.ThrowIf.Argument.IsNull(hostProduct, nameof(hostProduct));
			Guard.ThrowIf.Argument.IsNull(hostRootConstruction, nameof(hostRootConstruction));
			_access = access;
			_hostProduct = hostProduct;
			_constructionsInTree = hostRootConstruction.SelectConstructionsInTree();
		}

		internal static bool CanBeMapped(IReadOnlyProductInstance instanceToMap, [MaybeNullWhen(false)] out IReadOnlyProductInstance rootConstructionToMap, [MaybeNullWhen(true)] out string errorDescription)
		{
			Guard.ThrowIf.Argument.IsNull(instanceToMap, nameof(instanceToMap));
			// An id with a non-empty context is rejected with MappingAllowedOnlyOnTopInstance
			// before the product is examined.
			if(!instanceToMap.Id.IsContextEmpty)
			{
				rootConstructionToMap = null;
				errorDescription = Eldeza.Constructions.Resources.Strings.MappingAllowedOnlyOnTopInstance;
				return false;
			}

			// Otherwise the instance's product decides whether a mappable root construction
			// exists, and it supplies both out values.
			return ConstructionMappings.TryGetMappableRootConstruction(instanceToMap.Product, out rootConstructionToMap, out errorDescription);
		}

		internal ConstructionMappingAnalysis Analyze(IReadOnlyProductInstance instanceToMap, IReadOnlyProductInstance rootConstructionToMap)
		{
			Guard.ThrowIf.Argument.IsNull(instanceToMap, nameof(instanceToMap));
			Guard.ThrowIf.Argument.IsNull(rootConstructionToMap, nameof(rootConstructionToMap));
			TransformationMatrix instancePlacement = instanceToMap.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
			TransformationMatrix parentConstructionPlacement = rootConstructionToMap.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
			// The proposed construction placement is the instance transform multiplied by the root
			// construction's transform. Matrix products do not commute, so this operand order
			// matters.
			TransformationMatrix newConstructionPlacement = instancePlacement * parentConstructionPlacement;
			Optional<CurrentConstruction> currentConstruction = Optional<CurrentConstruction>.None;
			Optional<TransformationMatrix> currentConstructionPlacement = Optional<TransformationMatrix>.None;
			ProductInstanceId constructionId = default;
			// Only an instance that is already mapped has a current construction. Its placement is
			// known only while that construction is still found in the host tree.
			if(ConstructionMappings.TryGetConstructionFromMapping(instanceToMap, out constructionId))
			{
				currentConstruction = CurrentConstructions.Read(_access, _hostProduct, constructionId);
				if(TryFindConstructionInTree(constructionId, out ConstructionInTree constructionInTree))
				{
					currentConstructionPlacement = constructionInTree.Placement;
				}
			}
			// A placement change is flagged only when a current placement exists and the new
			// placement does not align with it. An unmapped instance never requires one.
			bool placementChangeRequired = currentConstructionPlacement.HasValue &&
				!ConstructionPlacements.AlignsWith(newConstructionPlacement, currentConstructionPlacement.Value);
			IReadOnlySet<ProductInstanceId> constructionsWithMappedInstancesOfSameProduct = ConstructionMappings.SelectConstructionsWithMappedInstancesOf(_hostProduct, instanceToMap.Product.Id, ConstantSet.Create(instanceToMap.Id));
			// Mapping candidates are host constructions of the same product as the root
			// construction being mapped, flagged using the set built just above.
			var mappingCandidates = ConstructionCandidates.SelectMappingCandidates(_constructionsInTree, rootConstructionToMap.Product.Id, constructionsWithMappedInstancesOfSameProduct);
			// Nested bindings under the instance are analysed with CopiedRoots.None. The two lists
			// built from them decide whether binding candidates are needed.
			BindingGroups bindingGroups = new BindingGroups(_hostProduct, CopiedRoots.None);
			bindingGroups.AnalyzeNestedBindings(instanceToMap, false);
			var constructionBindingGroups = bindingGroups.BuildBindingGroups();
			var instancesBoundToRemovedConstructions = bindingGroups.BuildInstancesBoundToRemovedConstructions();
			// Binding candidates are computed only when there is a binding group or an instance
			// bound to a removed construction. Otherwise the empty list avoids the work.
			var bindingCandidates = constructionBindingGroups.Count>0 || instancesBoundToRemovedConstructions.Count>0 ? GetBindingCandidates()
				: ConstantList<ConstructionCandidate>.Empty;
			string instanceToMapName = instanceToMap.GetProductInstanceName();
			string instanceToMapProduct = instanceToMap.Product.GetProductName();
			string enclosingProduct = rootConstructionToMap.Product.GetProductName();
			return new ConstructionMappingAnalysis(
				instanceToMapName,
				instanceToMapProduct,
				instanceToMap.Product.Id,
				enclosingProduct,
				currentConstruction,
				currentConstructionPlacement,
				placementChangeRequired,
				newConstructionPlacement,
				mappingCandidates,
				constructionBindingGroups,
				instancesBoundToRemovedConstructions,
				bindingCandidates);
		}

		/// <summary>
		/// On the first call this builds the list from _constructionsInTree and stores it. Later
		/// calls on the same analyzer return the stored list.
		/// </summary>
		private ConstantList<ConstructionCandidate> GetBindingCandidates()
		{
			if(!_bindingCandidates.IsValid)
			{
				_bindingCandidates = ConstructionCandidates.SelectBindingCandidates(_constructionsInTree);
			}
			return _bindingCandidates;
		}
	}
}
