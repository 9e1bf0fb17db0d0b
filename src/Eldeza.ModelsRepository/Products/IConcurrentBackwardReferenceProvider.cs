/*
 * Answers reverse-reference queries over a repository. It finds the top-level product instances,
 * contexts, products or views that refer to a product or are affected by a family. Query methods
 * take a read access and an access strategy that defaults to Any.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Products;

public interface IConcurrentBackwardReferenceProvider
{
    IEnumerable<IReadOnlyProductInstance> GetTopLevelBackwardReferences(
        IReadOnlyProduct product,
        IRepositoryReadAccess readAccess,
        ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any);

    IReadOnlyCollection<ProductInstanceId> GetInstanceIdsInAllContexts(
        IEnumerable<ProductInstanceId> productInstanceIds,
        IRepositoryReadAccess readAccess,
        ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any);

    IEnumerable<ProductInstanceId> GetTopLevelProductInstancesAffectedByFamily(
        FamilyId familyId,
        IRepositoryReadAccess readAccess,
        ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any);

    /// <summary>
    /// On false the out product may be null; this lookup and the view lookup take neither a read
    /// access nor a strategy.
    /// </summary>
    bool TryGetProductAffectedByFamily(
        IReadOnlyFamily family,
        [MaybeNullWhen(false)] out IReadOnlyProduct product);

    bool TryGetViewAffectedByFamily(
        IReadOnlyFamily family,
        [MaybeNullWhen(false)] out IReadOnlyProductView view);

    /// <summary>
    /// Unlike the other queries, the access strategy here has no default and must be passed.
    /// </summary>
    IEnumerable<InstanceContextId> GetAllContextsOfProduct(
        IReadOnlyProduct product,
        IRepositoryReadAccess access,
        ObjectAccessStrategy objectAccessStrategy);
}
