/*
 * Sorts the top-level instances being copied into a destination product and returns a
 * ConstructionCloneSourcesAnalysis: which root constructions are rejected, which instances form
 * mapping groups, binding groups or exclusions, and which stay unbound. Analyze resolves and
 * splits the sources, checks any root constructions against the destination, and passes the rest
 * to AnalyzeOtherSources. AnalyzeOtherSources builds DestinationCandidates, MappingGroups and
 * BindingGroups, routes each source through AnalyzeGroups, and then collects the results.
 * DestinationCandidates caches the destination tree and the candidates for each product.
 * MappingGroups caches one verdict for each pair of mapped construction and product, so instances
 * sharing both end up in one group.
 */
namespace Eldeza.Constructions.CommandHandlers;

using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Eldeza.Functional;
using Eldeza.Constructions.Commands;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

/// <summary>
/// Анализирует источники копирования: корневые конструкции, группы соответствий
/// и присоединений к конструкциям, исключенные объекты.
/// </summary>
internal sealed partial class CloneSourcesAnalyzer
{
	private readonly IRepositoryReadAccess _access;
	private readonly IReadOnlyProduct _destinationProduct;
	/// <summary>
	/// Reported back only when it lies in the destination's construction tree; otherwise Empty is
	/// reported.
	/// </summary>
	private readonly ProductInstanceId _currentConstructionId;

	/// <summary>
	/// The access and destination product are null-checked; the current construction id is taken as
	/// given and tested only in GetCurrentConstructionInDestinationTree.
	/// </summary>
	internal CloneSourcesAnalyzer(
		IRepositoryReadAccess access,
		IReadOnlyProduct destinationProduct,
		ProductInstanceId currentConstructionId)
	{
		Guard.ThrowIf.Argument.IsNull(access);
		Guard.ThrowIf.Argument.IsNull(destinationProduct);
		_access             = access;
		_destinationProduct = destinationProduct;
		_currentConstructionId = currentConstructionId;
	}

	/// <summary>
	/// Two cases return early: a copy from a product holding constructions into a non-construction,
	/// and a copy with no non-root sources. Every other case goes through AnalyzeOtherSources.
	/// </summary>
	internal ConstructionCloneSourcesAnalysis Analyze(ConstantList<CloneSourceInfo> sources)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, nameof(sources));
		// None when the destination has no construction tree; several later decisions depend on
		// whether it has a value.
		Optional<IReadOnlyProductInstance> destinationRootConstruction =
			ConstructionNavigation.TryGetRootConstruction(
				_destinationProduct,
				out IReadOnlyProductInstance foundRootConstruction) ?
				new Optional<IReadOnlyProductInstance>(foundRootConstruction) :
				Optional<IReadOnlyProductInstance>.None;
		bool isDestinationConstruction = ConstructionProducts.IsConstruction(_destinationProduct);

		// Non-root sources are collected only when the destination is not a construction, so for a
		// construction destination otherSources is empty.
		SeparateRootConstructionSources(
			sources,
			isDestinationConstruction,
			out var rootConstructionSources,
			out var otherSources,
			out Optional<IReadOnlyProduct> sourceProduct);

		// sourceProduct is the product that holds the resolved sources, not each instance's own
		// product, so this test is made on the container. It has no value when no source resolved,
		// and then this rejection is skipped.
		if (!isDestinationConstruction && sourceProduct.HasValue
			&& sourceProduct.Value.ContainsPredefinedFamilies<IConstruction>()) {
			return ConstructionCloneSourcesAnalysis.ForCopyFromConstructionIntoNonConstruction();
		}

		// If any root is rejected, no root counts as copied, so mapping verdicts and tree-absence
		// checks see CopiedRoots.None.
		Optional<ConstructionCloneRejectedRoots> rejectedRoots =
			RejectRootConstructions(rootConstructionSources, isDestinationConstruction, destinationRootConstruction.HasValue);
		CopiedRoots copiedRoots = rejectedRoots.HasValue
			? CopiedRoots.None
			: CopiedRoots.Of(rootConstructionSources);
		Optional<ConstructionTreeAbsence> destinationTreeAbsence =
			DetermineDestinationTreeAbsence(copiedRoots, isDestinationConstruction, destinationRootConstruction.HasValue);

		// Example: a construction destination with sources [root A, wall B] gives roots [A] and no
		// others, so the result has only root rejection and tree-absence data.
		if (!sourceProduct.HasValue || otherSources.Count == 0) {
			return ConstructionCloneSourcesAnalysis.WithoutGroups(rejectedRoots, destinationTreeAbsence);
		}

		return AnalyzeOtherSources(
			otherSources,
			sourceProduct.Value,
			destinationRootConstruction,
			copiedRoots,
			rejectedRoots,
			destinationTreeAbsence);
	}

	private ConstructionCloneSourcesAnalysis AnalyzeOtherSources(
		ReadOnlyList<IReadOnlyProductInstance> otherSources,
		IReadOnlyProduct sourceProduct,
		Optional<IReadOnlyProductInstance> destinationRootConstruction,
		CopiedRoots copiedRoots,
		Optional<ConstructionCloneRejectedRoots> rejectedRoots,
		Optional<ConstructionTreeAbsence> destinationTreeAbsence)
	{
		// Matching product ids mean the instances are copied inside the destination product
		// itself, which changes how objects without a tree are treated.
		bool isCopiedWithinDestination = sourceProduct.Id == _destinationProduct.Id;
		var destinationCandidates = new DestinationCandidates(_destinationProduct, destinationRootConstruction);
		var mappingGroups = new MappingGroups(_access, sourceProduct, destinationCandidates, copiedRoots);
		// Its IsValid is passed on as hasCurrentConstruction, so unbound sources are recorded only
		// when a current construction exists in the destination tree.
		ProductInstanceId currentConstructionInDestinationTree =
			GetCurrentConstructionInDestinationTree(destinationRootConstruction.HasValue);
		var bindingGroups = new BindingGroups(sourceProduct, copiedRoots);

		AnalyzeGroups(
			otherSources,
			mappingGroups,
			bindingGroups,
			isCopiedWithinDestination,
			destinationRootConstruction.HasValue,
			currentConstructionInDestinationTree.IsValid,
			out ConstantList<ProductInstanceId> unboundSources);

		// The builds run once, after every source has been analyzed, because the groups accumulate
		// across the loop.
		ConstantList<ConstructionBindingGroup> bindingGroupsResult = bindingGroups.BuildBindingGroups();
		ConstantList<CloneSourceObject> instancesBoundToRemovedConstructions = bindingGroups.BuildInstancesBoundToRemovedConstructions();
		// Binding candidates are selected only when something needs binding, so otherwise the
		// destination tree is never collected.
		ConstantList<ConstructionCandidate> availableConstructions =
			bindingGroupsResult.Count > 0 || instancesBoundToRemovedConstructions.Count > 0 ?
			destinationCandidates.SelectBindingCandidates() :
			ConstantList<ConstructionCandidate>.Empty;

		return new ConstructionCloneSourcesAnalysis(
			mappingGroups.BuildMappingGroups(),
			bindingGroupsResult,
			availableConstructions,
			mappingGroups.BuildExcludedInstances(),
			mappingGroups.InstancesMappedWithinCopyCount,
			instancesBoundToRemovedConstructions,
			unboundSources,
			rejectedRoots,
			destinationTreeAbsence,
			currentConstructionInDestinationTree);
	}

	/// <summary>
	/// A source is skipped if its id is not a product instance id or its instance cannot be read.
	/// The first source that resolves fixes the source model and product, and later sources are
	/// checked against that model. Instances whose own product has construction families become
	/// roots whatever the destination is.
	/// </summary>
	private void SeparateRootConstructionSources(
		ConstantList<CloneSourceInfo> sources,
		bool isDestinationConstruction,
		out List<IReadOnlyProductInstance> rootConstructionSources,
		out List<IReadOnlyProductInstance> otherSources,
		out Optional<IReadOnlyProduct> sourceProduct)
	{
		rootConstructionSources = new List<IReadOnlyProductInstance>();
		otherSources = new List<IReadOnlyProductInstance>(sources.Count);
		sourceProduct = Optional<IReadOnlyProduct>.None;
		var analyzedSourceIds = new HashSet<ProductInstanceId>();
		// ModelId.Null marks that no source has resolved yet.
		ModelId sourceModelId = ModelId.Null;

		foreach (CloneSourceInfo source in sources) {
			if (!source.SourceId.TryGetProductInstanceId(out ProductInstanceId productInstanceId)) {
				continue;
			}

			// The guards state that each source has an empty context, meaning it is a top
			// instance, and that no id repeats; the HashSet Add returns false on a duplicate.
			Guard.ThrowIf.Invariant.Failed(productInstanceId.IsContextEmpty, "A clone source is a top instance of its product");
			Guard.ThrowIf.Invariant.Failed(analyzedSourceIds.Add(productInstanceId), "A clone source occurs among the sources once");

			if (!_access.TryGetProductInstance(productInstanceId, out IReadOnlyProductInstance sourceInstance)) {
				continue;
			}

			ModelId sourceModel = sourceInstance.Id.DataObjectId.ModelId;
			if (sourceModelId.IsNull) {
				sourceModelId = sourceModel;
				sourceProduct = new Optional<IReadOnlyProduct>(GetSourceProduct(sourceInstance));
			}

			Guard.ThrowIf.Invariant.Failed(sourceModel == sourceModelId, "All clone sources belong to one product");

			if (sourceInstance.Product.ContainsPredefinedFamilies<IConstruction>()) {
				rootConstructionSources.Add(sourceInstance);
			}
			else if (!isDestinationConstruction) {
				otherSources.Add(sourceInstance);
			}
		}
	}

	/// <summary>
	/// An empty list is never rejected. Several roots into a non-construction destination are
	/// rejected together. Otherwise the first root that CanAddConstruction refuses rejects the
	/// whole list. Example: a construction destination with roots [A, B] where only B is refused
	/// returns both A and B.
	/// </summary>
	private Optional<ConstructionCloneRejectedRoots> RejectRootConstructions(
		ReadOnlyList<IReadOnlyProductInstance> rootConstructionSources,
		bool isDestinationConstruction,
		bool hasDestinationRootConstruction)
	{
		if (rootConstructionSources.Count == 0) {
			return Optional<ConstructionCloneRejectedRoots>.None;
		}

		if (rootConstructionSources.Count > 1 && !isDestinationConstruction) {
			return ConstructionCloneRejectedRoots.ForSeveralCopiedRoots(
				ConvertToCloneSourceObjects(rootConstructionSources));
		}

		foreach (IReadOnlyProductInstance rootConstructionSource in rootConstructionSources) {
			if (!ConstructionInsertions.CanAddConstruction(
				_destinationProduct,
				rootConstructionSource.Product,
				out string reasonDescription)) {
				ConstantList<CloneSourceObject> copiedInstances = ConvertToCloneSourceObjects(rootConstructionSources);
				// When the destination already has a root construction, that is the reason
				// reported and the refusal description is dropped; otherwise the description is
				// carried along.
				return hasDestinationRootConstruction ?
					ConstructionCloneRejectedRoots.ForDestinationWithRootConstruction(copiedInstances) :
					ConstructionCloneRejectedRoots.ForDestinationThatCannotHoldTree(copiedInstances, reasonDescription);
			}
		}

		return Optional<ConstructionCloneRejectedRoots>.None;
	}

	/// <summary>
	/// Absence is reported only when the destination has no root construction, is not itself a
	/// construction, and no copied root would bring a tree. The details come from
	/// ConstructionTreeAbsences.
	/// </summary>
	private Optional<ConstructionTreeAbsence> DetermineDestinationTreeAbsence(
		CopiedRoots copiedRoots,
		bool isDestinationConstruction,
		bool hasDestinationRootConstruction)
	{
		if (hasDestinationRootConstruction) {
			return Optional<ConstructionTreeAbsence>.None;
		}

		if (isDestinationConstruction) {
			return Optional<ConstructionTreeAbsence>.None;
		}

		if (!copiedRoots.IsEmpty) {
			return Optional<ConstructionTreeAbsence>.None;
		}

		return ConstructionTreeAbsences.DetermineTreeAbsence(_destinationProduct);
	}

	private IReadOnlyProduct GetSourceProduct(IReadOnlyProductInstance copiedInstance)
	{
		// The product is looked up by the instance's model id, and a failed lookup throws, so
		// Separate must reach this only for an instance that has already resolved.
		if (!_access.TryGetProduct(copiedInstance.Id.DataObjectId.ModelId, out IReadOnlyProduct sourceProduct)) {
			throw new InvalidOperationException("The product of the copied instances is not found");
		}

		return sourceProduct;
	}

	private ProductInstanceId GetCurrentConstructionInDestinationTree(bool hasDestinationRootConstruction)
	{
		// Returns Empty when the destination has no tree or the current construction is not found
		// in it.
		return hasDestinationRootConstruction
			&& ConstructionNavigation.TryGetConstructionInTree(
				_destinationProduct,
				_currentConstructionId,
				out IReadOnlyProductInstance _)
			? _currentConstructionId
			: ProductInstanceId.Empty;
	}

	/// <summary>
	/// A source whose own product has a root construction goes to the mapping analysis. Its nested
	/// bindings are analyzed only when the mapping did not exclude it. Sources without a tree are
	/// skipped when copying within a destination that has no tree; the rest get binding analysis.
	/// </summary>
	private static void AnalyzeGroups(
		ReadOnlyList<IReadOnlyProductInstance> otherSources,
		MappingGroups mappingGroups,
		BindingGroups bindingGroups,
		bool isCopiedWithinDestination,
		bool hasDestinationRootConstruction,
		bool hasCurrentConstruction,
		out ConstantList<ProductInstanceId> unboundSources)
	{
		ConstantList<ProductInstanceId>.Builder unboundSourcesBuilder = ConstantList.CreateBuilder<ProductInstanceId>(0);

		foreach (IReadOnlyProductInstance sourceInstance in otherSources) {
			if (ConstructionNavigation.TryGetRootConstruction(
				sourceInstance.Product,
				out IReadOnlyProductInstance instanceRootConstruction)) {
				if (mappingGroups.TryAnalyzeCopiedInstance(sourceInstance, instanceRootConstruction)) {
					bindingGroups.AnalyzeNestedBindings(sourceInstance, false);
				}

				continue;
			}

			if (isCopiedWithinDestination && !hasDestinationRootConstruction) {
				continue;
			}

			// isCopiedWithinDestination becomes keepsSourceBindingWhenNotFound, so only copies
			// inside the same product keep a source binding the destination cannot match.
			AnalyzeObjectWithoutTree(
				sourceInstance,
				bindingGroups,
				isCopiedWithinDestination,
				hasCurrentConstruction,
				unboundSourcesBuilder);
		}

		unboundSources = unboundSourcesBuilder.MoveToConstant();
	}

	/// <summary>
	/// The order is own binding first, then the unbound check, then nested bindings. A bindable
	/// object that is recorded as unbound never has its nested bindings analyzed.
	/// </summary>
	private static void AnalyzeObjectWithoutTree(
		IReadOnlyProductInstance objectInstance,
		BindingGroups bindingGroups,
		bool keepsSourceBindingWhenNotFound,
		bool hasCurrentConstruction,
		ConstantList<ProductInstanceId>.Builder unboundSources)
	{
		if (bindingGroups.TryAnalyzeOwnBinding(objectInstance, keepsSourceBindingWhenNotFound, hasCurrentConstruction)) {
			return;
		}

		if (hasCurrentConstruction && ConstructionNavigation.IsBindableProduct(objectInstance.Product)) {
			unboundSources.Add(objectInstance.Id);
			return;
		}

		bindingGroups.AnalyzeNestedBindings(objectInstance, keepsSourceBindingWhenNotFound);
	}

	private static ConstantList<CloneSourceObject> ConvertToCloneSourceObjects(
		ReadOnlyList<IReadOnlyProductInstance> rootConstructionSources)
	{
		// Names are read now and stored with the ids in the rejection data.
		ConstantList<CloneSourceObject>.Builder cloneSources = ConstantList.CreateBuilder<CloneSourceObject>(rootConstructionSources.Count);

		foreach (IReadOnlyProductInstance rootConstructionSource in rootConstructionSources) {
			cloneSources.Add(CloneSourceObject.Source(rootConstructionSource.Id, rootConstructionSource.GetProductInstanceName()));
		}

		return cloneSources.MoveToConstant();
	}

	private sealed partial class DestinationCandidates
	{
		private readonly IReadOnlyProduct _destinationProduct;
		private readonly Optional<IReadOnlyProductInstance> _destinationRootConstruction;
		/// <summary>
		/// Keyed by the product to map alone, so a later call for the same product returns the list
		/// computed with the first call's requiredConstructionProduct.
		/// </summary>
		private readonly Dictionary<ProductId, ConstantList<ConstructionCandidate>> _mappingCandidatesByProductToMap =
			new Dictionary<ProductId, ConstantList<ConstructionCandidate>>();
		/// <summary>
		/// Left uninitialized, with IsValid false, until GetConstructionsInTree fills it on first
		/// use.
		/// </summary>
		private ConstantList<ConstructionInTree> _constructionsInTree;

		internal DestinationCandidates(
			IReadOnlyProduct destinationProduct,
			Optional<IReadOnlyProductInstance> destinationRootConstruction)
		{
			Guard.ThrowIf.Argument.IsNull(destinationProduct);
			_destinationProduct = destinationProduct;
			_destinationRootConstruction = destinationRootConstruction;
		}

		internal ConstantList<ConstructionCandidate> SelectMappingCandidates(
			IReadOnlyProduct productToMap,
			ProductId requiredConstructionProduct)
		{
			Guard.ThrowIf.Argument.IsNull(productToMap);
			Guard.ThrowIf.Argument.IsStructNotInitialized(!requiredConstructionProduct.IsEmpty(), nameof(requiredConstructionProduct));
			if (_mappingCandidatesByProductToMap.TryGetValue(productToMap.Id, out ConstantList<ConstructionCandidate> foundCandidates)) {
				return foundCandidates;
			}

			ConstantList<ConstructionInTree> constructionsInTree = GetConstructionsInTree();
			// Constructions in the destination that already hold mapped instances of this product
			// are passed on as exclusions for the candidate selection.
			var constructionsToExclude = ConstructionMappings.SelectConstructionsWithMappedInstancesOf(
				_destinationProduct,
				productToMap.Id,
				Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<ProductInstanceId>.Empty);
			foundCandidates = ConstructionCandidates.SelectMappingCandidates(
				constructionsInTree,
				requiredConstructionProduct,
				constructionsToExclude);
			_mappingCandidatesByProductToMap.Add(productToMap.Id, foundCandidates);
			return foundCandidates;
		}

		internal ConstantList<ConstructionCandidate> SelectBindingCandidates()
		{
			// Not cached here; each call re-runs the selection over the cached tree list.
			return ConstructionCandidates.SelectBindingCandidates(GetConstructionsInTree());
		}

		/// <summary>
		/// The destination tree's constructions, collected on first use; a destination without a tree has none.
		/// </summary>
		private ConstantList<ConstructionInTree> GetConstructionsInTree()
		{
			if (!_constructionsInTree.IsValid) {
				_constructionsInTree = _destinationRootConstruction.HasValue
					? _destinationRootConstruction.Value.SelectConstructionsInTree()
					: ConstantList<ConstructionInTree>.Empty;
			}

			return _constructionsInTree;
		}
	}

	/// <summary>
	/// Collects the instances that share one mapped construction and product, together with that
	/// construction's path, placement and candidates. Build moves the instance list into a
	/// constant, so it is meant to be called once.
	/// </summary>
	private sealed class MappingGroupBuilder
	{
		private readonly string _productName;
		private readonly ConstructionPath _sourceConstructionPath;
		private readonly TransformationMatrix _sourcePlacement;
		private readonly ConstantList<ConstructionCandidate> _candidates;
		private ConstantList<CloneSourceObject>.Builder _instances = ConstantList.CreateBuilder<CloneSourceObject>(0);

		internal MappingGroupBuilder(
			string productName,
			ConstructionPath sourceConstructionPath,
			TransformationMatrix sourcePlacement,
			ConstantList<ConstructionCandidate> candidates)
		{
			Guard.ThrowIf.Argument.IsNull(productName);
			Guard.ThrowIf.Argument.IsNull(sourceConstructionPath);
			Guard.ThrowIf.Argument.IsNull(sourcePlacement);
			Guard.ThrowIf.Argument.IsStructNotInitialized(candidates.IsValid, nameof(candidates));
			_productName = productName;
			_sourceConstructionPath = sourceConstructionPath;
			_sourcePlacement = sourcePlacement;
			_candidates = candidates;
		}

		internal void AddInstance(CloneSourceObject instance)
		{
			Guard.ThrowIf.Argument.IsNull(instance);
			_instances.Add(instance);
		}

		internal ConstructionCloneMappingGroup Build()
		{
			return ConstructionCloneMappingGroup.ForMapped(
				_productName,
				_sourceConstructionPath,
				_sourcePlacement,
				_instances.MoveToConstant(),
				_candidates);
		}
	}

	private sealed class MappingGroups
	{
		private readonly IRepositoryReadAccess _access;
		private readonly IReadOnlyProduct _sourceProduct;
		private readonly DestinationCandidates _destinationCandidates;
		private readonly CopiedRoots _copiedRoots;
		/// <summary>
		/// One verdict per key, created on first sight. Every instance with the same mapped
		/// construction and product reuses it, so instances that find a group share one builder.
		/// </summary>
		private readonly Dictionary<(ProductInstanceId, ProductId), ConstructionVerdict<MappingGroupBuilder>> _verdictsByMappedConstructionAndProductToMap =
			new Dictionary<(ProductInstanceId, ProductId), ConstructionVerdict<MappingGroupBuilder>>();
		/// <summary>
		/// Holds one group per instance, for instances with no mapping or whose mapped construction
		/// is missing from the source tree.
		/// </summary>
		private readonly List<ConstructionCloneMappingGroup> _mappingGroupsWithoutConstruction = new List<ConstructionCloneMappingGroup>();
		private ConstantList<ConstructionCloneExcludedInstanceWithTree>.Builder _excludedInstances =
			ConstantList.CreateBuilder<ConstructionCloneExcludedInstanceWithTree>(0);

		internal MappingGroups(
			IRepositoryReadAccess access,
			IReadOnlyProduct sourceProduct,
			DestinationCandidates destinationCandidates,
			CopiedRoots copiedRoots)
		{
			Guard.ThrowIf.Argument.IsNull(access);
			Guard.ThrowIf.Argument.IsNull(sourceProduct);
			Guard.ThrowIf.Argument.IsNull(destinationCandidates);
			Guard.ThrowIf.Argument.IsNull(copiedRoots);
			_access = access;
			_sourceProduct = sourceProduct;
			_destinationCandidates = destinationCandidates;
			_copiedRoots = copiedRoots;
		}

		/// <summary>
		/// Counts instances whose mapped construction is found in the copied tree; these form no
		/// group.
		/// </summary>
		internal int InstancesMappedWithinCopyCount { get; private set; }

		/// <summary>
		/// Returns false only when the instance is excluded, which tells AnalyzeGroups to skip its
		/// nested bindings. The verdict is checked in order: found in the copied tree, has a group,
		/// not found in the copied tree, and finally missing from the source tree. Example: two
		/// windows of one product mapped to construction C, with C in the source tree but not
		/// copied, produce one shared builder and so one group.
		/// </summary>
		internal bool TryAnalyzeCopiedInstance(IReadOnlyProductInstance instance, IReadOnlyProductInstance instanceRootConstruction)
		{
			Guard.ThrowIf.Argument.IsNull(instance);
			Guard.ThrowIf.Argument.IsNull(instanceRootConstruction);
			CloneSourceObject copiedInstance = CloneSourceObject.Source(instance.Id, instance.GetProductInstanceName());

			if (!ConstructionMappings.TryGetConstructionFromMapping(instance, out ProductInstanceId mappedConstructionId)) {
				AddUnmappedInstance(copiedInstance, instance, instanceRootConstruction);
				return true;
			}

			ConstructionVerdict<MappingGroupBuilder> verdict =
				GetMappedConstructionVerdict(instance, instanceRootConstruction, mappedConstructionId);

			if (verdict.IsFoundInCopiedTree) {
				InstancesMappedWithinCopyCount++;
				return true;
			}

			if (verdict.TryGetGroup(out MappingGroupBuilder builder)) {
				builder.AddInstance(copiedInstance);
				return true;
			}

			if (verdict.IsNotFoundInCopiedTree) {
				ExcludeInstanceMappedToRemovedNodeOfCopiedRoot(copiedInstance, mappedConstructionId);
				return false;
			}

			// Reached only for the NotFoundInSourceTree verdict, meaning the mapped construction
			// no longer exists in the source tree.
			AddInstanceMappedToRemovedConstruction(copiedInstance, instance, instanceRootConstruction, mappedConstructionId);
			return true;
		}

		internal ConstantList<ConstructionCloneMappingGroup> BuildMappingGroups()
		{
			// The capacity is an upper bound, since verdicts without a group add nothing.
			ConstantList<ConstructionCloneMappingGroup>.Builder mappingGroupsBuilder =
				ConstantList.CreateBuilder<ConstructionCloneMappingGroup>(
					_verdictsByMappedConstructionAndProductToMap.Count + _mappingGroupsWithoutConstruction.Count);
			// Keyed groups come first, in dictionary enumeration order, followed by the
			// per-instance groups.
			foreach (ConstructionVerdict<MappingGroupBuilder> verdict in _verdictsByMappedConstructionAndProductToMap.Values) {
				if (verdict.TryGetGroup(out MappingGroupBuilder builder)) {
					mappingGroupsBuilder.Add(builder.Build());
				}
			}

			foreach (ConstructionCloneMappingGroup mappingGroup in _mappingGroupsWithoutConstruction) {
				mappingGroupsBuilder.Add(mappingGroup);
			}

			return mappingGroupsBuilder.MoveToConstant();
		}

		internal ConstantList<ConstructionCloneExcludedInstanceWithTree> BuildExcludedInstances()
		{
			return _excludedInstances.MoveToConstant();
		}

		private void AddUnmappedInstance(
			CloneSourceObject copiedInstance,
			IReadOnlyProductInstance instance,
			IReadOnlyProductInstance instanceRootConstruction)
		{
			PrepareMappingGroup(instance, instanceRootConstruction,
				out string productName,
				out TransformationMatrix sourcePlacement,
				out ConstantList<ConstructionCandidate> candidates);
			_mappingGroupsWithoutConstruction.Add(
				ConstructionCloneMappingGroup.ForUnmapped(copiedInstance, productName, sourcePlacement, candidates));
		}

		private void AddInstanceMappedToRemovedConstruction(
			CloneSourceObject copiedInstance,
			IReadOnlyProductInstance instance,
			IReadOnlyProductInstance instanceRootConstruction,
			ProductInstanceId mappedConstructionId)
		{
			PrepareMappingGroup(instance, instanceRootConstruction,
				out string productName,
				out TransformationMatrix sourcePlacement,
				out ConstantList<ConstructionCandidate> candidates);
			Optional<string> removedConstructionName = GetRemovedConstructionName(mappedConstructionId);
			_mappingGroupsWithoutConstruction.Add(
				ConstructionCloneMappingGroup.ForMappedToRemovedConstruction(
					copiedInstance,
					productName,
					removedConstructionName,
					sourcePlacement,
					candidates));
		}

		private void ExcludeInstanceMappedToRemovedNodeOfCopiedRoot(
			CloneSourceObject copiedInstance,
			ProductInstanceId mappedConstructionId)
		{
			Optional<string> removedConstructionName = GetRemovedConstructionName(mappedConstructionId);
			_excludedInstances.Add(new ConstructionCloneExcludedInstanceWithTree(copiedInstance, removedConstructionName));
		}

		private ConstructionVerdict<MappingGroupBuilder> GetMappedConstructionVerdict(
			IReadOnlyProductInstance instance,
			IReadOnlyProductInstance instanceRootConstruction,
			ProductInstanceId mappedConstructionId)
		{
			(ProductInstanceId, ProductId) key = (mappedConstructionId, instance.Product.Id);
			if (!_verdictsByMappedConstructionAndProductToMap.TryGetValue(key, out ConstructionVerdict<MappingGroupBuilder> verdict)) {
				// The required construction product comes from the instance's root construction,
				// which is the first instance seen for this key.
				verdict = JudgeMappedConstruction(instance.Product, instanceRootConstruction.Product.Id, mappedConstructionId);
				_verdictsByMappedConstructionAndProductToMap.Add(key, verdict);
			}

			return verdict;
		}

		private ConstructionVerdict<MappingGroupBuilder> JudgeMappedConstruction(
			IReadOnlyProduct productToMap,
			ProductId requiredConstructionProduct,
			ProductInstanceId mappedConstructionId)
		{
			// If the construction is among the copied roots, the only question is whether the
			// source tree still holds it. Found means the mapping comes along with the copy; not
			// found leads to exclusion.
			if (_copiedRoots.Contains(mappedConstructionId)) {
				return ConstructionNavigation.TryGetConstructionInTree(
					_sourceProduct,
					mappedConstructionId,
					out IReadOnlyProductInstance _)
					? ConstructionVerdict<MappingGroupBuilder>.FoundInCopiedTree
					: ConstructionVerdict<MappingGroupBuilder>.NotFoundInCopiedTree;
			}

			// This lookup also yields the construction's placement and path, which the new group
			// keeps for display and mapping.
			if (!ConstructionNavigation.TryGetConstructionInTree(
				_sourceProduct,
				mappedConstructionId,
				out _,
				out TransformationMatrix constructionPlacement,
				out ConstructionPath constructionPath)) {
				// A miss here means the mapped construction was removed, and the instance gets a
				// group of its own.
				return ConstructionVerdict<MappingGroupBuilder>.NotFoundInSourceTree;
			}

			string productName = productToMap.GetProductName();
			ConstantList<ConstructionCandidate> candidates =
				_destinationCandidates.SelectMappingCandidates(productToMap, requiredConstructionProduct);
			return ConstructionVerdict<MappingGroupBuilder>.FoundInSourceTree(
				new MappingGroupBuilder(productName, constructionPath, constructionPlacement, candidates));
		}

		/// <summary>
		/// Shared by the unmapped case and the removed-construction case, so both use the same
		/// name, placement and candidate rules.
		/// </summary>
		private void PrepareMappingGroup(
			IReadOnlyProductInstance instance,
			IReadOnlyProductInstance instanceRootConstruction,
			out string productName,
			out TransformationMatrix sourcePlacement,
			out ConstantList<ConstructionCandidate> candidates)
		{
			productName = instance.Product.GetProductName();
			sourcePlacement = ComposeRootConstructionPlacement(instance, instanceRootConstruction);
			candidates = _destinationCandidates.SelectMappingCandidates(instance.Product, instanceRootConstruction.Product.Id);
		}

		/// <summary>
		/// None when the construction can no longer be read, so the group or exclusion is made
		/// without a name.
		/// </summary>
		private Optional<string> GetRemovedConstructionName(ProductInstanceId removedConstructionId)
		{
			if (!_access.TryGetProductInstance(removedConstructionId, out IReadOnlyProductInstance removedConstruction)) {
				return Optional<string>.None;
			}

			return removedConstruction.GetProductInstanceName();
		}

		/// <summary>
		/// Both facades are required to be present, and GetPredefinedFacadeOrThrow throws
		/// otherwise.
		/// </summary>
		private static TransformationMatrix ComposeRootConstructionPlacement(
			IReadOnlyProductInstance instance,
			IReadOnlyProductInstance instanceRootConstruction)
		{
			TransformationMatrix facadePlacement =
				instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
			TransformationMatrix rootConstructionPlacement =
				instanceRootConstruction.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
			// The instance transformation multiplied by the root construction transformation gives
			// the placement relative to the root. Matrix products do not commute, so swapping the
			// operands changes the result.
			return facadePlacement * rootConstructionPlacement;
		}
	}
}
