/*
 * Presents a list of family description routers as a single wrapper keyed by FamilyId. Where
 * builds a filtered copy of each router, and Do and OnDataStopSatisfying register the same
 * callback on every router in the list.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class FamilyDescriptionRouterWrapper<TData> : 
    IDescriptionRouterWrapper<TData, FamilyId>
{
    private readonly ConstantList<IFamilyDescriptionRouter<TData>> _descriptionRouters;

    public FamilyDescriptionRouterWrapper(ConstantList<IFamilyDescriptionRouter<TData>> descriptionRouters)
    {
        // A default, uninitialised ConstantList is rejected. An empty but valid list is accepted,
        // and then Do and OnDataStopSatisfying register nothing.
        Guard.ThrowIf.Argument.IsStructNotInitialized(descriptionRouters.IsValid, nameof(descriptionRouters));
        _descriptionRouters = descriptionRouters;
    }

    /// <summary>
    /// Returns a new wrapper over every router filtered the same way; this instance stays unfiltered.
    /// </summary>
    public IDescriptionRouterWrapper<TData, FamilyId> Where(Func<FamilyId, bool> predicate, IDescriptionNotifier<FamilyId> notifier)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        Guard.ThrowIf.Argument.IsNull(notifier);
        // The same predicate and notifier go to every router, so all the filtered routers share
        // one filter and one change signal.
        return new FamilyDescriptionRouterWrapper<TData>(_descriptionRouters.ToConstantList(router => router.Where(predicate, notifier)));
    }

    public void Do(Action<FamilyId, TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // With three routers the action is registered three times, once on each router.
        foreach (var router in _descriptionRouters)
            router.Do(action);
    }

    public void OnDataStopSatisfying(Action<FamilyId> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        foreach (var router in _descriptionRouters)
            router.OnDataStopSatisfying(action);
    }
}
