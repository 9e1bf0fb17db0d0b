/*
 * Declares a chainable router abstraction. Where narrows ids with a predicate and a notifier and
 * returns a wrapper, Do runs an action per id and data pair, and OnDataStopSatisfying takes an id
 * action.
 */
using System;
using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal interface IDescriptionRouterWrapper<out TRouterData, TId>
{
    IDescriptionRouterWrapper<TRouterData, TId> Where(Func<TId, bool> predicate, IDescriptionNotifier<TId> notifier);
    void Do(Action<TId, TRouterData> action);
    void OnDataStopSatisfying(Action<TId> action);
}
