/*
 * Builds a remote view of a product instance, plus a lazily resolved parent, that exposes every
 * family's property values. The public factories choose a provider flavour, evaluated values or
 * instance field ids, by passing a factory delegate into the private Create and TryCreate
 * overloads. The instance and its whole parent chain therefore share one flavour and one adapter.
 * If the instance id has an empty context id, the parent is the model's root product; otherwise it
 * is the instance named by the bottom instance id, built the same way. Parent resolution waits
 * until the first TryGetParentObject call.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

[NamingConvention(NamingConvention.NounPhrase)]
public sealed class RemoteProductInstanceWithEveryFamily : IInstanceWithEveryFamily
{
    /// <summary>
    /// Deferred so ancestors are fetched from the connection only if someone asks for the parent.
    /// The value is null when the parent cannot be found.
    /// </summary>
    private readonly Lazy<IObjectWithEveryFamily?> _parent;

    /// <summary>
    /// Private, so every instance goes through Create, which builds both the provider and the lazy
    /// parent from the same factory.
    /// </summary>
    private RemoteProductInstanceWithEveryFamily(RemoteFamilyPropertyValuesProviderBase familyPropertyValuesProvider,
                                                 Lazy<IObjectWithEveryFamily?> parent)
    {
        _parent = parent;
        FamiliesPropertyValuesProvider = familyPropertyValuesProvider;
    }

    /// <summary>
    /// Evaluated-value flavour. Returns false, with instance null, when the adapter cannot find a
    /// product instance for this id.
    /// </summary>
    public static bool TryCreate(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                 ProductInstanceId productInstanceId,
                                 [MaybeNullWhen(false)] out RemoteProductInstanceWithEveryFamily instance)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));

        return TryCreate(connectionAdapter,
                         productInstanceId,
                         (familyComposition, adapter) => new RemoteFamilyPropertyValuesProvider(familyComposition, adapter),
                         out instance);
    }

    /// <summary>
    /// Evaluated-value flavour for an already loaded instance. It cannot fail for lack of data,
    /// because the instance itself needs no lookup.
    /// </summary>
    public static RemoteProductInstanceWithEveryFamily Create(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                              IReadOnlyProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

        return Create(connectionAdapter,
                      productInstance,
                      (familyComposition, adapter) => new RemoteFamilyPropertyValuesProvider(familyComposition, adapter));
    }

    /// <summary>
    /// Same lookup as TryCreate, but every provider in the resulting object and its parents yields
    /// InstanceFieldId values instead of evaluated values.
    /// </summary>
    public static bool TryCreateWithInstanceFieldIdProvider(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                            ProductInstanceId productInstanceId,
                                                            [MaybeNullWhen(false)] out RemoteProductInstanceWithEveryFamily instance)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));

        return TryCreate(connectionAdapter,
                         productInstanceId,
                         (familyComposition, adapter)
                             => new RemoteFamilyPropertyInstanceFieldIdProvider(familyComposition, adapter),
                         out instance);
    }

    private static bool TryCreate(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                  ProductInstanceId productInstanceId,
                                  Func<IReadOnlyFamilyComposition, IRemoteProductInstanceWithEveryFamilyConnectionAdapter, RemoteFamilyPropertyValuesProviderBase> familyPropertyValuesProviderFactory,
                                  [MaybeNullWhen(false)] out RemoteProductInstanceWithEveryFamily instance)
    {
        // The only failure point of this overload: a missing instance gives false, and otherwise
        // Create always produces a result.
        if (!connectionAdapter.TryGetProductInstance(productInstanceId, out var productInstance))
        {
            instance = default;
            return false;
        }

        instance = Create(connectionAdapter,
                          productInstance,
                          familyPropertyValuesProviderFactory);

        return true;
    }

    private static RemoteProductInstanceWithEveryFamily Create(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                               IReadOnlyProductInstance productInstance,
                                                               Func<IReadOnlyFamilyComposition, IRemoteProductInstanceWithEveryFamilyConnectionAdapter, RemoteFamilyPropertyValuesProviderBase> familyPropertyValuesProviderFactory)
    {
        // Example: when an instance id has an empty context id, the parent is the root product of
        // the model taken from DataObjectId. Otherwise the parent is the instance named by
        // GetBottomInstanceId, created with the same factory and so carrying its own lazy parent.
        // Ancestors are thus walked one level per TryGetParentObject call.
        var parentLazy = productInstance.Id.ContextId.IsEmpty()
                             ? new Lazy<IObjectWithEveryFamily?>(() =>
                                                                 {
                                                                     if (!connectionAdapter.TryGetProduct(productInstance.Id.DataObjectId.ModelId,
                                                                                                          out var product))
                                                                     {
                                                                         // A model with no root product gives no parent
                                                                         // rather than an exception.
                                                                         return null;
                                                                     }

                                                                     return new RemoteProductWithEveryFamily(familyPropertyValuesProviderFactory(product.AsFamilyComposition(), connectionAdapter));
                                                                 })
                             : new Lazy<IObjectWithEveryFamily?>(() => TryCreate(connectionAdapter,
                                                                                 productInstance.Id.GetBottomInstanceId(),
                                                                                 familyPropertyValuesProviderFactory,
                                                                                 out var parent)
                                                                            ? parent
                                                                            : default);



        // The instance's own provider is built eagerly; only the parent is deferred.
        return new RemoteProductInstanceWithEveryFamily(familyPropertyValuesProviderFactory(productInstance.AsFamilyComposition(), connectionAdapter),
                                                        parentLazy);
    }

    /// <inheritdoc />
    public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }

    /// <inheritdoc />
    public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
    {
        // Forces the lazy value on the first call. Later calls reuse the cached result, including
        // a cached null.
        parentObject = _parent.Value;
        return parentObject is not null;
    }
}
