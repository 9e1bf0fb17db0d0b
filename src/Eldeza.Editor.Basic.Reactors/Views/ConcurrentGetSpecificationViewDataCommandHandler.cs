/*
 * Builds the data a specification view displays from the concurrent repository. TryHandle opens
 * one read connection and looks up the view and its product. It walks the product's instance tree
 * in pre-order and builds one element per included specification item; GetOwnOrInheritedSystem
 * finds each element's system by searching the instance and then its enclosing instances. The
 * view's facades then add ordering, specification type and equipment types. All reads go through
 * that single connection, which stays open until TryHandle returns.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using ElementProportion = Eldeza.ModelsRepository.DataCache.ElementProportion;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// One handler instance is shared within each lifetime scope that matches the project tag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetSpecificationViewDataCommandHandler : IConcurrentRepositoryCommandHandler<SpecificationContent, GetSpecificationViewDataCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly IProductTraverser _productTraverser;

	public ConcurrentGetSpecificationViewDataCommandHandler(IConcurrentRepository repository, IProductTraverser productTraverser)
	{
		Guard.ThrowIf.Argument.IsNull(repository);
		Guard.ThrowIf.Argument.IsNull(productTraverser);

		_repository = repository;
		_productTraverser = productTraverser;
	}


	/// <summary>
	/// Returns false with a null output when the view or its product is not found; otherwise it
	/// always returns true with built content.
	/// </summary>
	public bool TryHandle(GetSpecificationViewDataCommand input, [MaybeNullWhen(false)] out SpecificationContent output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		using IRepositoryReadConnection connection = _repository.ReadConnection();

		// The product is looked up by the view id's model id, so the view is read against the
		// product of the same model.
		if (!connection.TryGetProductView(input.ViewId, out IReadOnlySpecificationView? view)
			|| !connection.TryGetProduct(input.ViewId.ModelId, out IReadOnlyProduct? product))
		{
			output = null;
			return false;
		}

		ConstantList<SpecificationElementContent> elements = GetElements(connection, product);

		// Missing facades fall back to an empty order, the default specification type and no
		// equipment types, so a view without them still yields content.
		IReadOnlyDictionary<InstanceId, int> order = view.TryGetPredefinedFacade(out ISpecificationOrder? o2) ? o2.Order : ImmutableDictionary<InstanceId, int>.Empty;
		int type = (int)(view.TryGetPredefinedFacade(out ISpecificationType? o1) ? o1.Type : default(SpecificationType));
		var specificationEquipmentTypes = view.TryGetCustomFacade(out ISpecificationEquipmentTypesOrder? o) ? o.EquipmentTypes : Array.Empty<CustomEnumValue>();

		output = new SpecificationContent(elements, order, (SpecificationType)type, specificationEquipmentTypes);

		return true;
	}

	private ConstantList<SpecificationElementContent> GetElements(IRepositoryReadAccess readAccess, IReadOnlyProduct product)
	{
		ConstantList<SpecificationElementContent>.Builder elements = ConstantList.CreateBuilder<SpecificationElementContent>(0);

		PreOrderTraverseFlowController controller = (IReadOnlyProductInstanceComposition composition) =>
		{
			// Nodes that are not specification items are descended into, so items at any depth
			// below plain nodes are found.
			if (!TryGetSpecificationItem(composition, out IReadOnlyProductInstance? instance, out ISpecificationProject? specificationProject, out ISpecificationCatalog? catalog))
				return PreOrderTraverseControlFlowStatement.VisitNestedNodes;

			if (specificationProject.IncludeInSpecification)
			{
				elements.Add(CreateElement(readAccess, instance, specificationProject, catalog));
			}

			// A specification item is never descended into, whether it was added or excluded, so
			// items nested under another item never appear in the list.
			return PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes;
		};

		_productTraverser.PreorderTraversal(product, controller);

		return elements.MoveToConstant();
	}

	/// <summary>
	/// An instance counts only when it carries both the project and the catalog facade; on false
	/// all out parameters are cleared to null.
	/// </summary>
	private static bool TryGetSpecificationItem(IReadOnlyProductInstanceComposition composition, [MaybeNullWhen(false)] out IReadOnlyProductInstance instance,
		[MaybeNullWhen(false)] out ISpecificationProject specificationProject, [MaybeNullWhen(false)] out ISpecificationCatalog catalog)
	{
		if (composition is IReadOnlyProductInstance inst
			&& inst.TryGetPredefinedFacade(out specificationProject)
			&& inst.TryGetCustomFacade(out catalog))
		{
			instance = inst;
			return true;
		}
		else
		{
			instance = null;
			specificationProject = null;
			catalog = null;
			return false;
		}
	}

	private static SpecificationElementContent CreateElement(IRepositoryReadAccess readAccess, IReadOnlyProductInstance instance, ISpecificationProject specificationProject, ISpecificationCatalog catalog)
	{
		IProductManufacturer? productManufacturer = instance.TryGetCustomFacade(out IProductManufacturer? o1) ? o1 : null;

		IProductInformation? productInformation = instance.TryGetCustomFacade(out IProductInformation? o2) ? o2 : null;

		// Instances with a linear volume facade record their share as target length against
		// length; all others count as the whole element.
		ElementProportion proportion = instance.TryGetPredefinedFacade(out ILinearVolume? a)
			? ElementProportion.Create(a.TargetLength, a.Length)
			: ElementProportion.WholeElement;

		return new(instance.Id, productManufacturer, catalog, specificationProject, productInformation, proportion, GetOwnOrInheritedSystem(readAccess, instance.Id));
	}

	/// <summary>
	/// The first instance, from the given one outward, whose system selection has a non-empty id
	/// decides the result: that product's system facade, or null if the product is unavailable or
	/// lacks the facade, without looking further out. Selections with an empty id are passed over,
	/// and null is returned when no level selects a system.
	/// </summary>
	private static ISystem? GetOwnOrInheritedSystem(IRepositoryReadAccess readAccess, ProductInstanceId instanceId)
	{
		foreach (var current in EnumerateSelfAndEnclosingInstanceIds(instanceId))
		{
			if (readAccess.TryGetProductInstance(current, out IReadOnlyProductInstance? instance) &&
				instance.TryGetPredefinedFacade(out ICurrentSystemSelection? selection))
			{
				if (!selection.SystemId.Equals(RepositoryObjectId.Empty))
				{
					return readAccess.TryGetProduct(selection.SystemId.ModelId, out IReadOnlyProduct? system, ObjectAccessStrategy.Available) &&
								system.TryGetPredefinedFacade(out ISystem? s) ? s : null;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Yields the given id, then each id returned by GetBottomInstanceId, stopping after yielding
	/// one whose context is empty; an id whose context is already empty yields only itself.
	/// </summary>
	private static IEnumerable<ProductInstanceId> EnumerateSelfAndEnclosingInstanceIds(ProductInstanceId instanceId)
	{
		ProductInstanceId current = instanceId;
		yield return current;

		while (!current.IsContextEmpty)
		{
			current = current.GetBottomInstanceId();
			yield return current;
		}
	}
}
