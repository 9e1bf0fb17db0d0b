/*
 * Builds cached leader graphic data through one generic base, while the two sealed subclasses only
 * fix the leader type, simple or multiline. For each leader the base takes its current facade from
 * ActualFacadeProvider and the grip group entries of its family. When the leader is bound to a
 * product instance, it also takes that instance's bound data entry. Unlike the element graphic
 * symbol controller, it needs no product instance cache access, so no creation callback has to
 * come first.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;

using Guard;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

/// <summary>
/// Данные кеша.
/// </summary>
[FamilyDataCacheController]
public sealed class ConcurrentLeaderGraphicDataCacheController : ConcurrentLeaderGraphicDataCacheControllerBase<ISimpleLeader>
{
    /// <summary>
    /// Создает экземпляр.
    /// </summary>
    /// <param name="gripGroupDataCacheController"> Кеш данных групп точек привязки. </param>
    /// <param name="repository"> Репозиторий. </param>
    /// <param name="boundProductInstanceDataCacheAccess"> Доступ к кэшу обозначений привязки. </param>
    public ConcurrentLeaderGraphicDataCacheController(
        IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess,
        IConcurrentRepository repository)
        : base(gripGroupDataCacheController, boundProductInstanceDataCacheAccess, repository)
    {
        // These checks repeat the ones in the base constructor, which runs before this body with
        // the same arguments.
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
        ThrowIf.Argument.IsNull(gripGroupDataCacheController);
    }
}

/// <summary>
/// Данные кеша.
/// </summary>
public abstract class ConcurrentLeaderGraphicDataCacheControllerBase<TLeader> :
    IConcurrentFamilyDataCacheController<TLeader, ILeaderGraphicData<TLeader>>
    where TLeader : class, ILeaderBase
{
    /// <summary>
    /// All three dependencies are set once in the constructor and shared by every CreateData call
    /// for the leader type.
    /// </summary>
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
    private readonly IConcurrentCacheAccess<IBoundProductInstanceData> _boundProductInstanceDataCacheAccess;

    /// <summary>
    /// Создает экземпляр.
    /// </summary>
    /// <param name="gripGroupDataCacheController"> Кеш данных групп точек привязки. </param>
    /// <param name="repository"> Репозиторий. </param>
    /// <param name="boundProductInstanceDataCacheAccess"> Доступ к кэшу обозначений привязки. </param>
    protected ConcurrentLeaderGraphicDataCacheControllerBase(
        IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess,
        IConcurrentRepository repository)
    {
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
        ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        _gripGroupDataCacheController = gripGroupDataCacheController;
        _boundProductInstanceDataCacheAccess = boundProductInstanceDataCacheAccess;
        _repository = repository;
    }

    /// <inheritdoc />
    public SubscriberPriority Priority => SubscriberPriority.NormalPriority;

    /// <inheritdoc />
    public ILeaderGraphicData<TLeader> CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<TLeader> data)
    {
        // The refreshed facade, when the wrapper asks for one, makes sure the bound instance id
        // and family id below reflect the current family.
        var leader = ActualFacadeProvider.GetFacade(data, _repository);

        // The untyped id serves both as the emptiness check and as the cache key.
        var boundProductInstanceId = leader.IdOfBoundProductInstance.AsUntyped();

        // Grip groups are looked up by the leader's family, not by the bound instance.
        var gripGroups = _gripGroupDataCacheController.GetOrAddCacheEntries(leader.FamilyId);

        // A leader with an empty bound id gets null instead of a bound entry, so no bound cache
        // entry is created for an unbound leader. The leader facade itself is stored in the data
        // along with the grip groups.
        return new LeaderGraphicData<TLeader>(
            boundProductInstanceId.IsEmpty()
                ? null
                : _boundProductInstanceDataCacheAccess.GetOrAddDataCacheEntry(boundProductInstanceId),
            leader, gripGroups);
    }

    /// <inheritdoc />
    public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TLeader>>>
        ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
    {
        ThrowIf.Argument.IsNull(router);

        // Three routes: view families from all products, leader templates with every product
        // family subscribed, and view templates with every instance family subscribed. The leader
        // template route is the one the element graphic symbol controller does not have.
        return ConstantList.Create(
            router.ForViewFamiliesFromAllProducts<TLeader>(),
            router.ForLeadersFromLeaderTemplateWithSubscriptionOnEveryProductFamily<TLeader>(),
            router.ForViewFamiliesFromViewTemplateWithSubscriptionOnEveryInstanceFamily<TLeader>());
    }
}

/// <summary>
/// Данные кеша.
/// </summary>
[FamilyDataCacheController]
public sealed class ConcurrentMultilineLeaderGraphicDataCacheController
    : ConcurrentLeaderGraphicDataCacheControllerBase<IMultilineLeader>
{
    /// <summary>
    /// Создает экземпляр.
    /// </summary>
    /// <param name="gripGroupDataCacheController"> Кеш данных групп точек привязки. </param>
    /// <param name="repository"> Репозиторий. </param>
    /// <param name="boundProductInstanceDataCacheAccess"> Доступ к кэшу обозначений привязки. </param>
    public ConcurrentMultilineLeaderGraphicDataCacheController(
        IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess,
        IConcurrentRepository repository)
        : base(gripGroupDataCacheController, boundProductInstanceDataCacheAccess, repository)
    {
        // As in the simple leader controller, these checks repeat those already made by the base
        // constructor.
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
        ThrowIf.Argument.IsNull(gripGroupDataCacheController);
    }
}
