/*
 * Resolves, for a family id, the family's facade id and the object that owns it, which is a
 * product, a product instance or a product view. Each public method keys its work on the id's
 * DataObjectId and checks a per-instance dictionary first. On a miss it does the slow lookup
 * through the data access and caches only successful results. TryGetFamilyOwner builds on
 * TryGetFamilyOwnerKind, then loads the owner object by kind. Each cache has its own lock, and no
 * method holds two of them at once.
 */
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;

using Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyHelper : IFamilyHelper
{
	/// <summary>
	/// Keyed by DataObjectId, so family ids that differ only in context share one entry; this class
	/// never removes entries.
	/// </summary>
	private readonly Dictionary<RepositoryObjectId, FamilyFacadeId> _cacheOfFacadeIds;
	/// <summary>
	/// Holds the raw kind found from the root object, before the context adjustment in
	/// TryGetFamilyOwnerKind, so one entry serves every context of the family.
	/// </summary>
	private readonly Dictionary<RepositoryObjectId, FamilyOwnerKind> _cacheOfFamilyOwners;
	/// <summary>
	/// Stores the view id rather than the view, so each hit reloads the view through the caller's
	/// data access.
	/// </summary>
	private readonly Dictionary<RepositoryObjectId, ViewId> _cacheOfViewFamilyOwners;

	public FamilyHelper()
	{
		_cacheOfFacadeIds = new Dictionary<RepositoryObjectId, FamilyFacadeId>();
		_cacheOfFamilyOwners = new Dictionary<RepositoryObjectId, FamilyOwnerKind>();
		_cacheOfViewFamilyOwners = new Dictionary<RepositoryObjectId, ViewId>();
	}

	public FamilyFacadeId GetFamilyFacadeId(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess)
	{
		ThrowIf.Argument.IsNull(dataAccess, nameof(dataAccess));

		var id = familyId.DataObjectId;

		// The slow lookup runs inside the lock, so concurrent misses do not both compute and the
		// Add cannot meet a duplicate key; if GetFacadeIdSlow throws, nothing is cached.
		lock (_cacheOfFacadeIds)
		{
			if (_cacheOfFacadeIds.TryGetValue(id, out var result))
			{
				return result;
			}

			result = GetFacadeIdSlow(id, dataAccess);

			_cacheOfFacadeIds.Add(id, result);

			return result;
		}
	}


	public bool TryGetFamilyOwnerKind(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out FamilyOwnerKind familyOwnerKind)
	{
		ThrowIf.Argument.IsNull(dataAccess, nameof(dataAccess));

		var id = familyId.DataObjectId;


		lock (_cacheOfFamilyOwners)
		{
			if (!_cacheOfFamilyOwners.TryGetValue(id, out var familyOwnerOfRepositoryObject))
			{
				// A failed lookup is not cached, so a later call retries it.
				if (!TryGetFamilyOwnerOfRepositoryObject(id, dataAccess, out familyOwnerOfRepositoryObject))
				{
					familyOwnerKind = default;
					return false;
				}

				_cacheOfFamilyOwners.Add(id, familyOwnerOfRepositoryObject);
			}

			// A Product kind seen through a non-empty context is reported as ProductInstance: a
			// product family whose FamilyId has IsContextEmpty false gives ProductInstance, the
			// same family with an empty context gives Product.
			familyOwnerKind = familyOwnerOfRepositoryObject switch
			{
				FamilyOwnerKind.Product => familyId.IsContextEmpty ? FamilyOwnerKind.Product : FamilyOwnerKind.ProductInstance,
				FamilyOwnerKind.ProductInstance => FamilyOwnerKind.ProductInstance,
				FamilyOwnerKind.View => FamilyOwnerKind.View,
				_ => throw new ArgumentOutOfRangeException(nameof(familyOwnerOfRepositoryObject), familyOwnerOfRepositoryObject, null)
			};

			return true;
		}
	}

	public bool TryGetFamilyOwner(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out OneOfFamilyOwners familyOwner)
	{
		ThrowIf.Argument.IsNull(dataAccess, nameof(dataAccess));

		familyOwner = default;

		if (!TryGetFamilyOwnerKind(familyId, dataAccess, out var familyOwnerKind))
		{
			return false;
		}

		var modelId = familyId.DataObjectId;

		// Product owners are loaded by the model id of the data object, product instance owners by
		// the bottom instance id of the family's context, and views through TryGetViewFamilyOwner.
		return familyOwnerKind switch
		{
			FamilyOwnerKind.Product => TryGetProductFamilyOwner(dataAccess, modelId.ModelId, out familyOwner),
			FamilyOwnerKind.ProductInstance => TryGetProductInstanceFamilyOwner(dataAccess, familyId.GetBottomInstanceId(), out familyOwner),
			FamilyOwnerKind.View => TryGetViewFamilyOwner(dataAccess, familyId, out familyOwner),
			_ => throw new ArgumentOutOfRangeException(nameof(familyOwnerKind), familyOwnerKind, null)
		};
	}

	private static bool TryGetProductInstanceFamilyOwner(
		IRepositoryConnectionDataAccess dataAccess,
		ProductInstanceId productInstanceId,
		out OneOfFamilyOwners productInstanceFamilyOwner)
	{
		if (dataAccess.TryGetObject<IProductInstance>(productInstanceId.AsUntyped(), out var productInstance))
		{
			productInstanceFamilyOwner = new OneOfFamilyOwners(productInstance);
			return true;
		}

		productInstanceFamilyOwner = default;
		return false;
	}

	private static bool TryGetProductFamilyOwner(
		IRepositoryConnectionDataAccess dataAccess,
		ModelId modelId,
		out OneOfFamilyOwners productFamilyOwner)
	{
		if (dataAccess.TryGetRootObject<IProduct>(modelId, out var product))
		{
			productFamilyOwner = new OneOfFamilyOwners(product);
			return true;
		}

		productFamilyOwner = default;
		return false;
	}

	private bool TryGetViewFamilyOwner(
		IRepositoryConnectionDataAccess dataAccess,
		FamilyId familyId,
		out OneOfFamilyOwners viewFamilyOwner)
	{
		viewFamilyOwner = default;

		// A family by template is resolved from its id alone, without the cache; the view search
		// and cache are used only when that fails.
		if (TryGetTargetViewForFamilyByTemplate(dataAccess, familyId, out viewFamilyOwner))
		{
			return true;
		}

		lock (_cacheOfViewFamilyOwners)
		{
			var id = familyId.DataObjectId;
			if (_cacheOfViewFamilyOwners.TryGetValue(id, out var viewId))
			{
				// A cached view id that no longer resolves gives false and stays cached.
				if (!dataAccess.TryGetObject<IProductView>(viewId.AsUntyped(), out var view))
				{
					return false;
				}

				viewFamilyOwner = new OneOfFamilyOwners(view);
				return true;
			}

			// The search runs under the lock, so concurrent callers with uncached families wait on
			// each other.
			if (!TryGetViewContainingFamily(id, dataAccess, out var productView))
			{
				return false;
			}

			_cacheOfViewFamilyOwners.Add(id, productView.Id);
			viewFamilyOwner = new OneOfFamilyOwners(productView);
			return true;
		}

	}

	private static bool TryGetTargetViewForFamilyByTemplate(
		IRepositoryConnectionDataAccess dataAccess,
		FamilyId familyId,
		out OneOfFamilyOwners viewFamilyOwner)
	{
		if (FamilyByTemplateIdProvider.IsFamilyByTemplate(familyId))
		{
			var viewId = GetTargetViewIdForFamilyByTemplate(familyId);
			if (dataAccess.TryGetObject<IProductView>(viewId.AsUntyped(), out var view))
			{
				viewFamilyOwner = new OneOfFamilyOwners(view);
				return true;
			}
		}

		viewFamilyOwner = default;
		return false;
	}

	private static bool TryGetViewContainingFamily(
		RepositoryObjectId repositoryObjectId,
		IRepositoryConnectionDataAccess dataAccess,
		out IProductView? viewContainingFamily)
	{
		if (!dataAccess.TryGetRootObject<IProduct>(repositoryObjectId.ModelId, out var product))
		{
			viewContainingFamily = null;
			return false;
		}

		// Returns the first view in ModelViews order that contains the family; later views are not
		// checked.
		foreach (var productView in product.ModelViews)
		{
			if (productView.ContainsFamily(repositoryObjectId))
			{
				viewContainingFamily = productView;
				return true;
			}
		}

		viewContainingFamily = null;
		return false;
	}

	/// <summary>
	/// Decides the kind from the root object of the id's model. For a product, the product's own
	/// families win over its views. For a configuration, ProductInstance is returned without
	/// checking that the family is present. Any other root type throws.
	/// </summary>
	private static bool TryGetFamilyOwnerOfRepositoryObject(
		RepositoryObjectId id,
		IRepositoryConnectionDataAccess dataAccess,
		out FamilyOwnerKind familyOwnerKind)
	{
		if (!dataAccess.TryGetRootObject<IRepositoryRootObject>(id.ModelId, out var rootObject))
		{
			familyOwnerKind = default;
			return false;
		}

		switch (rootObject)
		{
			case IProduct product:
			{
				if (product.ContainsFamily(id))
				{
					familyOwnerKind = FamilyOwnerKind.Product;
					return true;
				}

				if (product.AnyViewContainsFamily(id))
				{
					familyOwnerKind = FamilyOwnerKind.View;
					return true;
				}

				familyOwnerKind = default;
				return false;
			}
			case IConfiguration:
			{
				familyOwnerKind = FamilyOwnerKind.ProductInstance;
				return true;
			}
			default:
			{
				throw new ArgumentOutOfRangeException(nameof(rootObject), rootObject.GetType(), null);
			}
		}
	}

	/// <summary>
	/// A predefined family stores its facade id on itself. A custom family's facade id is read from
	/// the custom family description it references, and a missing reference or a description of
	/// another data type throws.
	/// </summary>
	private static FamilyFacadeId GetFacadeIdSlow(
		RepositoryObjectId id,
		IRepositoryConnectionDataAccess dataAccess)
	{
		var dataDescriptor = dataAccess.GetObjectDataDescription(id);
		var readAccess = dataAccess.ReadAccess();

		switch (dataDescriptor)
		{
			case IDataDescriptor<PredefinedFamilyData> predefinedFamilyData:
			{
				var fieldId = predefinedFamilyData.Data.FamilyId.FieldId;
				var familyFacadeId = readAccess.GetValue<FamilyFacadeId>(id, fieldId);

				return familyFacadeId;
			}

			case IDataDescriptor<CustomFamilyData> customFamilyData:
			{
				var customFamilyDescriptionFieldId = customFamilyData.Data.CustomFamilyDescription;
				var referenceId = readAccess.GetReferenceId(id, customFamilyDescriptionFieldId.FieldId);

				ThrowIf.Variable.IsNull(referenceId, nameof(referenceId));

				var data = dataAccess.GetObjectDataDescription(referenceId) as IDataDescriptor<CustomFamilyDescriptionData>;

				ThrowIf.Variable.IsNull(data, nameof(data));

				var fieldId = data.Data.FamilyId.FieldId;
				var familyFacadeId = readAccess.GetValue<FamilyFacadeId>(referenceId, fieldId);

				return familyFacadeId;
			}

			default:
			{
				throw new ArgumentException($"Family with id ({id}) not PredefinedFamily or CustomFamily");
			}
		}

	}

	/// <summary>
	/// The view id comes only from the top id of the family's context, with no lookup, so the view
	/// may not exist; the caller handles that case.
	/// </summary>
	private static ViewId GetTargetViewIdForFamilyByTemplate(FamilyId familyId)
	{
		return new ViewId(familyId.ContextId.GetTopContextId());
	}
}
