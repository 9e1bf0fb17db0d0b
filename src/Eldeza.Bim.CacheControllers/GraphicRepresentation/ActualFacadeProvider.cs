/*
 * Picks the facade a cache controller builds from. The wrapped facade is returned as it is unless
 * the wrapper asks for reevaluation; then the family is reread by its id through a short-lived
 * read connection and viewed again as the same facade type.
 */
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Guard;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

internal static class ActualFacadeProvider
{
    internal static TFacade GetFacade<TFacade>(
        FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFacade> facade,
        IConcurrentRepository repository)
        where TFacade : class, IPredefinedFamilyFacade
    {
        ThrowIf.Argument.IsNull(repository);

        if (!facade.NeedToReevaluateFacade)
        {
            return facade.Facade;
        }

        using var readConnection = repository.ReadConnection();

        // If the family can no longer be found, the wrapped facade is used as a fallback instead
        // of failing.
        if (!readConnection.TryGetPredefinedFamily(facade.Facade.FamilyId, out var family))
        {
            return facade.Facade;
        }

        return family.As<TFacade>();
    }
}
