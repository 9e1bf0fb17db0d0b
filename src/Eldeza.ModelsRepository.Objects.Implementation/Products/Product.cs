/*
 * Exposes a repository-stored product's model views, families and nested product instances as
 * reference collections taken from the base class's Data fields. Family lookups by facade id go
 * through a per-facade-id cache, and AddFamily creates the family, adds it to the collection and
 * writes that cache. A single-family description can be added only while no family with its facade
 * id is present. When the object's id has a context and the product holds a prototype family,
 * nested instances are exposed as generated references, bounded by the prototype's instance count;
 * otherwise the stored references are returned unchanged. The read-only and writable interface
 * members delegate to the same private helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects.Implementation.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products
{
	/// <summary>
	/// Sealed root object whose persisted state is ProductData; every collection below is built
	/// from one of its fields.
	/// </summary>
	[DataType("Product")]
	public sealed class Product :
		RepositoryRootObject<ProductData>,
		IProduct,
		IReadOnlyProduct,
		IFamilyComposition,
		IReadOnlyFamilyComposition
	{

		/// <summary>
		/// The base constructor receives the arguments before this body runs, so the null guards
		/// here fire only if the base constructor did not fail first.
		/// </summary>
		public Product(
			InstanceId id,
			IRepositoryConnectionDataAccess connectionDataAccess,
			IDataDescriptor<Product, ProductData, IProduct, IReadOnlyProduct> dataDescriptor) : base(id, connectionDataAccess, dataDescriptor)
		{
			connectionDataAccess.ThrowIf().Argument.IsNull(nameof(connectionDataAccess));
			dataDescriptor.ThrowIf().Argument.IsNull(nameof(dataDescriptor));
		}

		IEnumerable<IProductView> IProduct.ModelViews => ModelViews;

		/// <summary>
		/// Writable collection over Data.ModelViews, shared by view creation, add, remove, clear
		/// and AnyViewContainsFamily.
		/// </summary>
		private IReferenceCollection<IProductView> ModelViews => GetCollection<IProductView, IReadOnlyProductView>(Data.ModelViews);

		/// <summary>
		/// Deferred Select: each enumeration re-reads the writable family references and wraps each
		/// one in a new ProductFamily.
		/// </summary>
		public IEnumerable<ProductFamily> Families => FamiliesForWrite.Select(f => new ProductFamily(f));

		public ProductId Id => new ProductId(base.Id);

		/// <summary>
		/// Returns the model id of this object's data object id.
		/// </summary>
		public ModelId ProductId => base.Id.DataObjectId.ModelId;

		/// <summary>
		/// True when any facade id the schema lists for IDeprecatedObject has a family in this
		/// product.
		/// </summary>
		public bool Deprecated => ContainsPredefinedFamilies<IDeprecatedObject>();

		public IEnumerable<IReadOnlyProductView> ModelViewsRead => GetCollectionReadOnlyReferences<IProductView, IReadOnlyProductView>(Data.ModelViews);

		private IEnumerable<IFamily> FamiliesForWrite => GetCollectionReferences<IFamily, IReadOnlyFamily>(Data.Families);

		/// <summary>
		/// Looks in the cache first, where a cached null is a valid hit meaning "absent" and
		/// returns null without a scan. On a miss it scans Data.Families, comparing each family's
		/// facade id, and caches the result, null included.
		/// </summary>
		public ProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			facadeId.ThrowIf().Argument.IsNull(nameof(facadeId));

			if(TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, out var family))
				return family is null ? null : new ProductFamily(family);
			
			family = FirstOrDefaultReference<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, (dataAccess, familyId, targetFacadeId) => dataAccess.GetFacadeId(new FamilyId(familyId)) == targetFacadeId);
			
			// Caching a null remembers the miss; AddFamily later overwrites this entry, so a
			// family added afterwards is still found.
			PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, family);

			return family is null ? null : new ProductFamily(family);
		}

		private IEnumerable<IReadOnlyFamily> FamiliesForRead => GetCollectionReadOnlyReferences<IFamily, IReadOnlyFamily>(Data.Families);

		/// <summary>
		/// Without a prototype count the stored references are returned; with one, generated
		/// references bounded by that count.
		/// </summary>
		private IEnumerable<IProductInstance> ProductInstancesForWrite
		{
			get
			{
				if(!TryGetPrototypeCount(out var count))
					return GetCollectionReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);
				
				return GetGeneratedCollectionReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances, count);
			}
		}

		private IEnumerable<IReadOnlyProductInstance> ProductInstancesForRead
		{
			get
			{
				if(!TryGetPrototypeCount(out var count))
					return GetCollectionReadOnlyReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);
				
				return GetGeneratedCollectionReadOnlyReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances, count);
			}
		}

		private IReferenceCollection<IFamily> FamiliesCollection => GetCollection<IFamily, IReadOnlyFamily>(Data.Families);

		private IReferenceCollection<IProductInstance> NestedInstances => GetCollection<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);

		/// <summary>
		/// These explicit interface members route to the shared read or write helpers, so both
		/// views see the same data and prototype expansion.
		/// </summary>
		IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.NestedInstances => ProductInstancesForRead;

		IEnumerable<IProductInstance> IProductInstanceComposition.NestedInstances => ProductInstancesForWrite;

		IEnumerable<ReadOnlyProductFamily> IReadOnlyProduct.Families => FamiliesForRead.Select(f => new ReadOnlyProductFamily(f));

		IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;

		IEnumerable<IFamily> IFamilyComposition.Families => FamiliesForWrite;

		/// <summary>
		/// The new instance is created inside this product's NestedInstances, but its Product is
		/// set to the argument, which need not be this product.
		/// </summary>
		public IProductInstance NewProductInstance(IProduct product)
		{
			product.ThrowIf().Argument.IsNull(nameof(product));

			var result = NestedInstances.New<IProductInstance>();
			result.Product = product;
			return result;
		}

		public TView NewView<TView>() where TView : class, IProductView => ModelViews.New<TView>();

		public void AddView(IProductView view)
		{
			view.ThrowIf().Argument.IsNull(nameof(view));

			ModelViews.Add(view);
		}		

		public void RemoveView(IProductView view)
		{
			view.ThrowIf().Argument.IsNull(nameof(view));

			ModelViews.Remove(view);
		}

		public void ClearViews() => ModelViews.Clear();

		/// <summary>
		/// The four TryGetModelView overloads share TryGetOwnModelView and differ only in the out
		/// type.
		/// </summary>
		bool IReadOnlyProduct.TryGetModelView(ViewId viewId, [MaybeNullWhen(false)] out IReadOnlyProductView view) => TryGetOwnModelView(viewId, out view);

		bool IReadOnlyProduct.TryGetModelView<TView>(ViewId viewId, [MaybeNullWhen(false)] out TView view) => TryGetOwnModelView(viewId, out view);

		bool IProduct.TryGetModelView(ViewId viewId, [MaybeNullWhen(false)]out IProductView view) => TryGetOwnModelView(viewId, out view);

		bool IProduct.TryGetModelView<TView>(ViewId viewId, [MaybeNullWhen(false)]out TView view) => TryGetOwnModelView(viewId, out view);

		/// <summary>
		/// The membership check runs first, so a view that exists in the connection but is not in
		/// this product's ModelViews yields false; only a member is loaded through
		/// ConnectionDataAccess.
		/// </summary>
		private bool TryGetOwnModelView<TView>(ViewId viewId, [MaybeNullWhen(false)]out TView view) where TView : class, IRepositoryObject
		{
			if(!ContainsInReferenceCollection(Data.ModelViews.FieldId, viewId.DataObjectId))
			{
				view = default!;
				return false;
			}
			
			return ConnectionDataAccess.TryGetObject(viewId.AsUntyped(), out view);
		}

		public bool RemoveProductInstance(IProductInstance productInstance)
		{
			productInstance.ThrowIf().Argument.IsNull(nameof(productInstance));

			return RemoveProductInstance(productInstance.Id.DataObjectId);
		}

		/// <summary>
		/// Checks Contains before Remove; an id that is not present returns false and leaves the
		/// collection untouched.
		/// </summary>
		public bool RemoveProductInstance(RepositoryObjectId productInstanceId)
		{
			productInstanceId.ThrowIf().Argument.IsNull(nameof(productInstanceId));

			var ps = NestedInstances;

			
			if(ps.Contains(productInstanceId))
			{
				ps.Remove(productInstanceId);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fails only for a single-family description whose facade id is already present;
		/// multiple-family descriptions are always added.
		/// </summary>
		public bool TryAddFamily(IFamilyDescription familyDescription, out ProductFamily family)
		{
			familyDescription.ThrowIf().Argument.IsNull(nameof(familyDescription));

			if(!CanAddFamilyWithDescription(familyDescription))
			{
				family = default;
				return false;
			}

			family = new ProductFamily(AddFamily(familyDescription));
			return true;
		}

		/// <summary>
		/// Refuses whenever any family with this facade id exists. The cache entry decides when
		/// present, null included; otherwise FamiliesForRead is scanned.
		/// </summary>
		public bool TryAddPredefinedFamily<TFamily>(out ProductPredefinedFamily<TFamily> family) where TFamily: class, ISingleFamilyFacade, IPredefinedFamilyFacade
		{
			var descr = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFamily));

			var familyId = descr.FacadeId;

			if(TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyId, out var instance))
				return AddFamilyIfInstanceNotPresented(instance, descr, out family);
			
			var existing = FamiliesForRead.FirstOrDefault(x => x.FamilyDescription.FacadeId == familyId);
			return AddFamilyIfInstanceNotPresented(existing, descr, out family);
		}

		/// <summary>
		/// The cast to IPredefinedFamily throws InvalidCastException if CreateFamily returns a
		/// family that does not implement it.
		/// </summary>
		private bool AddFamilyIfInstanceNotPresented<TFamily>(IRepositoryObject? instance, IPredefinedFamilyDescription familyDescription, out ProductPredefinedFamily<TFamily> family) where TFamily: class, ISingleFamilyFacade, IPredefinedFamilyFacade
		{
			if(instance is not null)
			{
				family = default!;
				return false;
			}

			family = new ProductPredefinedFamily<TFamily> ((IPredefinedFamily)AddFamily(familyDescription));
			return true;
		}

		/// <summary>
		/// Performs no presence check, so each call adds another family of this multiple-family
		/// facade.
		/// </summary>
		public ProductPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>() where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
		{
			var descr = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));

			return new ProductPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(descr));
		}

		/// <summary>
		/// Delegates to the public method, which throws InvalidOperationException when the family
		/// is missing.
		/// </summary>
		ReadOnlyProductPredefinedFamily<T> ModelsRepository.Products.IReadOnlyProduct.GetPredefinedFamilyOrThrow<T>()
		{
			return (ReadOnlyProductPredefinedFamily<T>)GetPredefinedFamilyOrThrow<T>();
		}

		IFamilyComposition IProductInstanceComposition.AsFamilyComposition() => this;

		/// <summary>
		/// Adds the given family instance as is, under the same single-family rule as TryAddFamily.
		/// </summary>
		public bool TryAddClonedFamily(IFamily instance)
		{
			instance.ThrowIf().Argument.IsNull(nameof(instance));

			if(!CanAddFamilyWithDescription(instance.FamilyDescription))
				return false;
			
			FamiliesCollection.Add(instance);
			return true;
		}

		/// <summary>
		/// Adds without checking for duplicates.
		/// </summary>
		public void AddClonedProductInstance(IProductInstance instance)
		{
			instance.ThrowIf().Argument.IsNull(nameof(instance));
			NestedInstances.Add(instance);
		}

		ReadOnlyProductFamily? IReadOnlyProduct.FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			facadeId.ThrowIf().Argument.IsNull(nameof(facadeId));

			return FirstOrDefaultFamily(facadeId);
		}		

		/// <summary>
		/// Removal is keyed by the family's data object id.
		/// </summary>
		public bool TryRemoveFamily(ProductFamily family) => TryRemoveFamily(family.Id.DataObjectId);

		public bool TryRemoveFamily(RepositoryObjectId familyId)
		{
			familyId.ThrowIf().Argument.IsNull(nameof(familyId));

			if(FamiliesCollection.Contains(familyId))
			{
				FamiliesCollection.Remove(familyId);
				return true;
			}
			return false;
		}

		public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
		{
			repositoryObjectId.ThrowIf().Argument.IsNull(nameof(repositoryObjectId));

			return FamiliesCollection.Contains(repositoryObjectId);
		}

		/// <summary>
		/// Asks each model view in turn; Any stops at the first view that reports the family.
		/// </summary>
		public bool AnyViewContainsFamily(RepositoryObjectId repositoryObjectId)
		{
			repositoryObjectId.ThrowIf().Argument.IsNull(nameof(repositoryObjectId));

			return ModelViews.Any(view => view.ContainsFamily(repositoryObjectId));
		}

		/// <summary>
		/// The schema may map T to several facade ids; the check is true as soon as one of them has
		/// a family, each looked up through the cached FirstOrDefaultFamily.
		/// </summary>
		public bool ContainsPredefinedFamilies<T>() where T: class, IPredefinedFamilyFacade
		{
			return  ConnectionDataAccess.FamilyFacadeSchema
				.GetFacadeIdsByBaseType(typeof(T))
				.Any(ContainsFamilies);
		}

		/// <summary>
		/// A custom facade maps to a single description id, so one lookup decides.
		/// </summary>
		public bool ContainsCustomFamilies<T>() where T: class, ICustomFamilyFacade
		{
			var descrId = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescriptionId(typeof(T));

			return ContainsFamilies(descrId);
		}		
		
		public bool ContainsFamilies(IFamilyDescription familyDescription)
		{
			familyDescription.ThrowIf().Argument.IsNull(nameof(familyDescription));

			return ContainsFamilies(familyDescription.FacadeId);
		}

		/// <summary>
		/// ProductFamily is a nullable value here, so HasValue reports whether the cached lookup
		/// found a family.
		/// </summary>
		public bool ContainsFamilies(FamilyFacadeId facadeId)
		{
			facadeId.ThrowIf().Argument.IsNull(nameof(facadeId));

			return FirstOrDefaultFamily(facadeId).HasValue;
		}

		/// <summary>
		/// As&lt;TFacade&gt; may also yield null, in which case the method returns false even
		/// though a family exists.
		/// </summary>
		public bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)]out TFacade facade) where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			var descr = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));

			facade = FirstOrDefaultFamily(descr.FacadeId)?.As<TFacade>();

			return facade is not null;
		}

		/// <summary>
		/// Filters the read-only families down to predefined TFacade ones and builds each facade
		/// through the connection.
		/// </summary>
		public IEnumerable<TFacade> GetPredefinedFacades<TFacade>() where TFacade : class, IPredefinedFamilyFacade =>
			FamiliesForRead.GetReadOnlyPredefinedFamilies<TFacade, TFacade>(x => ConnectionDataAccess.GetFamilyFacade<TFacade>(x));

		public TFacade GetPredefinedFacadeOrThrow<TFacade>() where TFacade: class, ISingleFamilyFacade, IPredefinedFamilyFacade =>
			GetPredefinedFamilyOrThrow<TFacade>().Facade();

		public bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)]out TFacade facade) where TFacade : class, ICustomFamilyFacade
		{
			var descr = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(TFacade));

			facade = FirstOrDefaultFamily(descr.FacadeId)?.As<TFacade>();

			return facade is not null;
		}

		/// <summary>
		/// Filters the live family list on every call and bypasses the facade-id cache.
		/// </summary>
		IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
		{
			facadeId.ThrowIf().Argument.IsNull(nameof(facadeId));

			return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
		}

		IEnumerable<ReadOnlyProductPredefinedFamily<T>> IReadOnlyProduct.GetPredefinedFamilies<T>() =>
			FamiliesForRead.GetReadOnlyPredefinedFamilies<T, ReadOnlyProductPredefinedFamily<T>>(x => new ReadOnlyProductPredefinedFamily<T>(x));

		public IEnumerable<ProductFamily> GetFamilies(IFamilyDescription familyDescription)
		{
			familyDescription.ThrowIf().Argument.IsNull(nameof(familyDescription));

			return FamiliesForWrite
				.Where(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId)
				.Select(x => new ProductFamily(x));
		}

		IEnumerable<ReadOnlyProductFamily> IReadOnlyProduct.GetFamilies(FamilyFacadeId facadeId)
		{
			facadeId.ThrowIf().Argument.IsNull(nameof(facadeId));

			return FamiliesForRead
				.Where(x => x.FamilyDescription.FacadeId == facadeId)
				.Select(f => new ReadOnlyProductFamily(f));
		}

		public IEnumerable<ProductPredefinedFamily<T>> GetPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
			=> FamiliesForWrite.GetPredefinedFamilies<T, ProductPredefinedFamily<T>>(x => new ProductPredefinedFamily<T>(x));

		/// <summary>
		/// The exception message names the missing facade type.
		/// </summary>
		public ProductPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() where T: class, ISingleFamilyFacade, IPredefinedFamilyFacade
		{
			if(!TryGetPredefinedFamily<T>(out var family))
				throw new InvalidOperationException($"Product family {typeof(T)} missed");
			return family;
		}

		public IReadOnlyFamilyComposition AsFamilyComposition() => this;

		IReadOnlyFamily? IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			facadeId.ThrowIf().Argument.IsNull(nameof(facadeId));

			return FirstOrDefaultFamily(facadeId)?.AsRepositoryObject().AsReadOnly();
		}

		/// <summary>
		/// The reference must first match while ignoring generated ids. Then, with a prototype
		/// count of 3, generated ids 0 to 2 are accepted and 3 is not; without a prototype only an
		/// instance with no generated id is accepted.
		/// </summary>
		public bool ContainsProductInstance(IReadOnlyProductInstance productInstance)
		{
			productInstance.ThrowIf().Argument.IsNull(nameof(productInstance));

			if(!ContainsInReferenceCollectionIgnoringGeneratedId<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances, productInstance))
				return false;
			
			var generatedId = productInstance.Id.GeneratedId;

			return TryGetPrototypeCount(out var prototypeCount)
				? generatedId < prototypeCount
				: generatedId is null;
		}

		List<IProductInstance> IProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
		{
			filter.ThrowIf().Argument.IsNull(nameof(filter));

			return ProductInstancesSelector.Select(ProductInstancesForWrite, filter.Predicate, filter.DepthSearch);
		}

		/// <summary>
		/// Selects over the writable instances and converts each match to its read-only form.
		/// </summary>
		IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
		{
			filter.ThrowIf().Argument.IsNull(nameof(filter));

			return ProductInstancesSelector
				.Select(ProductInstancesForWrite, filter.Predicate, filter.DepthSearch)
				.Select(x => x.AsReadOnly());
		}

		public IReadOnlyProduct AsReadOnly() => this;

		/// <summary>
		/// Resolves through the cached FirstOrDefaultFamily; the cast throws InvalidCastException
		/// if the found object is not an IPredefinedFamily.
		/// </summary>
		public bool TryGetPredefinedFamily<TFacade>(out ProductPredefinedFamily<TFacade> family) where TFacade : class, ISingleFamilyFacade, IPredefinedFamilyFacade
		{
			var descr = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));

			var predefinedFamily = (IPredefinedFamily?)FirstOrDefaultFamily(descr.FacadeId)?.AsRepositoryObject();

			if(predefinedFamily is not null)
			{
				family = new ProductPredefinedFamily<TFacade>(predefinedFamily);
				return true;
			}

			family = default!;
			return false;
		}

		IReadOnlyProductInstanceComposition IProductInstanceComposition.AsReadOnly() => this;

		IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;

		/// <summary>
		/// Собирает контекст Id для всех вложенных объектов <paramref name="nestedInstances"/>.
		/// Значения из <paramref name="nestedInstances"/> следует использовать лишь для начальной обработки (например поиска), в других случаях следует использовать результаты данного метода.
		/// </summary>
		public IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances)
		{
			nestedInstances.ThrowIf().Argument.IsNull(nameof(nestedInstances));

			// Without a prototype, each id maps to exactly one id in this product's context.
			if(!TryGetPrototypeCount(out var count))
				return  nestedInstances.Select(GetReferenceInOwnContext);

			// With a prototype, each input id expands into the ids generated for that count, so
			// the result can be longer than the input.
			return nestedInstances.SelectMany(id => GetGeneratedCollectionReferenceIdsInOwnContext(id, count));
		}

		/// <summary>
		/// Возвращает false в случае если прототип не используется, в таком случае <paramref name="count"/> будет 0.
		/// В противном случае открывает Facade BasicDataObjects.IPrototype и возвращает её количестов клонов.
		/// </summary>
		private bool TryGetPrototypeCount(out uint count)
		{
			// An empty context id means no prototype applies, and the family lookup is skipped.
			if(base.Id.ContextId.IsEmpty())
			{
				count = 0;
				return false;
			}			

			// The lookup goes through the facade-id cache, so repeated instance enumerations do
			// not rescan families once the result is cached.
			if(!TryGetPredefinedFamily<IPrototype>(out var family))
			{
				count = 0;
				return false;
			}
			count = family.Facade().InstancesCount;
			return true;
		}

		/// <summary>
		/// Multiple-family descriptions always pass. For a single-family description, an existing
		/// family with the same facade id blocks the add.
		/// </summary>
		private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription) =>
			!familyDescription.IsSingleFamily ||  !ContainsFamilies(familyDescription.FacadeId);

		/// <summary>
		/// Creates the family for this product's model id, adds it, then overwrites the cache entry
		/// for its facade id so that a previously cached miss no longer hides it; for a
		/// multiple-family facade the entry holds the most recently added family.
		/// </summary>
		private IFamily AddFamily(IFamilyDescription familyDescription)
		{
			var result = familyDescription.CreateFamily(ConnectionDataAccess, base.Id.DataObjectId.ModelId);
			FamiliesCollection.Add(result);
			PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyDescription.FacadeId, result);
			return result;
		}
	}
}
