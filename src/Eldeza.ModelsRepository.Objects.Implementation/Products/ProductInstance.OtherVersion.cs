/*
 * Presents a product instance stored as ProductInstanceData, answering family and nested-instance
 * queries by combining two sources: the product referenced through Data.Product and the instance's
 * own transient family references in Data.TransientFamilies. Nested-instance lookups, containment
 * and selection are all delegated to the referenced product, in writable or read-only form. Family
 * lookups check the product first and fall back to the transient list, so a product family shadows
 * a transient one with the same facade id. Facade-typed helpers first resolve a facade type to a
 * description or id through the connection's FamilyFacadeSchema and then run the same lookup.
 * Transient families can be attached (subject to a single-family check), removed by instance, id
 * or type, have their values cleared, or all be cleared at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects.Implementation.Families;
using Eldeza.ModelsRepository.Objects.Interfaces.Objects.Exceptions;
using Eldeza.ModelsRepository.Objects.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;

// ReSharper disable AssignNullToNotNullAttribute

namespace Eldeza.ModelsRepository.Objects.Implementation.Products
{
	/// <summary>
	/// Data object that represents product instance
	/// </summary>
	[DataType("ProductInstance")]
	public sealed class ProductInstance:
		RepositoryObject<ProductInstanceData>,
		IProductInstance
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ProductInstance(
			InstanceId id,
			IRepositoryConnectionDataAccess connectionDataAccess,
			IDataDescriptor<ProductInstance, ProductInstanceData, IProductInstance, IReadOnlyProductInstance>
				dataDescriptor)
			: base(in id, connectionDataAccess, dataDescriptor)
		{
			// These guards run after the base constructor has already received both values; a null
			// argument still makes construction throw here.
			Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
			Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));
		}

		/// <summary>
		/// Instance identity.
		/// </summary>
		public new ProductInstanceId Id => new(base.Id);

		#region IProductInstanceComposition

		/// <summary>
		/// Identity of product.
		/// </summary>
		IProduct IProductInstance.Product
		{
			get
			{
				// Reads the product reference under InstanceContextId.EmptyContextId, unlike
				// GetProduct, which uses the overload without a context; a missing product becomes
				// an exception rather than a null result.
				var product = GetReferenceObject(Data.Product, InstanceContextId.EmptyContextId);
				Guard.ThrowIf.Variable.IsNull(product, nameof(product));
				return product;
			}
			set
			{
				// Replacing the product reference changes every family, nested-instance and
				// containment answer of this instance, since all of them are read through
				// Data.Product.
				Guard.ThrowIf.Argument.IsNull(value, nameof(value));
				SetReferenceObject(Data.Product, value);
			}
		}

		/// <summary>
		/// Gets identity of product.
		/// </summary>
		IReadOnlyProduct IReadOnlyProductInstance.Product
		{
			get
			{
				// Read-only counterpart of the getter above, with the same empty context and the
				// same throw on a missing product.
				var product = GetReadOnlyReferenceObject(Data.Product, InstanceContextId.EmptyContextId);
				Guard.ThrowIf.Variable.IsNull(product, nameof(product));
				return product;
			}
		}

		/// <inheritdoc cref="IProductInstanceComposition.NestedInstances"/>
		IEnumerable<IProductInstance> IProductInstanceComposition.NestedInstances => GetProduct().NestedInstances;

		/// <inheritdoc cref="IProductInstanceComposition.NestedInstances"/>
		IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.NestedInstances =>
			GetReadOnlyProduct().NestedInstances;

		#endregion

		/// <inheritdoc cref="IReadOnlyFamilyComposition.Families"/>
		IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;

		/// <inheritdoc cref="IReadOnlyProductInstance.Families"/>
		IEnumerable<ReadOnlyProductInstanceFamily> IReadOnlyProductInstance.Families =>
			FamiliesForRead.Select(f => new ReadOnlyProductInstanceFamily(f));

		/// <inheritdoc cref="IProduct.Families"/>
		IEnumerable<IFamily> IFamilyComposition.Families => FamiliesForWrite;

		/// <inheritdoc cref="Families"/>
		public IEnumerable<ProductInstanceFamily> Families =>
			FamiliesForWrite.Select(f => new ProductInstanceFamily(f));

		/// <summary>
		/// Product families come first and transient families after them, so any first-match search
		/// sees a product family before a transient one; being a property over deferred Concat, it
		/// reflects the current state each time it is enumerated.
		/// </summary>
		private IEnumerable<IReadOnlyFamily> FamiliesForRead =>
			GetReadOnlyProduct().AsFamilyComposition().Families
				.Concat(GetCollectionReadOnlyReferences(Data.TransientFamilies));

		/// <summary>
		/// Writable counterpart of FamiliesForRead with the same product-then-transient order.
		/// </summary>
		private IEnumerable<IFamily> FamiliesForWrite =>
			GetProduct().AsFamilyComposition().Families
				.Concat(GetCollectionReferences(Data.TransientFamilies));

		/// <inheritdoc cref="IReadOnlyProductInstance.GetPredefinedFamilyOrThrow{T}"/>
		ReadOnlyProductInstancePredefinedFamily<T>
			IReadOnlyProductInstance.GetPredefinedFamilyOrThrow<T>()
		{
			// Reuses the writable lookup and converts the found wrapper to its read-only form; the
			// message names the facade type that was not found.
			if (!TryGetPredefinedFamily<T>(out var family))
			{
				throw new InvalidOperationException($"ProductInstance family {typeof(T)} missed");
			}
			return (ReadOnlyProductInstancePredefinedFamily<T>)family;
		}

		/// <inheritdoc cref="IReadOnlyProductInstance.TryGetPredefinedFamilyByBaseType{T}"/>
		bool IReadOnlyProductInstance.TryGetPredefinedFamilyByBaseType<T>(
			out ReadOnlyProductInstancePredefinedFamily<T> family)
		{
			// Same pattern for the base-type lookup: on failure the out value is default and false
			// is returned, otherwise the writable wrapper is converted to the read-only one.
			if (!TryGetPredefinedFamilyByBaseType<T>(out var productInstanceFamily))
			{
				family = default;
				return false;
			}
			family = (ReadOnlyProductInstancePredefinedFamily<T>)productInstanceFamily;
			return true;
		}

		/// <inheritdoc cref="Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyListStatic.FirstOrDefault{T, TValue}"/>
		public ProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			// Searches the product's families first; only when the product has no family with this
			// facade id are the transient references scanned. Example: if both hold a family with
			// facade F, the product's family is returned.
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

			var familyFromProduct = GetProduct().FirstOrDefaultFamily(facadeId);
			if (familyFromProduct.HasValue)
			{
				return new ProductInstanceFamily(familyFromProduct.GetValueOrThrow().AsRepositoryObject());
			}
			// The predicate receives read access and each stored raw family id, wraps the id in
			// FamilyId to read its facade id, and compares it to the target passed in as state;
			// null is returned only when neither source matches.
			var predefinedFamily = FirstOrDefaultReference(
				Data.TransientFamilies.FieldId,
				facadeId,
				(readAccess, familyId, targetFacadeId) =>
					readAccess.GetFacadeId(new FamilyId(in familyId)) == targetFacadeId);
			if (predefinedFamily != null)
			{
				return new ProductInstanceFamily(predefinedFamily);
			}
			return null;
		}

		/// <inheritdoc cref="IProductInstanceComposition.AsFamilyComposition"/>
		public IFamilyComposition AsFamilyComposition() => this;

		/// <inheritdoc cref="IReadOnlyProductInstanceComposition.AsFamilyComposition"/>
		IReadOnlyFamilyComposition IReadOnlyProductInstanceComposition.AsFamilyComposition() => this;

		/// <inheritdoc cref="IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId)"/>
		public IEnumerable<ReadOnlyProductInstanceFamily> GetFamilies(FamilyFacadeId facadeId)
		{
			// Unlike FirstOrDefaultFamily, this yields every matching family from both sources,
			// product ones first, and is evaluated lazily on enumeration.
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

			return FamiliesForRead
				.Where(x => x.FamilyDescription.FacadeId == facadeId)
				.Select(f => new ReadOnlyProductInstanceFamily(f));
		}

		/// <inheritdoc cref="Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyListStatic.FirstOrDefault{T, TValue}"/>
		public ReadOnlyProductInstanceFamily? FirstOrDefaultFamily(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));

			// When the schema has no facade id for the type, null is returned without searching;
			// otherwise the writable result is converted to the read-only wrapper.
			var facadeId = ConnectionDataAccess.FamilyFacadeSchema.GetFamilyDescriptionId(type);
			var family = facadeId != null ? FirstOrDefaultFamily(facadeId) : null;
			if (family == null)
			{
				return null;
			}
			return family.Value;
		}

		#region IReadOnlyProductInstanceComposition

		/// <summary>
		/// Same product-then-transient order as FirstOrDefaultFamily, but answers only whether a
		/// match exists, without building a family wrapper.
		/// </summary>
		private bool ContainsFamilyFacade(FamilyFacadeId facadeId)
		{
			var everFamily = GetProduct().ContainsFamilies(facadeId);
			if (everFamily)
			{
				return true;
			}
			return ContainsReference(
				Data.TransientFamilies.FieldId,
				facadeId,
				(readAccess, familyId, targetFacadeId) =>
					readAccess.GetFacadeId(new FamilyId(in familyId)) == targetFacadeId);
		}

		#endregion // IReadOnlyProductInstanceComposition

		/// <summary>
		/// All the transient families of the instance. <br/>
		/// These predefined family values will be saved for the instance.
		/// </summary>
		private ITransientReferenceCollection<IFamily> TransientFamilies => GetCollection(Data.TransientFamilies);

		/// <inheritdoc cref="ProductInstanceExtensions.TryGetPredefinedFamily{T}"/>
		private bool TryGetFamily<TFacade>(
			[MaybeNullWhen(false)] out IPredefinedFamily predefinedFamily)
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Resolves the facade type to its predefined description and looks up the first family
			// with that facade id; the explicit cast means a found family that is not an
			// IPredefinedFamily throws instead of returning false.
			var predefinedFamilyDescription =
				ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));

			var family = FirstOrDefaultFamily(predefinedFamilyDescription.FacadeId);
			predefinedFamily = (IPredefinedFamily?)family?.AsRepositoryObject();
			return predefinedFamily != null;
		}

		/// <inheritdoc cref="ProductInstanceExtensions.GetOrAttachTransientFamily{T}"/>
		public ProductInstancePredefinedTransientFamily<TFacade> GetOrAttachTransientFamily<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// An existing family, from the product or the transient list, is wrapped and returned
			// as is, so nothing is attached twice for a facade that is already present.
			if (TryGetFamily<TFacade>(out var family))
			{
				return new ProductInstancePredefinedTransientFamily<TFacade>(family);
			}

			var predefinedFamilyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId<TFacade>();
			// The predefined transient family object is fetched by its schema id alone and added
			// to TransientFamilies, and the object returned by Add is what gets wrapped.
			var newTransientFamily = ConnectionDataAccess.GetObject<IPredefinedFamily>(
				new InstanceId(predefinedFamilyId));
			return new ProductInstancePredefinedTransientFamily<TFacade>(TransientFamilies.Add(newTransientFamily));
		}
		
		/// <inheritdoc cref="ProductInstanceExtensions.GetOrAttachTransientFamily{T}"/>
		public ProductInstancePredefinedNotAttachedTransientFamily<TFacade> GetTransientFamilyEvenIfNotAttached<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Unlike GetOrAttachTransientFamily, this never adds to TransientFamilies, so the
			// instance's stored references are unchanged.
			var transientFamily = GetTransientFamilyObjectEvenIfNotAttached<TFacade>();
			return new ProductInstancePredefinedNotAttachedTransientFamily<TFacade>(transientFamily);
		}
		
		/// <summary>
		/// Read-only form of the same lookup, built from the read-only view of the resolved family
		/// object.
		/// </summary>
		ReadOnlyProductInstancePredefinedFamily<TFacade> IReadOnlyProductInstance.GetTransientFamilyEvenIfNotAttached<TFacade>() 
			=> new(GetTransientFamilyObjectEvenIfNotAttached<TFacade>().AsReadOnly());

		private IPredefinedFamily GetTransientFamilyObjectEvenIfNotAttached<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Returns an existing family when there is one, so values already present on the
			// product or transient list are used in preference.
			if (TryGetFamily<TFacade>(out var family))
			{
				return family;
			}

			// With no existing family, the predefined transient family is obtained in this
			// object's own context instead of through ConnectionDataAccess.GetObject, and it is
			// not attached.
			var predefinedFamilyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId<TFacade>();
			return GetObjectInOwnContext<IPredefinedFamily>(predefinedFamilyId);
		}
		
		/// <inheritdoc cref="TransientFamilies"/>
		public bool TryAttachTransientFamily(IFamily instance)
		{
			// Returns false without adding when the family's description is single-family and a
			// family with the same facade id already exists on the product or in the transient
			// list; families of multiple-family descriptions are always added.
			Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));

			if (!CanAddFamilyWithDescription(instance.FamilyDescription))
			{
				return false;
			}
			TransientFamilies.Add(instance);
			return true;
		}

		/// <inheritdoc cref="TransientFamilies"/>
		public bool RemoveTransientFamily(IFamily family)
		{
			Guard.ThrowIf.Argument.IsNull(family, nameof(family));

			// Only the transient list is affected; families coming from the product cannot be
			// removed here, and the result tells whether anything was removed.
			return TransientFamilies.Remove(family);
		}

		/// <summary>
		/// Removes by repository object id; shared by the type-based overloads below.
		/// </summary>
		private bool RemoveTransientFamily(RepositoryObjectId transientFamilyId)
		{
			return TransientFamilies.Remove(transientFamilyId);
		}

		/// <inheritdoc cref="RemoveTransientFamily(RepositoryObjectId)"/>
		public bool RemoveTransientFamily(Type familyType)
		{
			Guard.ThrowIf.Argument.IsNull(familyType, nameof(familyType));

			// Maps the facade type to its predefined transient family id through the schema before
			// removing.
			var transientFamilyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId(familyType);
			return RemoveTransientFamily(transientFamilyId);
		}

		/// <inheritdoc cref="TransientFamilies"/>
		public bool RemoveTransientFamily<TFamily>()
			where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Generic convenience that forwards the facade type to the Type overload.
			return RemoveTransientFamily(typeof(TFamily));
		}

		/// <inheritdoc cref="RemoveTransientFamily{TFacade}"/>
		public void RemoveTransientFamilyAndClearTransientValues<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Resolves the facade's description and its predefined transient family id from the
			// schema once, and uses both for clearing values and removing the reference.
			var family = ConnectionDataAccess.FamilyFacadeSchema;
			var familyDescription = family.GetPredefinedFamilyDescription(typeof(TFacade));
			var transientFamilyId = family.GetPredefinedTransientFamilyId(familyDescription);

			// Addresses the transient family under this object's ChildContextId, so the cleared
			// values are the ones stored under that context.
			var transientFamilyIdToClear = new FamilyId(new InstanceId(transientFamilyId, ChildContextId));
			var connectionWriteAccess = ConnectionDataAccess.TransientWriteAccess();
			var descriptions = familyDescription.PredefinedProperties.ToReadOnly();
			// Clears every predefined property value of the family through transient write access
			// before removing the reference; the removal result is ignored, so values are cleared
			// even when the family was not attached.
			foreach (var description in descriptions)
			{
				var valueId = new InstanceFieldId(transientFamilyIdToClear, description.PropertyId);
				connectionWriteAccess.ClearInstanceValue(valueId);
			}
			RemoveTransientFamily(transientFamilyId);
		}

		/// <inheritdoc cref="TransientFamilies"/>
		public void ClearTransientFamilies()
		{
			// Drops all transient family references; families coming from the product are
			// unaffected.
			TransientFamilies.Clear();
		}

		#region IReadOnlyProductInstanceComposition

		/// <inheritdoc cref="IReadOnlyProductInstanceComposition.ContainsProductInstance"/>
		public bool ContainsProductInstance(
			IReadOnlyProductInstance productInstance)
		{
			// Containment of nested instances is answered entirely by the referenced product.
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			return GetReadOnlyProduct().ContainsProductInstance(productInstance);
		}

		/// <inheritdoc cref="IReadOnlyProductInstanceComposition.TryGetDirectNestedInstance"/>
		bool IReadOnlyProductInstanceComposition.TryGetDirectNestedInstance(
			RepositoryObjectId dataObjectId, [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
		{
			// Direct nested-instance lookup is delegated to the read-only product.
			Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
			return GetReadOnlyProduct().TryGetDirectNestedInstance(dataObjectId, out instance);
		}

		/// <inheritdoc cref="IProductInstanceComposition.TryGetDirectNestedInstance"/>
		bool IProductInstanceComposition.TryGetDirectNestedInstance(
			RepositoryObjectId dataObjectId, [MaybeNullWhen(false)] out IProductInstance instance)
		{
			// Writable counterpart, delegated to the writable product.
			Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
			return GetProduct().TryGetDirectNestedInstance(dataObjectId, out instance);
		}

		/// <inheritdoc cref="IReadOnlyProductInstanceComposition.TryGetNestedInstance"/>
		bool IReadOnlyProductInstanceComposition.TryGetNestedInstance(
			ProductInstanceId instanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
		{
			// Rejects a default, uninitialized ProductInstanceId before delegating to the product.
			Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid, nameof(instanceId));
			return GetReadOnlyProduct().TryGetNestedInstance(instanceId, out instance);
		}

		/// <inheritdoc cref="IReadOnlyProductInstanceComposition.TryGetNestedInstance"/>
		bool IProductInstanceComposition.TryGetNestedInstance(
			ProductInstanceId instanceId, [MaybeNullWhen(false)] out IProductInstance instance)
		{
			// Same validity guard as the read-only overload, delegating to the writable product.
			Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid, nameof(instanceId));
			return GetProduct().TryGetNestedInstance(instanceId, out instance);
		}

		/// <inheritdoc cref="IProductInstanceComposition.SelectProductInstances"/>
		List<IProductInstance> IProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
		{
			// Starts from the product's nested instances and lets ProductInstancesSelector apply
			// the filter's predicate and depth-search setting.
			Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));

			return ProductInstancesSelector.Select(GetProduct().NestedInstances, filter.Predicate,
				filter.DepthSearch);
		}

		/// <inheritdoc cref="IReadOnlyProductInstanceComposition.SelectProductInstances"/>
		IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.SelectProductInstances(
			IProductInstancesFilter filter)
		{
			// Runs the same selection on the writable product's nested instances and converts each
			// result to its read-only view.
			Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));

			return ProductInstancesSelector.Select(GetProduct().NestedInstances, filter.Predicate,
				filter.DepthSearch).Select(x => x.AsReadOnly());
		}

		#endregion // IReadOnlyProductInstanceComposition

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.ContainsPredefinedFamilies{T}"/>
		public bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade =>
			ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T))
				.Any(ContainsFamilyFacade);

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.ContainsCustomFamilies{T}"/>
		public bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade
		{
			// Resolves the custom facade type to its single description id and checks both family
			// sources for it.
			var facadeId = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescriptionId(typeof(T));
			return ContainsFamilyFacade(facadeId);
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.ContainsFamilies(IFamilyDescription)"/>
		public bool ContainsFamilies(IFamilyDescription familyDescription)
		{
			// Only the description's facade id is used for the check.
			Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

			return ContainsFamilyFacade(familyDescription.FacadeId);
		}

		private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription)
		{
			// Multiple-family descriptions always allow adding; single-family ones allow it only
			// when no family with that facade id exists on the product or in the transient list.
			return !familyDescription.IsSingleFamily || !ContainsFamilyFacade(familyDescription.FacadeId);
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.ContainsFamily"/>
		public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
		{
			Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));

			// Checks the product by object id first, then the transient list.
			var embeddedFamily = GetProduct().ContainsFamily(repositoryObjectId);
			if (embeddedFamily)
			{
				return true;
			}
			return TransientFamilies.ContainsFamily(repositoryObjectId);
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.ContainsFamilies(Eldeza.ModelsRepository.DataProvider.FamilyFacadeId)"/>
		public bool ContainsFamilies(FamilyFacadeId facadeId)
		{
			// Same check as the description overload, taking the facade id directly.
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

			return ContainsFamilyFacade(facadeId);
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstance.TryGetPredefinedFacade{T}"/>
		public bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade)
			where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Resolves the predefined description for T, finds the first family with its facade id
			// and asks it for the T facade; false when there is no family or As returns null.
			var instanceFamilyDescription =
				ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(T));

			var family = FirstOrDefaultFamily(instanceFamilyDescription.FacadeId);
			facade = family != null ? family.GetValueOrThrow().As<T>() : null;

			return facade != null;
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.GetPredefinedFacades{T}"/>
		public IEnumerable<T> GetPredefinedFacades<T>() where T : class, IPredefinedFamilyFacade =>
			FamiliesForRead.GetReadOnlyPredefinedFamilies<T, T>(
				x => ConnectionDataAccess.GetFamilyFacade<T>(x));

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstance.GetPredefinedFacadeOrThrow{T}"/>
		public TFacade GetPredefinedFacadeOrThrow<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Throws InvalidOperationException through GetPredefinedFamilyOrThrow when the family
			// is absent.
			return GetPredefinedFamilyOrThrow<TFacade>().Facade();
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.TryGetCustomFacade{T}"/>
		public bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade)
			where T : class, ICustomFamilyFacade
		{
			// Custom-facade counterpart of TryGetPredefinedFacade, resolving the description
			// through GetCustomFamilyDescription.
			var instanceFamilyDescription =
				ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(T));

			var family = FirstOrDefaultFamily(instanceFamilyDescription.FacadeId);
			facade = family != null ? family.GetValueOrThrow().As<T>() : null;

			return facade != null;
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstance.IsPrototypeFor"/>
		public bool IsPrototypeFor(ProductInstanceId productInstanceId)
		{
			// Without an IPrototype facade this instance is a prototype for nothing.
			if (!TryGetPredefinedFacade<IPrototype>(out var prototype))
			{
				return false;
			}

			// True only when the given id's bottom instance is this instance and its generated
			// index is below InstancesCount. Example: with InstancesCount 3, generated ids 0, 1
			// and 2 match, and 3 does not.
			var instancesCount = prototype.InstancesCount;
			return Id.Equals(productInstanceId.GetBottomInstanceId()) && productInstanceId.GeneratedId < instancesCount;
		}

		/// <inheritdoc cref="IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId)"/>
		IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
		{
			// Returns the raw read-only families, product ones first, filtered by facade id and
			// evaluated lazily.
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

			return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition.AppendContextToAllIds"/>
		public IEnumerable<ProductInstanceId> AppendContextToAllIds(
			IReadOnlyList<ProductInstanceId> nestedInstances)
		{
			// Appending context ids is left entirely to the referenced product.
			Guard.ThrowIf.Argument.IsNull(nestedInstances, nameof(nestedInstances));
			return GetReadOnlyProduct().AppendContextToAllIds(nestedInstances);
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstance.GetPredefinedFamilies{T}"/>
		IEnumerable<ReadOnlyProductInstancePredefinedFamily<T>>
			IReadOnlyProductInstance.GetPredefinedFamilies<T>()
			=> FamiliesForRead.GetReadOnlyPredefinedFamilies<T, ReadOnlyProductInstancePredefinedFamily<T>>(
				x => new ReadOnlyProductInstancePredefinedFamily<T>(x));

		/// <inheritdoc cref="IProductInstanceComposition.GetFamilies"/>
		public IEnumerable<ProductInstanceFamily> GetFamilies(
			IFamilyDescription familyDescription)
		{
			// Matches on the description's facade id over the writable families, product ones
			// first.
			Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

			return FamiliesForWrite
				.Where(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId)
				.Select(f => new ProductInstanceFamily(f));
		}

		/// <inheritdoc cref="ProductInstanceExtensions.TryGetPredefinedFamily{T}"/>
		public bool TryGetPredefinedFamily<T>(out ProductInstancePredefinedFamily<T> family)
			where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Found families, from the product or the transient list, are wrapped as writable
			// predefined families; otherwise the out value is default.
			if (TryGetFamily<T>(out var embeddedFamily))
			{
				family = new ProductInstancePredefinedFamily<T>(embeddedFamily);
				return true;
			}
			family = default;
			return false;
		}

		/// <inheritdoc cref="ProductInstanceExtensions.GetPredefinedFamilyOrThrow{T}"/>
		public ProductInstancePredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
			where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Throws InvalidOperationException naming the facade type when no such family is
			// found.
			if (!TryGetPredefinedFamily<T>(out var family))
			{
				throw new InvalidOperationException($"ProductInstance family {typeof(T)} missed");
			}
			return family;
		}

		/// <inheritdoc cref="ProductInstanceExtensions.TryGetPredefinedFamilyByBaseType{T}"/>
		public bool TryGetPredefinedFamilyByBaseType<T>(out ProductInstancePredefinedFamily<T> family)
			where T : class, IPredefinedFamilyFacade
		{
			// Tries each facade id registered under the base type in the order the schema yields
			// them, and returns the first one found in either source; the using declaration
			// disposes the enumerator on the early return too.
			using var facadeIdEnumerator =
				ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T)).GetEnumerator();
			while (facadeIdEnumerator.MoveNext())
			{
				var facadeId = facadeIdEnumerator.Current;
				var productInstanceFamily = FirstOrDefaultFamily(facadeId);
				// A found family that is not an IPredefinedFamily makes the explicit cast throw
				// rather than moving on to the next facade id.
				var embeddedFamily = (IPredefinedFamily?)productInstanceFamily?.AsRepositoryObject();
				if (embeddedFamily != null)
				{
					family = new ProductInstancePredefinedFamily<T>(embeddedFamily);
					return true;
				}
			}
			family = default;
			return false;
		}

		/// <inheritdoc cref="ProductInstanceExtensions.GetPredefinedFamilies{T}"/>
		public IEnumerable<ProductInstancePredefinedFamily<T>>
			GetPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
			=> FamiliesForWrite.GetPredefinedFamilies<T, ProductInstancePredefinedFamily<T>>(
				x => new ProductInstancePredefinedFamily<T>(x));

		/// <summary>
		/// Returns null when nothing matches, otherwise the read-only view of the underlying
		/// repository object.
		/// </summary>
		IReadOnlyFamily IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

			var family = FirstOrDefaultFamily(facadeId);
			return family == null ? null : family.Value.AsRepositoryObject().AsReadOnly();
		}

		/// <inheritdoc cref="Eldeza.ModelsRepository.Products.IReadOnlyProductInstance.FirstOrDefaultFamily"/>
		ReadOnlyProductInstanceFamily? IReadOnlyProductInstance.FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			// Converts the writable lookup result to the read-only wrapper, keeping null when
			// nothing is found.
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

			var family = FirstOrDefaultFamily(facadeId);
			if (family == null)
			{
				return null;
			}
			return family.Value;
		}

		/// <inheritdoc cref="IProductInstanceComposition.AsReadOnly"/>
		IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;

		/// <inheritdoc cref="IProductInstance.AsReadOnly"/>
		IReadOnlyProductInstanceComposition IProductInstanceComposition.AsReadOnly() => this;

		/// <inheritdoc cref="IProductInstance.AsReadOnly"/>
		public IReadOnlyProductInstance AsReadOnly() => this;

		/// <summary>
		/// Every writable delegation goes through here, so any product-based query on an instance
		/// without a product reference throws.
		/// </summary>
		private IProduct GetProduct()
		{
			var product = GetReferenceObject(Data.Product);
			Guard.ThrowIf.Variable.IsNull(product, nameof(product));
			return product;
		}

		/// <summary>
		/// Read-only counterpart of GetProduct, with the same throw on a missing product reference.
		/// </summary>
		private IReadOnlyProduct GetReadOnlyProduct()
		{
			var product = GetReadOnlyReferenceObject(Data.Product);
			Guard.ThrowIf.Variable.IsNull(product, nameof(product));
			return product;
		}
	}
}
