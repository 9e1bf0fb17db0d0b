using System;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

/// <summary>
/// Makes the graphic data of one kind of leader.
/// </summary>
internal interface ILeaderDataCreator
{
    /// <summary>The leader facade type this creator handles.</summary>
    Type FamilyInterfaceType { get; }

    IDataCacheEntry<ILeaderGraphicData> Create(IDataCacheEntry<IBoundProductInstanceData> boundInstanceEntry, ILeaderBase leader);
}
