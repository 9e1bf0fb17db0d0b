using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.ModelsRepository.Connection;
using System.Linq;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

/// <summary>
/// A creator of leader graphic data.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLeaderDataCreator : IConcurrentLeaderDataCreator
{
    #region Private fields

    /// <summary>
    /// Creators are keyed by the leader facade type they handle, so each facade type may have only
    /// one creator.
    /// </summary>
    private readonly ConstantDictionary<Type, ILeaderDataCreator> _leaderDataCreators;
    private readonly IBoundInstanceDataCreator _boundInstanceDataCreator;

    #endregion


    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentLeaderDataCreator" /> class.
    /// </summary>
    /// <param name="leaderDataCreators">A list of leader data creators.</param>
    /// <param name="boundInstanceDataCreator">A bound instance data creator.</param>
    public ConcurrentLeaderDataCreator(IReadOnlyList<ILeaderDataCreator> leaderDataCreators,
        IBoundInstanceDataCreator boundInstanceDataCreator)
    {
        ThrowIf.Argument.IsNull(boundInstanceDataCreator);
        ThrowIf.Argument.IsNull(leaderDataCreators);

        _boundInstanceDataCreator = boundInstanceDataCreator;
        // Building the dictionary fails if two creators report the same family interface type,
        // which stops startup with a duplicate registration.
        _leaderDataCreators = leaderDataCreators.ToConstantDictionary(creator => creator.FamilyInterfaceType);
    }

    #endregion

    #region Interface implementations

    /// <summary>
    /// Binds the leader to the data of the product instance it points at and hands both to the
    /// creator of the leader facade type the leader implements.
    /// </summary>
    public IDataCacheEntry<ILeaderGraphicData> Create(ILeaderBase leader, IRepositoryReadAccess readConnection,
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas)
    {
        ThrowIf.Argument.IsNull(leader);
        ThrowIf.Argument.IsNull(readConnection);
        ThrowIf.Argument.IsStructNotInitialized(productInstanceDatas.IsValid);

        var boundInstanceEntry = _boundInstanceDataCreator.Create(readConnection, productInstanceDatas[leader.IdOfBoundProductInstance]);
        var leaderDataCreator = _leaderDataCreators.Values.First(creator => creator.FamilyInterfaceType.IsInstanceOfType(leader));

        return leaderDataCreator.Create(boundInstanceEntry, leader);
    }

    #endregion
}
