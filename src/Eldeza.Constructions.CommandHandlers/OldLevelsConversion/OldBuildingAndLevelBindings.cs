/*
 * Converts old current-level and current-building references on product instances into
 * construction bindings. Collect is called once per field id. It reads the referenced level or
 * building id, asks ConvertedConstructions for the replacing construction, and queues the instance
 * for clearing. When the product is bindable and a construction was found, it also queues the
 * instance for binding. ReplaceCurrentLevelsAndBuildings later writes the queued bindings and then
 * clears the old references. Each problem that prevents a binding is added to the conversion
 * summary.
 */
namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.BasicData.Building;

/// <summary>
/// Collects old building/level references in step 5d and resolves them after step 5i in step 6d.1.
/// </summary>
internal sealed partial class OldBuildingAndLevelBindings
{
	private readonly ConvertedConstructions _constructions;
	private readonly ConstantSet<ProductInstanceId> _instancesReportedAsNotAligned;
	private readonly ConversionSummary _summary;
	/// <summary>
	/// Field ids of the LevelId and BuildingId facade values are resolved once in the constructor.
	/// Collect compares each incoming field id against them.
	/// </summary>
	private readonly DataValueFieldId _currentLevelFieldId;
	private readonly DataValueFieldId _currentBuildingFieldId;
	/// <summary>
	/// Filled by Collect and read by WriteBindings. All three lists keep their entries until
	/// ReplaceCurrentLevelsAndBuildings runs.
	/// </summary>
	private readonly List<BindingToWrite> _bindingsToWrite = new();
	/// <summary>
	/// Every search result except OldInstanceNotReplaced adds the instance here, whether or not a
	/// binding is written.
	/// </summary>
	private readonly List<IProductInstance> _currentLevelsToClear = new();
	private readonly List<IProductInstance> _currentBuildingsToClear = new();


	internal OldBuildingAndLevelBindings(
		ConvertedConstructions constructions,
		ConstantSet<ProductInstanceId> instancesReportedAsNotAligned,
		IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
		ConversionSummary summary)
	{
		Guard.ThrowIf.Argument.IsNull(constructions);

		Guard.ThrowIf.Argument.IsStructNotInitialized(
			instancesReportedAsNotAligned.IsValid,
			nameof(instancesReportedAsNotAligned));

		Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
		Guard.ThrowIf.Argument.IsNull(summary);

		_constructions = constructions;
		_instancesReportedAsNotAligned = instancesReportedAsNotAligned;
		_summary = summary;

		// The lambda selects the facade property whose field id is returned.
		_currentLevelFieldId = fieldIdProvider.FromPredefinedFacade
			<IProductCurrentLevel, InstanceId>(family => family.LevelId);

		_currentBuildingFieldId = fieldIdProvider.FromPredefinedFacade
			<ICurrentBuildingSelection, InstanceId>(family => family.BuildingId);
	}


	/// <summary>
	/// A field id that matches neither stored field id is ignored and has no effect.
	/// </summary>
	internal void Collect(IProduct product, IProductInstance topInstance, InstanceFieldId fieldId)
	{
		Guard.ThrowIf.Argument.IsNull(product);
		Guard.ThrowIf.Argument.IsNull(topInstance);

		if (fieldId.DataFieldId == _currentLevelFieldId)
		{
			CollectCurrentLevel(product, topInstance, fieldId);
		}
		else
		if (fieldId.DataFieldId == _currentBuildingFieldId)
		{
			CollectCurrentBuilding(product, topInstance, fieldId);
		}
	}


	/// <summary>
	/// Bindings are written before the references are cleared. ClearOldReferences does not look at
	/// the binding outcome, so instances whose binding failed or was skipped still lose their old
	/// value.
	/// </summary>
	internal void ReplaceCurrentLevelsAndBuildings()   // Step 6d.1.
	{
		WriteBindings();
		ClearOldReferences();
	}


	private void CollectCurrentLevel(IProduct product, IProductInstance topInstance, InstanceFieldId fieldId)
	{
		// This fails when the addressed instance is gone, when the level family on it has a
		// different id than fieldId's family, or when the stored level id is empty.
		if (!TryReadOldReference(topInstance, fieldId,
			(IProductCurrentLevel currentLevel) => currentLevel.LevelId, out IProductInstance? instance, out var levelId))
		{
			return;   // The structure is either not present or does not contain this field.
		}

		IReadOnlyProductInstance instanceAsReadOnly = instance.AsReadOnly();
		IReadOnlyProduct productAsReadOnly = product.AsReadOnly();

		ConstructionSearchResult searchResult = _constructions.FindReplacingConstruction(
			productAsReadOnly, levelId, out ProductInstanceId construction);

		// OldInstanceNotFound stops after queuing the clear. Found, NotInConstructionTree and
		// RepeatedInConstructionTree go on to either binding or reporting.
		switch (searchResult)
		{
			case ConstructionSearchResult.OldInstanceNotReplaced:
				return;   // Old instances that were not replaced belong to a product that was updated in projects or products but was not converted.

			case ConstructionSearchResult.OldInstanceNotFound:
				_currentLevelsToClear.Add(instance);
				return;

			case ConstructionSearchResult.Found:
			case ConstructionSearchResult.NotInConstructionTree:
			case ConstructionSearchResult.RepeatedInConstructionTree:
			{
				_currentLevelsToClear.Add(instance);
				break;
			}

			default:
				// Guards against enum values that none of the cases handles.
				throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
		}

		// Instances of non-bindable products get no binding, and ReportIfNotMapped decides whether
		// they appear in the summary.
		if (!ConstructionNavigation.IsBindableProduct(instanceAsReadOnly.Product))
		{
			ReportIfNotMapped(productAsReadOnly, instanceAsReadOnly);
			return;
		}

		if (searchResult == ConstructionSearchResult.Found)
		{
			_bindingsToWrite.Add(new BindingToWrite(product, instance, construction));
		}
		else
		{
			// Only NotInConstructionTree and RepeatedInConstructionTree reach this point, and
			// DescribeNotFound turns them into the reason text.
			_summary.Add(
				CommandHandlers.Resources.Strings.LevelNotReplacedWithBinding(DescribeNotFound(searchResult)),
				productAsReadOnly,
				instanceAsReadOnly.GetProductInstanceName());
		}
	}


	private void CollectCurrentBuilding(IProduct product, IProductInstance topInstance, InstanceFieldId fieldId)
	{
		// Same read as for the level, using the building facade and its BuildingId value.
		if (!TryReadOldReference(topInstance, fieldId,
			(ICurrentBuildingSelection currentBuilding) => currentBuilding.BuildingId,
			out IProductInstance? instance, out var buildingId))
		{
			return;
		}

		IReadOnlyProductInstance instanceAsReadOnly = instance.AsReadOnly();
		IReadOnlyProduct productAsReadOnly = product.AsReadOnly();

		ConstructionSearchResult searchResult = _constructions.FindReplacingConstruction(
			productAsReadOnly, buildingId, out ProductInstanceId construction);

		// Unlike the level case, only Found can lead to a binding. Any unresolved building is
		// cleared without a summary entry.
		switch (searchResult)
		{
			case ConstructionSearchResult.OldInstanceNotReplaced:
				return;   // Old instances that were not replaced belong to a product that was updated in projects or products but was not converted.

			case ConstructionSearchResult.Found:
			{
				_currentBuildingsToClear.Add(instance);

				// The building binding is queued only when the level check returns false, meaning
				// the instance has no level id or its level's old instance is not found.
				if (ConstructionNavigation.IsBindableProduct(instanceAsReadOnly.Product) && !HasCurrentLevelInProject(productAsReadOnly, instanceAsReadOnly))
				{   // Also the current building must not be bound together with the current level, as the subsequent conversions do not know how to resolve the building to a level.
					_bindingsToWrite.Add(new BindingToWrite(product, instance, construction));
				}

				break;
			}

			case ConstructionSearchResult.OldInstanceNotFound:
			case ConstructionSearchResult.NotInConstructionTree:
			case ConstructionSearchResult.RepeatedInConstructionTree:
			{
				_currentBuildingsToClear.Add(instance);
				return;
			}

			default:
				throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
		}
	}


	/// <summary>
	/// Reads the level id straight from the instance's level family, without the family-id check
	/// that TryReadOldReference applies. Every result other than OldInstanceNotFound counts as
	/// having a level, including OldInstanceNotReplaced, which never produces a level binding.
	/// </summary>
	private bool HasCurrentLevelInProject(IReadOnlyProduct product, IReadOnlyProductInstance instance)
	{
		ReadOnlyProductInstancePredefinedFamily<IProductCurrentLevel> currentLevelFamily
			= instance.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>();

		InstanceId levelId = currentLevelFamily.Facade().LevelId;
		if (levelId.IsEmpty())
		{
			return false;
		}

		ConstructionSearchResult searchResult = _constructions.FindReplacingConstruction(product, levelId, out _);
		switch (searchResult)
		{
			case ConstructionSearchResult.OldInstanceNotFound:
			{
				return false;
			}

			case ConstructionSearchResult.OldInstanceNotReplaced:
			case ConstructionSearchResult.Found:
			case ConstructionSearchResult.NotInConstructionTree:
			case ConstructionSearchResult.RepeatedInConstructionTree:
			{
				return true;
			}

			default:
				throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
		}
	}


	private static bool TryReadOldReference<TFacade>(
		IProductInstance topInstance,
		InstanceFieldId fieldId,
		Func<TFacade, InstanceId> readReferenceId,
		[NotNullWhen(true)] out IProductInstance? instance,
		out InstanceId referenceId)
	where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
	{
		// Set before any return so that the out value is defined on every false path.
		referenceId = InstanceId.Empty;

		if (!TryGetInstanceWithValue(topInstance, fieldId, out instance))
		{
			return false;   // The nested point of use is no longer present in the product structure.
		}

		IReadOnlyProductInstance instanceReadOnly = instance.AsReadOnly();
		ReadOnlyProductInstancePredefinedFamily<TFacade> facadeFamily = instanceReadOnly.GetTransientFamilyEvenIfNotAttached<TFacade>();
		// The field id must belong to this exact facade family on the instance. A field from
		// another family with the same facade type does not match.
		if (facadeFamily.Id != fieldId.FamilyId)
		{
			return false;
		}

		referenceId = readReferenceId(facadeFamily.Facade());
		// An empty id means nothing is referenced, which is treated the same as a missing
		// reference.
		return !referenceId.IsEmpty();
	}


	private static bool TryGetInstanceWithValue(IProductInstance topInstance, InstanceFieldId fieldId, [NotNullWhen(true)] out IProductInstance? instance)
	{
		// A family id without context addresses no instance, so there is nothing to read.
		if (fieldId.FamilyId.IsContextEmpty)
		{
			instance = null;
			return false;
		}

		// The bottom instance id is the path below the top instance. If its context is empty, the
		// field lies on topInstance itself. Otherwise the path is looked up as a nested instance,
		// which may no longer exist.
		ProductInstanceId pathWithoutTop = fieldId.FamilyId.GetBottomInstanceId();
		if (pathWithoutTop.IsContextEmpty)
		{
			instance = topInstance;
			return true;
		}
		else
		{   // Nested points of use are relevant only for nested products, which themselves get a binding to the construction.
			return topInstance.TryGetNestedInstance(pathWithoutTop, out instance);
		}
	}


	/// <summary>
	/// Maps only the two results that reach the summary branch of CollectCurrentLevel. Any other
	/// value throws.
	/// </summary>
	private static string DescribeNotFound(ConstructionSearchResult searchResult)
	{
		return searchResult switch
		{
			ConstructionSearchResult.NotInConstructionTree => CommandHandlers.Resources.Strings.LevelConstructionNotInTree,
			ConstructionSearchResult.RepeatedInConstructionTree => CommandHandlers.Resources.Strings.LevelConstructionRepeatedInTree,
			_ => throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult)),
		};
	}


	private void WriteBindings()
	{
		// The top-level instances are bound before their nested instances.

		IOrderedEnumerable<IGrouping<(int, IProduct, ProductInstanceId), BindingToWrite>> groups
			= _bindingsToWrite
				.GroupBy(binding => (binding.Instance.Id.ContextId.Length, binding.Product, binding.Construction))
				.OrderBy(group => group.Key.Item1);

				// Item1: nesting depth (0 for the top-level instance), Item2: the product of the instances, Item3: the construction.

		var instancesToBind = new List<IProductInstance>();

		// ContextId.Length serves as nesting depth, and OrderBy is stable. Groups at depths 0, 2,
		// 1 are therefore written in the order 0, 1, 2, and groups of equal depth keep their
		// first-seen order.
		foreach (IGrouping<(int, IProduct, ProductInstanceId), BindingToWrite> group in groups)
		{
			(_, IProduct product, ProductInstanceId construction) = group.Key;
			IReadOnlyProduct productAsReadOnly = product.AsReadOnly();

			// The list is reused across groups and cleared inside SelectInstancesToBind. Instances
			// that already carry a binding are left out.
			SelectInstancesToBind(group, productAsReadOnly, construction, instancesToBind);
			// The list is empty when every instance of the group already had a binding. Those
			// instances were either reported or accepted during selection.
			if (instancesToBind.Count == 0)
			{
				continue;
			}

			// On failure every instance of the group is reported with the same error description.
			// On success only the individually skipped bindings are reported.
			if (!ConstructionBindings.TryBindObjectsToConstruction(
				product, instancesToBind, construction,
				out ConstantList<SkippedBinding> skippedBindings, out var errorDescription))
			{
				ReportNotBound(productAsReadOnly, instancesToBind, errorDescription!);
				continue;
			}

			ReportSkippedBindings(productAsReadOnly, skippedBindings);
		}
	}


	/// <summary>
	/// Instances that already have a binding are never rebound. They are reported unless the
	/// existing binding translates to the target construction.
	/// </summary>
	private void SelectInstancesToBind(
		IEnumerable<BindingToWrite> bindingGroup, IReadOnlyProduct product, ProductInstanceId construction, List<IProductInstance> instancesToBind)
	{
		instancesToBind.Clear();

		foreach (BindingToWrite binding in bindingGroup)
		{
			if (!TryFindKeptBinding(product, binding.Instance,
				out ProductInstanceId boundConstruction, out var reason))
			{
				instancesToBind.Add(binding.Instance);
				continue;
			}

			ReportIfBoundToOtherConstruction(product, binding.Instance, boundConstruction, construction, reason);
		}
	}


	private void ReportSkippedBindings(IReadOnlyProduct product, ReadOnlyList<SkippedBinding> skippedBindings)
	{
		foreach (SkippedBinding skipped in skippedBindings)
		{
			_summary.Add(
				CommandHandlers.Resources.Strings.LevelNotReplacedWithBinding(skipped.Reason),
				product,
				skipped.Instance.GetProductInstanceName());
		}
	}


	/// <summary>
	/// Checks three sources in order: a bound owner of the instance, a binding inherited through a
	/// nested product, and the instance's own binding. The first hit decides both the construction
	/// and the reason text. False means no binding exists and the instance may be bound.
	/// </summary>
	private static bool TryFindKeptBinding(
		IReadOnlyProduct product, IProductInstance instance,
		out ProductInstanceId boundConstruction, [NotNullWhen(true)] out string? reasonIfOtherConstruction)
	{
		if (ConstructionTreeObjects.TryFindBoundOwner(product, instance.Id, out IReadOnlyProductInstance? _, out boundConstruction))
		{
			reasonIfOtherConstruction = CommandHandlers.Resources.Strings.OwnerBoundToOtherConstruction;
			return true;
		}

		IReadOnlyProductInstance instanceAsReadOnly = instance.AsReadOnly();

		if (ConstructionBindings.TryGetInheritedBinding(instanceAsReadOnly, out boundConstruction))
		{
			reasonIfOtherConstruction = CommandHandlers.Resources.Strings.ObjectBoundInNestedProductToOtherConstruction;
			return true;
		}

		if (ConstructionTreeObjects.TryGetConstructionFromBinding(instanceAsReadOnly, out boundConstruction))
		{
			reasonIfOtherConstruction = CommandHandlers.Resources.Strings.ObjectBoundToOtherConstruction;
			return true;
		}

		reasonIfOtherConstruction = null;
		return false;
	}


	private void ReportIfBoundToOtherConstruction(
		IReadOnlyProduct product, IProductInstance instance,
		ProductInstanceId boundBefore, ProductInstanceId construction, string reason)
	{
		// The existing binding is first translated into the construction tree. If it equals the
		// target construction, the old reference is already represented and nothing is reported. A
		// failed translation is reported like a binding to another construction.
		if (ConstructionMappings.TryTranslateToConstructionTree(product, boundBefore, out ProductInstanceId boundConstruction)
			&& boundConstruction == construction)
		{
			return;
		}

		_summary.Add(
			CommandHandlers.Resources.Strings.LevelNotReplacedWithBinding(reason),
			product,
			instance.GetProductInstanceName());
	}


	/// <summary>
	/// Adds one entry per instance with a shared message, since the whole group failed together.
	/// </summary>
	private void ReportNotBound(IReadOnlyProduct product, ReadOnlyList<IProductInstance> instances, string errorDescription)
	{
		string message = CommandHandlers.Resources.Strings.LevelNotReplacedWithBinding(errorDescription);

		foreach (IProductInstance instance in instances)
		{
			_summary.Add(message, product, instance.GetProductInstanceName());
		}
	}


	private void ClearOldReferences()
	{
		// Clears every queued instance, including those whose binding failed, was skipped or was
		// never queued.
		foreach (IProductInstance instance in _currentLevelsToClear)
		{
			instance.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>()
				.EditableFacade().ClearValue<InstanceId>(family => family.LevelId);
		}

		foreach (IProductInstance instance in _currentBuildingsToClear)
		{
			instance.GetTransientFamilyEvenIfNotAttached<ICurrentBuildingSelection>()
				.EditableFacade().ClearValue<InstanceId>(family => family.BuildingId);
		}
	}


	private readonly struct BindingToWrite   // The instance that contained a building/level opinion in step 5d and the product replaced by step 5i's construction.
	{
		/// <summary>
		/// Product and instance must not be null, and the construction is stored as given.
		/// </summary>
		internal BindingToWrite(IProduct product, IProductInstance instance, ProductInstanceId construction)
		{
			Guard.ThrowIf.Argument.IsNull(product);
			Guard.ThrowIf.Argument.IsNull(instance);

			Product = product;
			Instance = instance;
			Construction = construction;
		}


		internal IProduct Product { get; }

		internal IProductInstance Instance { get; }

		internal ProductInstanceId Construction { get; }
	}
}
