/*
 * Event source whose OnPredicateChanged raises PredicateChanged for a non-null id; with no
 * handlers attached, the call does nothing.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class DescriptionNotifier<TId> : IDescriptionNotifier<TId>
{
    public void OnPredicateChanged(TId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        PredicateChanged?.Invoke(this, id);
    }
    public event EventHandler<TId>? PredicateChanged;
}
