/*
 * Presents a product placed inside another product as a family composition drawn from two sources:
 * the referenced product's families and a collection of transient families stored on this instance
 * under Data.TransientFamilies. Enumerations concatenate product families before transient ones,
 * and single lookups such as FirstOrDefaultFamily and ContainsFamilyFacade try the product first
 * and fall back to the transient collection. Nested-instance, containment and selection queries
 * are delegated to the referenced product. Typed accessors resolve a facade description or id
 * through ConnectionDataAccess.FamilyFacadeSchema and then reuse these lookups, while the
 * transient members attach, remove or clear entries of the transient collection.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects.Implementation.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products;

/// <summary>
/// A product placed in another: a context boundary, so its product's families and nested objects are read in this
/// instance's own context and hold this instance's own values.
/// </summary>
[DataType("ProductInstance")]
public sealed class ProductInstance : RepositoryObject<ProductInstanceData>, IProductInstance, IReadOnlyProductInstance, IFamilyComposition, IReadOnlyFamilyComposition,
    IContextBoundaryObject
{
    /// <summary>
    /// The null guards run only after both arguments have already been passed to the base
    /// constructor.
    /// </summary>
    public ProductInstance(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<ProductInstance, ProductInstanceData, IProductInstance, IReadOnlyProductInstance> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        ThrowIf.Argument.IsNull(connectionDataAccess);
        ThrowIf.Argument.IsNull(dataDescriptor);
    }

    /// <summary>
    /// Hides the base Id so that callers holding this type get the typed ProductInstanceId, built
    /// from the same underlying InstanceId.
    /// </summary>
    public new ProductInstanceId Id
    {
        get
        {
            // The local copy is needed because the constructor takes the id as an in argument, and
            // the explicit in modifier requires a variable rather than a property value.
            var instanceId = base.Id;
            return new ProductInstanceId(in instanceId);
        }
    }

    /// <summary>
    /// Resolves the product reference with InstanceContextId.EmptyContextId, whereas the private
    /// GetProduct helper, used by the family and nested-instance members, calls the overload
    /// without a context argument. A missing reference throws instead of returning null.
    /// </summary>
    IProduct IProductInstance.Product
    {
        get
        {
            var product = GetReferenceObject<IProduct, IReadOnlyProduct>(Data.Product, InstanceContextId.EmptyContextId);
            ThrowIf.Variable.IsNull(product);
            return product;
        }
        set
        {
            ThrowIf.Argument.IsNull(value);
            // Writes the new product into the Data.Product reference field; a null value is
            // rejected before any write.
            SetReferenceObject<IProduct, IReadOnlyProduct>(Data.Product, value);
        }
    }

    IReadOnlyProduct IReadOnlyProductInstance.Product
    {
        get
        {
            var product = GetReadOnlyReferenceObject<IProduct, IReadOnlyProduct>(Data.Product, InstanceContextId.EmptyContextId);
            ThrowIf.Variable.IsNull(product);
            return product;
        }
    }

    /// <summary>
    /// Nested instances come entirely from the referenced product; the instance itself stores none.
    /// </summary>
    IEnumerable<IProductInstance> IProductInstanceComposition.NestedInstances => GetProduct().NestedInstances;

    IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.NestedInstances =>
        GetReadOnlyProduct().NestedInstances;

    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;

    IEnumerable<ReadOnlyProductInstanceFamily> IReadOnlyProductInstance.Families =>
        FamiliesForRead.Select(f => new ReadOnlyProductInstanceFamily(f));


    IEnumerable<IFamily> IFamilyComposition.Families => FamiliesForWrite;

    public IEnumerable<ProductInstanceFamily> Families => FamiliesForWrite.Select(f => new ProductInstanceFamily(f));

    /// <summary>
    /// Product families come before transient ones, so a search that stops at the first match finds
    /// a product family ahead of a transient family with the same facade.
    /// </summary>
    private IEnumerable<IReadOnlyFamily> FamiliesForRead => GetReadOnlyProduct().AsFamilyComposition().Families
        .Concat(GetCollectionReadOnlyReferences<IFamily, IReadOnlyFamily>(Data.TransientFamilies));

    private IEnumerable<IFamily> FamiliesForWrite => GetProduct().AsFamilyComposition().Families
        .Concat(GetCollectionReferences<IFamily, IReadOnlyFamily>(Data.TransientFamilies));

    /// <summary>
    /// Uses the writable lookup and converts the resulting ProductInstancePredefinedFamily into its
    /// read-only counterpart; a missing family throws InvalidOperationException.
    /// </summary>
    ReadOnlyProductInstancePredefinedFamily<T> IReadOnlyProductInstance.GetPredefinedFamilyOrThrow<T>()
    {
        if (!TryGetPredefinedFamily<T>(out var family))
            throw new InvalidOperationException($"ProductInstance family {typeof(T)} missed");
        return (ReadOnlyProductInstancePredefinedFamily<T>)family;
    }


    /// <summary>
    /// Searches the product first and the transient families second, and returns null only when
    /// both miss. If both hold a family with facade F, the product's family is returned.
    /// </summary>
    public ProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);

        var productFamily = GetProduct().FirstOrDefaultFamily(facadeId);
        if (productFamily != null)
            return new ProductInstanceFamily(productFamily.Value.AsRepositoryObject());

        // The predicate receives read access, the raw id of each referenced transient family and
        // the target facade id. It wraps the raw id as a FamilyId to look up that family's facade
        // id for comparison.
        var family = FirstOrDefaultReference<IFamily, FamilyFacadeId>(Data.TransientFamilies.FieldId, facadeId,
          (readAccess, familyId, targetFacadeId) => readAccess.GetFacadeId(new FamilyId(familyId)) == targetFacadeId);
        if (family != null)
            return new ProductInstanceFamily(family);

        return null;
    }

    public IFamilyComposition AsFamilyComposition() => this;

    /// <summary>
    /// Unlike FirstOrDefaultFamily, this returns every family with the facade from both sources, in
    /// product-then-transient order.
    /// </summary>
    public IEnumerable<ReadOnlyProductInstanceFamily> GetFamilies(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FamiliesForRead
          .Where(x => x.FamilyDescription.FacadeId == facadeId)
          .Select(f => new ReadOnlyProductInstanceFamily(f));
    }

    /// <summary>
    /// When the schema yields no facade id for the type, the result is null rather than an
    /// exception. A found family is converted to the read-only wrapper.
    /// </summary>
    public ReadOnlyProductInstanceFamily? FirstOrDefaultFamily(Type type)
    {
        ThrowIf.Argument.IsNull(type);

        var facadeId = ConnectionDataAccess.FamilyFacadeSchema.GetFamilyDescriptionId(type);
        var family = facadeId is not null ? FirstOrDefaultFamily(facadeId) : null;
        return family.HasValue ? (ReadOnlyProductInstanceFamily)family.Value : default(ReadOnlyProductInstanceFamily?);
    }

    IReadOnlyFamilyComposition IReadOnlyProductInstanceComposition.AsFamilyComposition() => this;

    /// <summary>
    /// Applies the same product-first, then transient order and the same facade-id predicate that
    /// FirstOrDefaultFamily uses.
    /// </summary>
    private bool ContainsFamilyFacade(FamilyFacadeId facadeId)
    {
        if (GetProduct().ContainsFamilies(facadeId))
            return true;

        return ContainsReference(Data.TransientFamilies.FieldId, facadeId, (readAccess, familyId, targetFacadeId) =>
           readAccess.GetFacadeId(new FamilyId(familyId)) == targetFacadeId);
    }

    private ITransientReferenceCollection<IFamily> TransientFamilies =>
      GetCollection<IFamily, IReadOnlyFamily>(Data.TransientFamilies);

    /// <summary>
    /// Maps the facade type to its predefined description and then uses FirstOrDefaultFamily, so a
    /// family on the product satisfies the lookup as well as a transient one. The found object is
    /// cast to IPredefinedFamily.
    /// </summary>
    private bool TryGetFamily<TFacade>([MaybeNullWhen(false)] out IPredefinedFamily predefinedFamily)
      where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var familyFacadeDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        var family = FirstOrDefaultFamily(familyFacadeDescription.FacadeId);
        predefinedFamily = family.HasValue ? (IPredefinedFamily)family.Value.AsRepositoryObject() : default;
        return predefinedFamily != null;
    }

    /// <summary>
    /// Returns any existing family with this facade, whether it sits on the product or among the
    /// transients. Only when none exists does it load the predefined transient family object by its
    /// schema id through GetObject, add it to the transient collection and wrap the object that Add
    /// returns.
    /// </summary>
    public ProductInstancePredefinedTransientFamily<TFacade> GetOrAttachTransientFamily<TFacade>()
      where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (TryGetFamily<TFacade>(out var predefinedFamily))
            return new(predefinedFamily);

        var familyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId<TFacade>();
        var predefinedTransientFamily =
          ConnectionDataAccess.GetObject<IPredefinedFamily>(new InstanceId(familyId));
        return new(TransientFamilies.Add(predefinedTransientFamily));
    }

    /// <summary>
    /// Never attaches anything; when the family is absent, it returns the object resolved in this
    /// instance's own context, which stays outside the transient collection.
    /// </summary>
    public ProductInstancePredefinedNotAttachedTransientFamily<TFacade> GetTransientFamilyEvenIfNotAttached<TFacade>()
      where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        return new(GetTransientFamilyObjectEvenIfNotAttached<TFacade>());
    }

    ReadOnlyProductInstancePredefinedFamily<TFacade> IReadOnlyProductInstance.GetTransientFamilyEvenIfNotAttached<TFacade>()
    {
        return new(GetTransientFamilyObjectEvenIfNotAttached<TFacade>().AsReadOnly());
    }


    /// <summary>
    /// Unlike GetOrAttachTransientFamily, the fallback uses GetObjectInOwnContext rather than
    /// GetObject and does not touch the transient collection.
    /// </summary>
    private IPredefinedFamily GetTransientFamilyObjectEvenIfNotAttached<TFacade>()
      where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (TryGetFamily<TFacade>(out var predefinedFamily))
            return predefinedFamily;

        var familyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId<TFacade>();
        return GetObjectInOwnContext<IPredefinedFamily>(familyId);
    }

    /// <summary>
    /// Families whose description is not single can be attached repeatedly. A single family is
    /// refused when its facade is already present on the product or among the transients, and false
    /// is returned without any change.
    /// </summary>
    public bool TryAttachTransientFamily(IFamily instance)
    {
        ThrowIf.Argument.IsNull(instance);
        var canBeAdded = CanAddFamilyWithDescription(instance.FamilyDescription);
        if (!canBeAdded)
            return false;

        TransientFamilies.Add(instance);
        return true;
    }

    public bool RemoveTransientFamily(IFamily family)
    {
        ThrowIf.Argument.IsNull(family);
        return TransientFamilies.Remove(family);
    }

    /// <summary>
    /// The result of Remove is passed through unchanged, so false reports that nothing was removed.
    /// </summary>
    private bool RemoveTransientFamily(RepositoryObjectId transientFamilyId)
    {
        return TransientFamilies.Remove(transientFamilyId);
    }

    /// <summary>
    /// The type is mapped to its predefined transient family id, so only that predefined transient
    /// family is targeted.
    /// </summary>
    public bool RemoveTransientFamily(Type familyType)
    {
        ThrowIf.Argument.IsNull(familyType);
        var transientFamilyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId(familyType);
        return RemoveTransientFamily(transientFamilyId);
    }

    public bool RemoveTransientFamily<TFamily>()
      where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        return RemoveTransientFamily(typeof(TFamily));
    }

    /// <summary>
    /// Builds the family's instance id from the transient family id together with ChildContextId
    /// and clears each predefined property value through transient write access. The family is
    /// detached only after its values have been cleared. The result of the removal is ignored, so
    /// the values are cleared even when the family was not attached.
    /// </summary>
    public void RemoveTransientFamilyAndClearTransientValues<TFacade>()
      where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var familyFacadeSchema = ConnectionDataAccess.FamilyFacadeSchema;
        var familyFacadeDescription = familyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        var transientFamilyId = familyFacadeSchema.GetPredefinedTransientFamilyId(familyFacadeDescription);
        var familyId = new FamilyId(new InstanceId(transientFamilyId, ChildContextId));
        var writeAccess = ConnectionDataAccess.TransientWriteAccess();
        foreach (var property in familyFacadeDescription.PredefinedProperties.ToReadOnly())
        {
            var propertyInstanceId = new InstanceFieldId(familyId, property.PropertyId);
            writeAccess.ClearInstanceValue(propertyInstanceId);
        }

        RemoveTransientFamily(transientFamilyId);
    }

    /// <summary>
    /// Clears only the transient collection; the product's own families stay unchanged.
    /// </summary>
    public void ClearTransientFamilies() => TransientFamilies.Clear();

    public bool ContainsProductInstance(IReadOnlyProductInstance productInstance)
    {
        ThrowIf.Argument.IsNull(productInstance);

        return GetReadOnlyProduct().ContainsProductInstance(productInstance);
    }

    /// <summary>
    /// Applies the filter's predicate and depth setting to the product's nested instances.
    /// </summary>
    List<IProductInstance> IProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
    {
        ThrowIf.Argument.IsNull(filter);

        var instances = GetProduct().NestedInstances;
        return ProductInstancesSelector.Select(instances, filter.Predicate, filter.DepthSearch);
    }

    /// <summary>
    /// Selects from the writable nested instances and converts each match to read-only afterwards.
    /// </summary>
    IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.SelectProductInstances(
      IProductInstancesFilter filter)
    {
        ThrowIf.Argument.IsNull(filter);
        var instances = GetProduct().NestedInstances;
        return ((IEnumerable<IProductInstance>)ProductInstancesSelector.Select(instances, filter.Predicate, filter.DepthSearch))
          .Select(x => x.AsReadOnly());
    }

    /// <summary>
    /// A base facade type may map to several facade ids; the result is true as soon as any one of
    /// them is present, because Any stops at the first match.
    /// </summary>
    public bool ContainsPredefinedFamilies<T>()
      where T : class, IPredefinedFamilyFacade
    {
        var facadeIds = ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T));
        return facadeIds.Any(ContainsFamilyFacade);
    }

    public bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade
    {
        var facadeId = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescriptionId(typeof(T));
        return ContainsFamilyFacade(facadeId);
    }

    public bool ContainsFamilies(IFamilyDescription familyDescription)
    {
        ThrowIf.Argument.IsNull(familyDescription);
        return ContainsFamilyFacade(familyDescription.FacadeId);
    }

    /// <summary>
    /// Checks the product's families first and then the transient collection, both by repository
    /// object id.
    /// </summary>
    public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
    {
        ThrowIf.Argument.IsNull(repositoryObjectId);
        if (GetProduct().ContainsFamily(repositoryObjectId))
            return true;

        return TransientFamilies.ContainsFamily(repositoryObjectId);
    }


    public bool ContainsFamilies(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return ContainsFamilyFacade(facadeId);
    }

    /// <summary>
    /// Returns false both when no family has the facade and when As&lt;T&gt; yields null for the
    /// found family.
    /// </summary>
    public bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade)
      where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var familyFacadeDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(T));
        var family = FirstOrDefaultFamily(familyFacadeDescription.FacadeId);
        facade = family is null ? null : family.Value.As<T>();
        return facade != null;
    }

    /// <summary>
    /// Scans product and transient families alike and builds each facade through
    /// ConnectionDataAccess.GetFamilyFacade.
    /// </summary>
    public IEnumerable<T> GetPredefinedFacades<T>() where T : class, IPredefinedFamilyFacade
    {
        return FamiliesForRead.GetReadOnlyPredefinedFamilies<T, T>(x => ConnectionDataAccess.GetFamilyFacade<T>(x));
    }

    public TFacade GetPredefinedFacadeOrThrow<TFacade>()
      where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        return GetPredefinedFamilyOrThrow<TFacade>().Facade();
    }

    public bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade) where T : class, ICustomFamilyFacade
    {
        var familyFacadeDescription = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(T));
        var family = FirstOrDefaultFamily(familyFacadeDescription.FacadeId);
        facade = family is null ? null : family.Value.As<T>();
        return facade != null;
    }

    /// <summary>
    /// This instance counts as the prototype only when it carries an IPrototype facade, the given
    /// id's bottom instance id equals this Id, and the id's GeneratedId is below InstancesCount.
    /// For example, with InstancesCount 3, generated ids 0, 1 and 2 match, while 3 does not.
    /// </summary>
    public bool IsPrototypeFor(ProductInstanceId productInstanceId)
    {
        if (!TryGetPredefinedFacade<IPrototype>(out var prototype))
            return false;

        var instancesCount = prototype.InstancesCount;
        if (Id.Equals(productInstanceId.GetBottomInstanceId()))
        {
            var generatedId = productInstanceId.GeneratedId;
            return generatedId < instancesCount;
        }

        return false;
    }

    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
    }

    public IEnumerable<ProductInstanceId> AppendContextToAllIds(
      IReadOnlyList<ProductInstanceId> nestedInstances)
    {
        ThrowIf.Argument.IsNull(nestedInstances);
        return GetReadOnlyProduct().AppendContextToAllIds(nestedInstances);
    }

    IEnumerable<ReadOnlyProductInstancePredefinedFamily<T>> IReadOnlyProductInstance.GetPredefinedFamilies<T>()
    {
        return FamiliesForRead.GetReadOnlyPredefinedFamilies<T, ReadOnlyProductInstancePredefinedFamily<T>>(x => new ReadOnlyProductInstancePredefinedFamily<T>(x));
    }

    /// <summary>
    /// Returns writable wrappers from both sources, in product-then-transient order.
    /// </summary>
    public IEnumerable<ProductInstanceFamily> GetFamilies(IFamilyDescription familyDescription)
    {
        ThrowIf.Argument.IsNull(familyDescription);
        var facadeId = familyDescription.FacadeId;
        return FamiliesForWrite
          .Where(x => x.FamilyDescription.FacadeId == facadeId!)
          .Select(f => new ProductInstanceFamily(f));
    }

    /// <summary>
    /// On failure the out value is set to default and must not be used.
    /// </summary>
    public bool TryGetPredefinedFamily<T>(out ProductInstancePredefinedFamily<T> family)
      where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (TryGetFamily<T>(out var productInstanceFamily))
        {
            family = new ProductInstancePredefinedFamily<T>(productInstanceFamily);
            return true;
        }

        family = default;
        return false;
    }

    public ProductInstancePredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
      where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (!TryGetPredefinedFamily<T>(out var family))
            throw new InvalidOperationException($"ProductInstance family {typeof(T)} missed");
        return family;
    }

    /// <summary>
    /// Restricted to facades that allow several families, so the result may contain more than one
    /// family for the same facade.
    /// </summary>
    public IEnumerable<ProductInstancePredefinedFamily<T>> GetPredefinedFamilies<T>()
      where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        return FamiliesForWrite.GetPredefinedFamilies<T, ProductInstancePredefinedFamily<T>>(x => new ProductInstancePredefinedFamily<T>(x));
    }

    /// <summary>
    /// Goes through the public FirstOrDefaultFamily, so the product-first precedence applies here
    /// too.
    /// </summary>
    IReadOnlyFamily? IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        var family = FirstOrDefaultFamily(facadeId);
        return family?.AsRepositoryObject().AsReadOnly();
    }

    ReadOnlyProductInstanceFamily? IReadOnlyProductInstance.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        var family = FirstOrDefaultFamily(facadeId);
        return family == null ? null : (ReadOnlyProductInstanceFamily)family.Value;
    }

    IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;

    IReadOnlyProductInstanceComposition IProductInstanceComposition.AsReadOnly() => this;


    public IReadOnlyProductInstance AsReadOnly() => this;

    /// <summary>
    /// Throws when the product reference is missing, so every member that delegates to the product
    /// fails the same way.
    /// </summary>
    private IProduct GetProduct()
    {
        var product = GetReferenceObject<IProduct, IReadOnlyProduct>(Data.Product);
        ThrowIf.Variable.IsNull(product);
        return product;
    }

    private IReadOnlyProduct GetReadOnlyProduct()
    {
        var product = GetReadOnlyReferenceObject<IProduct, IReadOnlyProduct>(Data.Product);
        ThrowIf.Variable.IsNull(product);
        return product;
    }

    /// <summary>
    /// True for a non-single family, or for a single family whose facade is not yet present on the
    /// product or among the transients.
    /// </summary>
    private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription)
    {
        return familyDescription.IsSingleFamily == false ||
          ContainsFamilyFacade(familyDescription.FacadeId) == false;
    }

    private T GetPredefinedFamilyFacade<T>(IReadOnlyPredefinedFamily x)
      where T : class, IPredefinedFamilyFacade
    {
        return ConnectionDataAccess.GetFamilyFacade<T>(x);
    }
}
