using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects.Implementation.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products
{
	/// <summary>
	/// Definition of an item in the catalogue.
	/// It can be used in online system as Type or Pattern (product instance)
	/// Instances of that classes are persistent
	/// </summary>
	[DataType("Product")]
	public sealed class Product : RepositoryRootObject<ProductData>, IProduct, IProductInstanceComposition
	{
		public Product(InstanceId id, Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<Product, ProductData, IProduct, IReadOnlyProduct> dataDescriptor)
			: base(id, connectionDataAccess, dataDescriptor)
		{
			Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
			Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));
		}

		/// <summary>
		/// Access to families of the product
		/// </summary>
		public IEnumerable<ProductFamily> Families => FamiliesForWrite.Select(f => new ProductFamily(f));

		/// <summary>
		/// Id of the product
		/// </summary>
		public ProductId Id => new(base.Id);

		/// <summary>
		/// Id of the product
		/// </summary>
		public ModelId ProductId => base.Id.DataObjectId.ModelId;

		/// <summary>
		/// User interfaces appropriate form for product instance of the product
		/// </summary>
		IEnumerable<IProductView> IProduct.ModelViews => ModelViews;

		private IReferenceCollection<IProductView> ModelViews
			=> GetCollection<IProductView, IReadOnlyProductView>(Data.ModelViews);

		/// <summary>
		/// Indicates whether the <see cref="Product"/> is marked as deprecated.
		/// </summary>
		public bool Deprecated => ContainsPredefinedFamilies<IDeprecatedObject>();
		/// <summary>
		/// User interfaces appropriate form for product instance of the product
		/// </summary>
		public IEnumerable<IReadOnlyProductView> ModelViewsRead
			=> GetCollectionReadOnlyReferences<IProductView, IReadOnlyProductView>(Data.ModelViews);

		private IEnumerable<IFamily> FamiliesForWrite =>
			GetCollectionReferences<IFamily, IReadOnlyFamily>(Data.Families);

		public ProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
			// A cache hit may hold null, meaning an earlier miss was recorded, so null is returned
			// without scanning the families again.
			if (TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, out IFamily? item))
			{
				return item is null ? null : new ProductFamily(item);
			}
			item = FirstOrDefaultReference<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId,
				(dataAccess, familyId, targetFacadeId) => dataAccess.GetFacadeId(new FamilyId(familyId)) == targetFacadeId);
			// The result is cached even when it is null, so repeated lookups for an absent facade
			// skip the scan.
			PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, item);
			return item == null ? null : new ProductFamily(item);
		}

		private IEnumerable<IReadOnlyFamily> FamiliesForRead =>
			GetCollectionReadOnlyReferences<IFamily, IReadOnlyFamily>(Data.Families);

		/// <summary>
		/// With a prototype count, each stored instance is enumerated as count generated copies;
		/// otherwise the stored references are returned as they are.
		/// </summary>
		private IEnumerable<IProductInstance> ProductInstancesForWrite =>
			TryGetPrototypeCount(out uint count)
				? GetGeneratedCollectionReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances, count)
				: GetCollectionReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);

		private IEnumerable<IReadOnlyProductInstance> ProductInstancesForRead =>
			TryGetPrototypeCount(out uint count)
					? GetGeneratedCollectionReadOnlyReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances, count)
					: GetCollectionReadOnlyReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);

		private IReferenceCollection<IFamily> FamiliesCollection
			=> GetCollection<IFamily, IReadOnlyFamily>(Data.Families);

		private IReferenceCollection<IProductInstance> NestedInstances
			=> GetCollection<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);

		IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.NestedInstances => ProductInstancesForRead;
		IEnumerable<IProductInstance> IProductInstanceComposition.NestedInstances => ProductInstancesForWrite;
		IEnumerable<ReadOnlyProductFamily> IReadOnlyProduct.Families => FamiliesForRead.Select(f => new ReadOnlyProductFamily(f));
		IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;
		IEnumerable<IFamily> IFamilyComposition.Families => FamiliesForWrite;

		/// <summary>
		/// Makes new product instance of the product
		/// </summary>
		public IProductInstance NewProductInstance(IProduct product)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			// The instance is created in the nested-instance collection first, then linked to the
			// given product.
			var productInstance = NestedInstances.New<IProductInstance>();
			productInstance.Product = product;
			return productInstance;
		}

		/// <summary>
		/// Makes new user interface appropriate form for product instance of the product
		/// </summary>
		public TView NewView<TView>() where TView : class, IProductView
		{
			// The view is created inside this product's view collection, so it is attached from
			// the start.
			return ModelViews.New<TView>();
		}

		/// <summary>
		/// Adds user interface appropriate form for product instance of the product
		/// </summary>
		public void AddView(IProductView view)
		{
			Guard.ThrowIf.Argument.IsNull(view, nameof(view));
			ModelViews.Add(view);
		}

		/// <summary>
		/// Removes user interface appropriate form for product instance of the product
		/// </summary>
		public void RemoveView(IProductView view)
		{
			Guard.ThrowIf.Argument.IsNull(view, nameof(view));
			ModelViews.Remove(view);
		}

		/// <summary>
		/// Removes all user interfaces appropriate for product instance of the product
		/// </summary>
		public void ClearViews()
		{
			ModelViews.Clear();
		}

		bool IReadOnlyProduct.TryGetModelView(ViewId viewId, [MaybeNullWhen(false)] out IReadOnlyProductView view)
			=> TryGetOwnModelView(viewId, out view);

		bool IReadOnlyProduct.TryGetModelView<TView>(ViewId viewId, [MaybeNullWhen(false)] out TView view) => TryGetOwnModelView(viewId, out view);

		bool IProduct.TryGetModelView(ViewId viewId, [MaybeNullWhen(false)] out IProductView view) => TryGetOwnModelView(viewId, out view);

		bool IProduct.TryGetModelView<TView>(ViewId viewId, [MaybeNullWhen(false)] out TView view) => TryGetOwnModelView(viewId, out view);

		private bool TryGetOwnModelView<TView>(ViewId viewId, [MaybeNullWhen(false)] out TView view)
			where TView : class, IRepositoryObject
		{
			// Only views referenced by this product are returned, even if the connection could
			// resolve the id to a view owned elsewhere.
			if (!ContainsInReferenceCollection(Data.ModelViews.FieldId, viewId.DataObjectId))
			{
				view = default;
				return false;
			}
			return ConnectionDataAccess.TryGetObject(viewId.AsUntyped(), out view);
		}

		/// <summary>
		/// Removes the instance from the system
		/// </summary>
		/// <param name="productInstance">The instance to remove</param>
		public bool RemoveProductInstance(IProductInstance productInstance)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			return RemoveProductInstance(productInstance.Id.DataObjectId);
		}

		/// <summary>
		/// Removes the instance from the system
		/// </summary>
		/// <param name="productInstanceId">The instance to remove</param>
		public bool RemoveProductInstance(RepositoryObjectId productInstanceId)
		{
			Guard.ThrowIf.Argument.IsNull(productInstanceId, nameof(productInstanceId));

			// The property builds a new collection accessor on every read, so it is read once and
			// the same accessor serves both the check and the removal.
			var nestedInstances = NestedInstances;
			// An id that is not present returns false and leaves the collection untouched.
			if (nestedInstances.Contains(productInstanceId))
			{
				nestedInstances.Remove(productInstanceId);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds a family to the product
		/// </summary>
		public bool TryAddFamily(IFamilyDescription familyDescription, out ProductFamily family)
		{
			Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));
			if (!CanAddFamilyWithDescription(familyDescription))
			{
				// The out value is not meant to be used when false is returned.
				family = default!;
				return false;
			}
			family = new ProductFamily(AddFamily(familyDescription));
			return true;
		}

		/// <summary>
		/// Adds a predefined family to the product
		/// </summary>
		/// <typeparam name="TFamily">Facade of the family because more one facades can be related with same predefined
		/// family description</typeparam>
		public bool TryAddPredefinedFamily<TFamily>([MaybeNullWhen(false)] out ProductPredefinedFamily<TFamily> family)
			where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFamily));
			var familyId = familyDescription.FacadeId;

			// A cached entry, even a cached null, answers whether the family exists. Only an
			// uncached facade falls back to scanning the read-only families.
			if (TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyId, out IFamily? instance))
			{
				return AddFamilyIfInstanceNotPresented<TFamily>(instance, familyDescription, out family);
			}
			var readOnlyInstance = FamiliesForRead.FirstOrDefault(x => x.FamilyDescription.FacadeId == familyId);
			return AddFamilyIfInstanceNotPresented<TFamily>(readOnlyInstance, familyDescription, out family);
		}

		private bool AddFamilyIfInstanceNotPresented<TFamily>(IRepositoryObject? instance, IPredefinedFamilyDescription familyDescription,
			[MaybeNullWhen(false)] out ProductPredefinedFamily<TFamily> family) where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// A single-family facade may occur only once, so an existing instance makes this a
			// no-op that returns false.
			if (instance is not null)
			{
				family = default;
				return false;
			}
			family = new ProductPredefinedFamily<TFamily>((IPredefinedFamily)AddFamily(familyDescription));
			return true;
		}

		/// <summary>
		/// Adds a multiple predefined family to the product
		/// </summary>
		/// <typeparam name="TFacade">Facade of the family because more one facades can be related with same predefined
		/// family description</typeparam>
		public ProductPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
		{
			IPredefinedFamilyDescription familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
			// There is no duplicate check here, because multiple-family facades allow several
			// instances; each call adds one more family.
			return new ProductPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(familyDescription));
		}

		ReadOnlyProductPredefinedFamily<T> IReadOnlyProduct.GetPredefinedFamilyOrThrow<T>()
			=> (ReadOnlyProductPredefinedFamily<T>)GetPredefinedFamilyOrThrow<T>();

		IFamilyComposition IProductInstanceComposition.AsFamilyComposition() => this;

		/// <summary>
		/// **For internal use only!**
		/// </summary>
		public bool TryAddClonedFamily(IFamily instance)
		{
			Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
			// The same single-family rule as for new families applies, so a clone cannot create a
			// second instance of a single family.
			if (!CanAddFamilyWithDescription(instance.FamilyDescription))
			{
				return false;
			}
			FamiliesCollection.Add(instance);
			return true;
		}

		/// <summary>
		/// **For internal use only!**
		/// </summary>
		public void AddClonedProductInstance(IProductInstance instance)
		{
			Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
			NestedInstances.Add(instance);
		}

		ReadOnlyProductFamily? IReadOnlyProduct.FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
			return FirstOrDefaultFamily(facadeId);
		}

		/// <summary>
		/// Removes a family from the product
		/// </summary>
		public bool TryRemoveFamily(ProductFamily family)
			=> TryRemoveFamily(family.Id.DataObjectId);

		/// <summary>
		/// Removes a family from the product
		/// </summary>
		public bool TryRemoveFamily(RepositoryObjectId familyId)
		{
			Guard.ThrowIf.Argument.IsNull(familyId, nameof(familyId));
			// Removing an id that is not present returns false instead of calling Remove.
			if (FamiliesCollection.Contains(familyId))
			{
				FamiliesCollection.Remove(familyId);
				return true;
			}
			return false;
		}

		/// <summary>
		/// **For internal use only!**
		/// </summary>
		public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
		{
			Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));

			return FamiliesCollection.Contains(repositoryObjectId);
		}

		/// <summary>
		/// **For internal use only!**
		/// </summary>
		public bool AnyViewContainsFamily(RepositoryObjectId repositoryObjectId)
		{
			Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));

			// True as soon as one view of this product references the family.
			return ModelViews.Any(view => view.ContainsFamily(repositoryObjectId));
		}

		/// <summary>
		/// Tests whether instance contains the predefined family for a specific facace
		/// </summary>
		/// <typeparam name="T">Result type is true only for the facace and its base types</typeparam>
		public bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade
			=> ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T))
				.Any(ContainsFamilies);

		/// <summary>
		/// Tests whether instance contains a custom family for a specific facace
		/// </summary>
		public bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade
		{
			var familyDescriptionId = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescriptionId(typeof(T));
			return ContainsFamilies(familyDescriptionId);
		}

		/// <summary>
		/// Tests whether instance contains families of a specific family description
		/// </summary>
		public bool ContainsFamilies(IFamilyDescription familyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));
			return ContainsFamilies(familyDescription.FacadeId);
		}

		/// <summary>
		/// Tests whether instance contains families of a specific family description
		/// </summary>
		public bool ContainsFamilies(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
			// This goes through the cached facade lookup, so repeated checks for the same facade
			// id stay cheap.
			return FirstOrDefaultFamily(facadeId) is not null;
		}

		public bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			IPredefinedFamilyDescription family = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
			// Null when the family is missing; As decides whether the found family yields a
			// TFacade.
			facade = FirstOrDefaultFamily(family.FacadeId)?.As<TFacade>();
			return facade is not null;
		}

		/// <summary>
		/// Get all predefined families of specific type for the product
		/// </summary>
		public IEnumerable<TFacade> GetPredefinedFacades<TFacade>() where TFacade : class, IPredefinedFamilyFacade
			=> FamiliesForRead.GetReadOnlyPredefinedFamilies<TFacade, TFacade>(x => ConnectionDataAccess.GetFamilyFacade<TFacade>(x));

		/// <summary>
		/// Returns the facade of the predefined family or throws an exception if family is not defined for current product.
		/// </summary>
		public TFacade GetPredefinedFacadeOrThrow<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
			=> GetPredefinedFamilyOrThrow<TFacade>().Facade();

		/// <summary>
		/// Tries to get the facade of the specific type for the product
		/// </summary>
		public bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade) where TFacade : class, ICustomFamilyFacade
		{
			var family = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(TFacade));
			// Null when no custom family with this description's facade id is attached.
			facade = FirstOrDefaultFamily(family.FacadeId)?.As<TFacade>();
			return facade is not null;
		}



		IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
			return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
		}

		IEnumerable<ReadOnlyProductPredefinedFamily<T>> IReadOnlyProduct.GetPredefinedFamilies<T>()
			=> FamiliesForRead.GetReadOnlyPredefinedFamilies<T, ReadOnlyProductPredefinedFamily<T>>(x => new(x));

		/// <summary>
		/// Returns all product families of specified type
		/// </summary>
		public IEnumerable<ProductFamily> GetFamilies(IFamilyDescription familyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));
			return FamiliesForWrite
				.Where(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId)
				.Select(x => new ProductFamily(x));
		}

		IEnumerable<ReadOnlyProductFamily> IReadOnlyProduct.GetFamilies(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
			return FamiliesForRead
				.Where(x => x.FamilyDescription.FacadeId == facadeId)
				.Select(f => new ReadOnlyProductFamily(f));
		}

		/// <summary>
		/// Get all predefined families of specific type for the product
		/// </summary>
		public IEnumerable<ProductPredefinedFamily<T>> GetPredefinedFamilies<T>()
			where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
			=> FamiliesForWrite.GetPredefinedFamilies<T, ProductPredefinedFamily<T>>(x => new(x));

		/// <summary>
		/// Returns the predefined family or throws an exception if family is not defined for current product
		/// </summary>
		public ProductPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			// Single-family facades only; the exception message names the missing facade type.
			if (!TryGetPredefinedFamily<T>(out var family))
			{
				throw new InvalidOperationException($"Product family {typeof(T)} missed");
			}
			return family;
		}

		public IReadOnlyFamilyComposition AsFamilyComposition() => this;

		IReadOnlyFamily? IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
			return FirstOrDefaultFamily(facadeId)?.AsRepositoryObject().AsReadOnly();
		}

		public bool ContainsProductInstance(IReadOnlyProductInstance productInstance)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			if (!ContainsInReferenceCollectionIgnoringGeneratedId(Data.ProductInstances, productInstance))
			{
				return false;
			}
			uint? instanceGeneratedId = productInstance.Id.GeneratedId;
			// The instance must match a stored reference with its generated id ignored, and then
			// the id must fit the mode. With a prototype count of 3 only generated ids 0, 1 and 2
			// are accepted. A null generated id compares as false against the count, so it is
			// accepted only when there is no prototype.
			return TryGetPrototypeCount(out uint count)
				? instanceGeneratedId < count
				: instanceGeneratedId == null;
		}

		bool IReadOnlyProductInstanceComposition.TryGetDirectNestedInstance(RepositoryObjectId dataObjectId,
			[MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
		{
			Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
			// The id must be a direct child, with the generated-id rule applied when there is a
			// prototype, before the object is built in this product's child context.
			if (!IsDirectNestedInstanceId(dataObjectId))
			{
				instance = null;
				return false;
			}
			instance = ConnectionDataAccess.GetObject<IReadOnlyProductInstance>(new InstanceId(dataObjectId, ChildContextId));
			return true;
		}

		bool IProductInstanceComposition.TryGetDirectNestedInstance(RepositoryObjectId dataObjectId,
			[MaybeNullWhen(false)] out IProductInstance instance)
		{
			Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
			if (!IsDirectNestedInstanceId(dataObjectId))
			{
				instance = null;
				return false;
			}
			instance = GetObjectInOwnContext<IProductInstance>(dataObjectId);
			return true;
		}

		bool IReadOnlyProductInstanceComposition.TryGetNestedInstance(ProductInstanceId instanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid, nameof(instanceId));
			return TryDescendToNestedInstance(instanceId, out instance);
		}

		bool IProductInstanceComposition.TryGetNestedInstance(ProductInstanceId instanceId, [MaybeNullWhen(false)] out IProductInstance instance)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid, nameof(instanceId));
			// The descent only proves the instance is reachable through this product. The writable
			// object is then fetched by its full id.
			if (!TryDescendToNestedInstance(instanceId, out _))
			{
				instance = null;
				return false;
			}
			instance = ConnectionDataAccess.GetObject<IProductInstance>(instanceId.AsUntyped());
			return true;
		}

		private bool TryDescendToNestedInstance(ProductInstanceId instanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstance instance)
		{
			instance = default;
			// The target must lie inside this product's child context. Otherwise it cannot be
			// reached from here and the search stops at once.
			var childId = ChildContextId.RootPathId;
			if (!instanceId.ContextId.IsInnerOf(ref childId))
			{
				return false;
			}
			var path = instanceId.ContextId.RootPathId;
			// path exists. don't check its length
			IReadOnlyProductInstanceComposition composition = this;
			// The first childId.Length path segments belong to this product's own context and are
			// skipped. Each remaining segment must be a direct nested instance of the previous
			// one. Example: a child path of length 2 and a target path of length 4 walk two
			// intermediate instances, then look up the target itself.
			foreach (RepositoryObjectId id in path.Forward().Skip(childId.Length))
			{
				if (!composition.TryGetDirectNestedInstance(id, out var fromPath))
				{
					return false;
				}
				composition = fromPath;
			}
			return composition.TryGetDirectNestedInstance(instanceId.DataObjectId, out instance);
		}

		private bool IsDirectNestedInstanceId(RepositoryObjectId dataObjectId)
		{
			if (!TryGetPrototypeCount(out uint count))
			{
				return ContainsInReferenceCollection(Data.ProductInstances.FieldId, dataObjectId);
			}
			// The reference collection stores each prototype once, so the generated id is checked
			// against the count and then stripped before the lookup. A null generated id fails the
			// comparison and yields false.
			uint? instanceGeneratedId = dataObjectId.GeneratedId;
			return instanceGeneratedId < count
				&& ContainsInReferenceCollection(Data.ProductInstances.FieldId, dataObjectId.WithoutGeneratedId());
		}

		List<IProductInstance> IProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
		{
			Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));
			return ProductInstancesSelector.Select(ProductInstancesForWrite, filter.Predicate, filter.DepthSearch);
		}

		IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
		{
			Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));
			// The search runs over the writable instances, including generated copies, and each
			// result is then converted to its read-only view.
			return ProductInstancesSelector
				.Select(ProductInstancesForWrite, filter.Predicate, filter.DepthSearch)
				.Select(x => x.AsReadOnly());
		}

		public IReadOnlyProduct AsReadOnly() => this;

		public bool TryGetPredefinedFamily<TFacade>([MaybeNullWhen(false)] out ProductPredefinedFamily<TFacade> family)
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			var description = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));

			// A family found for the facade is wrapped only when its repository object is an
			// IPredefinedFamily; any other object is reported as absent.
			if (FirstOrDefaultFamily(description.FacadeId)?.AsRepositoryObject() is IPredefinedFamily repositoryObject)
			{
				family = new ProductPredefinedFamily<TFacade>(repositoryObject);
				return true;
			}

			family = default;
			return false;
		}

		IReadOnlyProductInstanceComposition IProductInstanceComposition.AsReadOnly() => this;

		IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;

		public IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances)
		{
			Guard.ThrowIf.Argument.IsNull(nestedInstances, nameof(nestedInstances));
			// With a prototype, every id expands into count ids. For example, 2 ids and a count of
			// 3 give 6. Without one, each id maps to exactly one id in this product's context.
			return TryGetPrototypeCount(out uint count)
				? nestedInstances.SelectMany(id => GetGeneratedCollectionReferenceIdsInOwnContext(id, count))
				: nestedInstances.Select(GetReferenceInOwnContext);
		}

		/// <summary>
		/// Generated prototype copies exist only when this product is loaded inside a context and
		/// carries the IPrototype family. A product without a context never reports a count, even
		/// if it has that family.
		/// </summary>
		private bool TryGetPrototypeCount(out uint count)
		{
			if (base.Id.ContextId.IsEmpty())
			{
				count = 0;
				return false;
			}
			if (!this.TryGetPredefinedFamily<IPrototype>(out var family))
			{
				count = 0;
				return false;
			}
			// This count sets how many copies each stored nested instance expands into, for
			// enumeration, containment checks and id expansion alike.
			count = family.Facade().InstancesCount;
			return true;
		}

		/// <summary>
		/// Families whose description is not single are always allowed. A single family is allowed
		/// only while no family with the same facade id is present.
		/// </summary>
		private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription)
			=> !familyDescription.IsSingleFamily
				|| !ContainsFamilies(familyDescription.FacadeId);

		private IFamily AddFamily(IFamilyDescription familyDescription)
		{
			// The family is created under this product's model id before it is attached to the
			// family collection.
			var family = familyDescription.CreateFamily(ConnectionDataAccess, base.Id.DataObjectId.ModelId);
			FamiliesCollection.Add(family);
			// The cache entry for this facade is overwritten so that an earlier cached miss no
			// longer hides the family just added.
			PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyDescription.FacadeId, family);
			return family;
		}
	}
}
