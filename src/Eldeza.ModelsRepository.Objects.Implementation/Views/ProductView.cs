/*
 * Keeps a product view's families as references in its data object and exposes them through
 * writable and read-only interfaces. New families come from a description, which creates the
 * family and then records it in both the reference collection and a cache keyed by facade id. An
 * existing instance can also be added to the collection directly. Lookups by facade id all go
 * through FirstOrDefaultFamily, which reads the cache first and otherwise scans the collection.
 * Descriptions marked as single family are limited to one family per facade id, and the read-only
 * members wrap the same lookups in read-only wrappers.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects.Implementation.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;
using static Eldeza.ModelsRepository.Objects.Implementation.Families.FamilyExtensions;

namespace Eldeza.ModelsRepository.Objects.Implementation.Views;

/// <summary>
/// Generic over the view's data type, which must derive from ProductViewData and have a
/// parameterless constructor.
/// </summary>
public class ProductView<TDemoViewData>
    : RepositoryObject<TDemoViewData>, IProductView, IReadOnlyProductView, IFamilyComposition, IReadOnlyFamilyComposition
    where TDemoViewData : ProductViewData, new()
{
    /// <summary>
    /// The null checks run only after the arguments have already been passed to the base
    /// constructor.
    /// </summary>
    protected ProductView(
        InstanceId id,
        IRepositoryConnectionDataAccess connectionDataAccess,
        IDataDescriptor<ProductView<TDemoViewData>, TDemoViewData, IProductView, IReadOnlyProductView> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);
    }

    /// <summary>
    /// Resolves the references in Data.Families again on each access, so enumerations always
    /// reflect the current collection.
    /// </summary>
    private IEnumerable<IFamily> FamiliesForWrite => GetCollectionReferences<IFamily, IReadOnlyFamily>(Data.Families);
    
    private IEnumerable<IReadOnlyFamily> FamiliesForRead => GetCollectionReadOnlyReferences<IFamily, IReadOnlyFamily>(Data.Families);

    /// <summary>
    /// A new ReadOnlyViewFamily wrapper is created for each family every time the sequence is
    /// enumerated.
    /// </summary>
    IEnumerable<ReadOnlyViewFamily> IReadOnlyProductView.Families => FamiliesForRead.Select(f => new ReadOnlyViewFamily(f));

    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;

    public IEnumerable<IFamily> Families => FamiliesForWrite;

    /// <summary>
    /// The mutable reference collection that all add, remove and contains-by-object-id operations
    /// use.
    /// </summary>
    private IReferenceCollection<IFamily> FamiliesCollection => GetCollection<IFamily, IReadOnlyFamily>(Data.Families);

    IEnumerable<ViewFamily> IProductView.Families =>
        FamiliesForWrite.Select(f => new ViewFamily(f));
    

    /// <summary>
    /// Hides the base Id by wrapping it in ViewId; members that need the raw identifier, such as
    /// AddFamily, use base.Id.
    /// </summary>
    public new ViewId Id => new ViewId(base.Id);

    /// <summary>
    /// Throws only when TryAddFamily refuses, which happens when the description is single family
    /// and a family with its facade id is already present.
    /// </summary>
    public ViewFamily AddFamilyOrThrow(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        if (!TryAddFamily(familyDescription, out var f))
        {
            throw new InvalidOperationException("Can't add another FamilyType family to view");
        }
        else
        {
            return f;
        }
    }

    public ViewPredefinedFamily<TFacade> AddPredefinedFamilyOrThrow<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (!TryAddPredefinedFamily<TFacade>(out var f))
        {
            throw new InvalidOperationException("Can't add another TFacade family to view");
        }
        else
        {
            return f;
        }
    }

    public bool TryAddFamily(IFamilyDescription familyDescription, out ViewFamily family)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        // For example, with IsSingleFamily true and a family already present for the facade id,
        // the out value is default and the method returns false without creating anything.
        if (!CanAddFamilyWithDescription(familyDescription))
        {
            family = default;
            return false;
        }

        family = new ViewFamily(AddFamily(familyDescription));
        return true;
    }

    /// <summary>
    /// Add <strong>cloned copy</strong> of family to view. Clone family with <see cref="CopyOfObjectExtensions.UseInnerCopier"/>.
    /// </summary>
    /// <param name="instance">instance of <see cref="IFamily"/> to copy to view</param>
    /// <returns><c>true</c> if copy was correctly added, <c>false</c> if addition was canceled</returns>
    public bool TryAddClonedFamily(IFamily instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance);

        // The check uses the description of the instance passed in, and that same instance is
        // added to the collection.
        if (!CanAddFamilyWithDescription(instance.FamilyDescription))
        {
            return false;
        }

        FamiliesCollection.Add(instance);
        return true;
    }

    /// <summary>
    /// Delegates to the FamilyId overload, which removes by the underlying data object id.
    /// </summary>
    public bool RemoveFamily(ViewFamily family) => RemoveFamily(family.Id);

    /// <summary>
    /// Try add predefined family which represents single family facade.
    /// If facade isn't single - use <see cref="AddPredefinedFamily{TFacade}"/>.
    /// In other case it will throw exception.
    /// If family is already added - returns <c>false</c>.
    /// </summary>
    /// <typeparam name="TFacade">single family facade</typeparam>
    /// <param name="family">facade of predefined family</param>
    /// <returns><c>true</c> if family is added by this method, in other case <c>false</c></returns>
    public bool TryAddPredefinedFamily<TFacade>(out ViewPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        // The facade type is mapped to its predefined description, whose FacadeId drives the
        // presence check below.
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));

        // A cached entry decides presence directly; in both branches the helper adds the family
        // only when the found instance is null.
        if (TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyDescription.FacadeId, out var instance))
        {
            return AddFamilyIfInstanceNotPresented(instance, familyDescription, out family);
        }

        // Fallback when the cache has no entry: a linear scan over the read-only families for a
        // matching facade id.
        var notCachedInstance = FamiliesForRead.FirstOrDefault(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId);
        return AddFamilyIfInstanceNotPresented(notCachedInstance, familyDescription, out family);
    }

    /// <summary>
    /// Returns false with a default family when an instance exists; otherwise it creates, stores
    /// and caches a new one through AddFamily.
    /// </summary>
    private bool AddFamilyIfInstanceNotPresented<TFacade>(IRepositoryObject? instance, IPredefinedFamilyDescription familyDescription, out ViewPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (instance is not null)
        {
            family = default;
            return false;
        }
        else
        {
            // The cast assumes a predefined description creates an IPredefinedFamily; any other
            // result throws InvalidCastException.
            family = new ViewPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(familyDescription));
            return true;
        }
    }

    /// <summary>
    /// Creates the family in the view's model through the connection, then adds it to the
    /// collection. It also puts it into the facade-id cache so later lookups for that id can skip
    /// the scan.
    /// </summary>
    private IFamily AddFamily(IFamilyDescription familyDescription)
    {
        var family = familyDescription.CreateFamily(ConnectionDataAccess, base.Id.DataObjectId.ModelId);
        FamiliesCollection.Add(family);
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyDescription.FacadeId, family);
        return family;
    }

    /// <summary>
    /// Meant for multiple-family facades, so no presence check is made and each call adds another
    /// family.
    /// </summary>
    public ViewPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        IPredefinedFamilyDescription familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        return new ViewPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(familyDescription));
    }

    public bool RemoveFamily(FamilyId familyId)
    {
        // The contains check before removal lets the result report whether anything was removed.
        if (FamiliesCollection.Contains(familyId.DataObjectId))
        {
            FamiliesCollection.Remove(familyId.DataObjectId);
            return true;
        }

        return false;
    }

    /// <summary>
    /// A base facade type can map to several facade ids, and the result is true if a family for any
    /// of them is present.
    /// </summary>
    public bool ContainsPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade
        => ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T)).Any(ContainsFamily);

    public bool ContainsCustomFamilies<T>()
        where T : class, ICustomFamilyFacade
    {
        var id = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescriptionId(typeof(T));
        return ContainsFamily(id);
    }

    public bool ContainsFamilies(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        return ContainsFamily(familyDescription.FacadeId);
    }

    public bool ContainsFamilies(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        return ContainsFamily(facadeId);
    }

    /// <summary>
    /// Unlike the facade-id checks, this one tests membership by repository object id directly
    /// against the collection.
    /// </summary>
    public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        return FamiliesCollection.Contains(repositoryObjectId);
    }

    bool IReadOnlyProductView.TryGetPredefinedFamily<TFacade>
        (out ReadOnlyViewPredefinedFamily<TFacade> family)
    {
        if (TryGetPredefinedFamily<TFacade>(out var viewFamily))
        {
            family = viewFamily; // implicit cast to ReadOnlyViewPredefinedFamily
            return true;
        }

        family = default;
        return false;
    }

    /// <summary>
    /// False both when no family has the facade id and when As cannot produce a TFacade from the
    /// family found.
    /// </summary>
    public bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var schema = ConnectionDataAccess.FamilyFacadeSchema;
        var familyDescription = schema.GetPredefinedFamilyDescription(typeof(TFacade));

        facade = FirstOrDefaultFamily(familyDescription.FacadeId)?.As<TFacade>();
        return facade is not null;
    }

    /// <summary>
    /// The extension does the filtering for TFacade, and each matching family is turned into a
    /// facade through the connection.
    /// </summary>
    public IEnumerable<TFacade> GetPredefinedFacades<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade
    {
        return FamiliesForRead.GetReadOnlyPredefinedFamilies<TFacade, TFacade>(x =>
            ConnectionDataAccess.GetFamilyFacade<TFacade>(x));
    }

    /// <summary>
    /// Throws InvalidOperationException through GetPredefinedFamilyOrThrow when the family is
    /// missing.
    /// </summary>
    public TFacade GetPredefinedFacadeOrThrow<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        return GetPredefinedFamilyOrThrow<TFacade>().Facade();
    }

    /// <summary>
    /// Same pattern as the predefined lookup, but it resolves the facade id from the custom family
    /// description.
    /// </summary>
    public bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, ICustomFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(TFacade));
        facade = FirstOrDefaultFamily(familyDescription.FacadeId)?.As<TFacade>();
        return facade is not null;
    }

    IReadOnlyFamilyComposition IReadOnlyProductView.AsFamilyComposition() => this;

    IFamilyComposition IProductView.AsFamilyComposition() => this;

    /// <summary>
    /// Lazy filter; the facade id comparison runs again on each enumeration.
    /// </summary>
    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
    }

    /// <summary>
    /// Writable counterpart that wraps each matching family in a ViewFamily.
    /// </summary>
    public IEnumerable<ViewFamily> GetFamilies(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        return FamiliesForWrite
            .Where(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId)
            .Select(f => new ViewFamily(f));
    }

    public bool TryGetPredefinedFamily<T>(out ViewPredefinedFamily<T> family)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(T));

        // The first family for the facade id is cast to IPredefinedFamily, and a null result makes
        // the method return false with a default family.
        if ((IPredefinedFamily?)FirstOrDefaultFamily(familyDescription.FacadeId) is { } repositoryObject)
        {
            family = new ViewPredefinedFamily<T>(repositoryObject);
            return true;
        }

        family = default;
        return false;
    }

    IEnumerable<ReadOnlyViewPredefinedFamily<T>> IReadOnlyProductView.GetPredefinedFamilies<T>()
        => FamiliesForRead.GetReadOnlyPredefinedFamilies<T, ReadOnlyViewPredefinedFamily<T>>(x => new ReadOnlyViewPredefinedFamily<T>(x));

    /// <summary>
    /// Turns the Try lookup into an exception whose message names the facade type.
    /// </summary>
    public ViewPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (!TryGetPredefinedFamily<T>(out var predefinedFamilyFacade))
        {
            throw new InvalidOperationException($"View family {typeof(T)} missed");
        }

        return predefinedFamilyFacade;
    }

    public IEnumerable<ViewPredefinedFamily<T>> GetPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade
    {
        // The extension selects the predefined families for T from the writable references and
        // wraps each in ViewPredefinedFamily.
        return FamiliesForWrite.GetPredefinedFamilies<T, ViewPredefinedFamily<T>>(x => new ViewPredefinedFamily<T>(x));
    }

    IEnumerable<ReadOnlyViewFamily> IReadOnlyProductView.GetFamilies(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        return FamiliesForRead
            .Where(x => x.FamilyDescription.FacadeId == facadeId)
            .Select(f => new ReadOnlyViewFamily(f));
    }

    /// <summary>
    /// Shares the cached first-match lookup and exposes it through the family's read-only
    /// interface.
    /// </summary>
    IReadOnlyFamily? IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        return FirstOrDefaultFamily(facadeId)?.AsReadOnly();
    }
    
    /// <summary>
    /// Multiple-family descriptions are always allowed. A single-family description is allowed only
    /// if no family with its facade id exists, so a second add for the same single facade id
    /// returns false.
    /// </summary>
    private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription)
    {
        return !familyDescription.IsSingleFamily || !ContainsFamily(familyDescription.FacadeId);
    }

    public IReadOnlyProductView AsReadOnly() => this;
    
    /// <summary>
    /// Returns null when no family matches, otherwise a read-only wrapper around the read-only form
    /// of the match.
    /// </summary>
    ReadOnlyViewFamily? IReadOnlyProductView.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        return FirstOrDefaultFamily(facadeId) is { } family 
            ? new ReadOnlyViewFamily(family.AsReadOnly())
            : null;
    }
    
    /// <summary>
    /// On a cache miss, scans the writable references and stores the result, which may be null,
    /// under the facade id before returning it.
    /// </summary>
    private IFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        if (TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, out var instance))
        {
            return instance;
        }

        instance = FamiliesForWrite.FirstOrDefault(instance => instance.FamilyDescription.FacadeId == facadeId);
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, instance);
        return instance;
    }
    
    /// <summary>
    /// Presence is decided by the cached first-match lookup, so it shares whatever the cache holds
    /// for that facade id.
    /// </summary>
    private bool ContainsFamily(FamilyFacadeId facadeId) => FirstOrDefaultFamily(facadeId) is not null;
    
    IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;
}
