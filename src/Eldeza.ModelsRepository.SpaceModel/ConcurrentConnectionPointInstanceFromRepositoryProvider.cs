/*
 * Finds the connection points of a product instance or of a product. Each point is returned as a
 * ConnectionPointInstance that pairs the instance's transformation, combined with its
 * ISpaceConnectionPoint facade, with the facade's family ID. For a product instance, its own point
 * comes first, followed by those of the instances its composition lists under that family. A
 * product contributes only its composition. The Try methods apply a caller's predicate and keep
 * the first accepted point, while the plain Get methods accept every point.
 */
#nullable enable

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.SpaceModel;

/// <summary>
/// Socket point instance provider from repository
/// </summary>
public interface IConcurrentConnectionPointInstanceFromRepositoryProvider : IConnectionPointInstanceFromRepositoryProvider
{
    /// <summary>
    /// The instance's own connection point first, then those of its composition.
    /// </summary>
    IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstance(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance);

    /// <summary>
    /// The connection points of the instances the product composes.
    /// </summary>
    IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProduct(IRepositoryReadAccess readAccess, IReadOnlyProduct product);

    /// <summary>
    /// The first connection point of the instance that the predicate accepts.
    /// </summary>
    bool TryGetConnectionPointOfProductInstanceByPredicate(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance, Func<ConnectionPointParameters, FamilyId, bool> predicate, out ConnectionPointInstance? connectionPoint);

    /// <summary>
    /// The first connection point of the product that the predicate accepts.
    /// </summary>
    bool TryGetConnectionPointOfProductByPredicate(IRepositoryReadAccess readAccess, IReadOnlyProduct product, Func<ConnectionPointParameters, FamilyId, bool> predicate, out ConnectionPointInstance? connectionPoint);
}

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentConnectionPointInstanceFromRepositoryProvider : IConcurrentConnectionPointInstanceFromRepositoryProvider
{
    /// <summary>
    /// Supplies the transformation for each instance that has a connection point facade; nothing is
    /// cached, so enumerating a returned sequence again repeats the lookups for composition
    /// instances.
    /// </summary>
    private readonly IConcurrentProductInstanceTransformationProvider _productInstanceTransformationProvider;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="productInstanceTransformationProvider">Instance transformation provider</param>
    public ConcurrentConnectionPointInstanceFromRepositoryProvider(IConcurrentProductInstanceTransformationProvider productInstanceTransformationProvider)
    {
        ThrowIf.Argument.IsNull(productInstanceTransformationProvider, nameof(productInstanceTransformationProvider));
        _productInstanceTransformationProvider = productInstanceTransformationProvider;
    }

    /// <inheritdoc />
    public IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstance(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance)
    {
        ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        // An accept-all predicate reuses the shared search path while returning every point; the
        // static lambda captures nothing.
        return GetConnectionPointsOfProductInstanceByPredicate(readAccess, productInstance, static (_, _) => true);
    }

    /// <inheritdoc />
    public IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProduct(IRepositoryReadAccess readAccess, IReadOnlyProduct product)
    {
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(product, nameof(product));

        // Returns a lazy sequence: the null checks above run now, but instances are read and
        // transformed only when the caller enumerates it.
        return GetConnectionPointOfProductInstanceComposition(readAccess, product, static (_, _) => true);
    }

    /// <inheritdoc />
    public bool TryGetConnectionPointOfProductInstanceByPredicate(
        IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance,
        Func<ConnectionPointParameters, FamilyId, bool> predicate, out ConnectionPointInstance? connectionPoint)
    {
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        ThrowIf.Argument.IsNull(predicate, nameof(predicate));
        // FirstOrDefault stops at the first accepted point. Because the instance's own point is
        // prepended, it wins over the composition, and later composition instances are never
        // transformed. No match gives null and therefore false.
        connectionPoint = GetConnectionPointsOfProductInstanceByPredicate(readAccess, productInstance, predicate).FirstOrDefault();
        return connectionPoint is not null;
    }

    /// <inheritdoc />
    public bool TryGetConnectionPointOfProductByPredicate(IRepositoryReadAccess readAccess, IReadOnlyProduct product, Func<ConnectionPointParameters, FamilyId, bool> predicate, out ConnectionPointInstance? connectionPoint)
    {
        ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ThrowIf.Argument.IsNull(product, nameof(product));
        ThrowIf.Argument.IsNull(predicate, nameof(predicate));
        connectionPoint = GetConnectionPointOfProductInstanceComposition(readAccess, product, predicate).FirstOrDefault();
        return connectionPoint is not null;
    }

    /// <summary>
    /// The composition part stays lazy, but the instance's own point is computed at once, so its
    /// transformation lookup and predicate call happen during this call even if the result is never
    /// enumerated.
    /// </summary>
    private IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstanceByPredicate(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance, Func<ConnectionPointParameters, FamilyId, bool> predicate)
    {
        var connectionPointsOfProductInstance = GetConnectionPointOfProductInstanceComposition(readAccess, productInstance, predicate);
        
        var connectionPointOfInstance = GetConnectionPointOfInstance(readAccess, productInstance, predicate);
        if (connectionPointOfInstance is not null)
        {
            // Prepend returns a new sequence rather than changing the old one, so the variable
            // must be reassigned; a missing or rejected own point leaves the composition sequence
            // alone.
            connectionPointsOfProductInstance = connectionPointsOfProductInstance.Prepend(connectionPointOfInstance);
        }

        return connectionPointsOfProductInstance;
    }

    /// <summary>
    /// An iterator method: none of its body runs until enumeration, which is why the public callers
    /// check their arguments before calling it. Products and product instances both reach it as
    /// compositions.
    /// </summary>
    private IEnumerable<ConnectionPointInstance> GetConnectionPointOfProductInstanceComposition(
        IRepositoryReadAccess readAccess,
        IReadOnlyProductInstanceComposition productInstanceComposition,
        Func<ConnectionPointParameters, FamilyId, bool> predicate)
    {
        var instances = productInstanceComposition.GetInstancesOfFamily<ISpaceConnectionPoint>(true);
        foreach (var instance in instances)
        {
            // A listed instance can still lack the facade or fail the predicate; it then gives
            // null and is skipped without ending the sequence.
            var connectionPointInstance = GetConnectionPointOfInstance(readAccess, instance, predicate);
            if (connectionPointInstance is not null)
            {
                yield return connectionPointInstance;
            }
        }
    }

    private ConnectionPointInstance? GetConnectionPointOfInstance(
        IRepositoryReadAccess readAccess,
        IReadOnlyProductInstance productInstance,
        Func<ConnectionPointParameters, FamilyId, bool> predicate)
    {
        // Checking the facade first means instances without it cost no transformation lookup.
        if (!productInstance.TryGetPredefinedFacade<ISpaceConnectionPoint>(out var connectionPointFacade))
        {
            return null;
        }
        // The transformation is needed before the predicate, because the predicate receives the
        // parameters built from it.
        var transformation = _productInstanceTransformationProvider.GetProductInstanceTransformation(readAccess, productInstance.Id);

        var parameters = new ConnectionPointParameters(transformation, connectionPointFacade);
        if (!predicate(parameters, connectionPointFacade.FamilyId))
        {
            return null;
        }
        
        // Reuses the parameters object the predicate saw, paired with the facade's family ID.
        return new ConnectionPointInstance(parameters, connectionPointFacade.FamilyId);
    }
}
