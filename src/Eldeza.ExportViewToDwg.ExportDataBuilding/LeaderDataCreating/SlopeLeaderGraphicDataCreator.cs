using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

 /// <summary>
 /// Represents builder, that creates graphic data of slope leader family.
 /// </summary>
 [InstancePerRequest(typeof(IProjectLifetimeTag))]
 internal sealed class SlopeLeaderGraphicDataCreator : LeaderGraphicDataCreatorBase<ISlopeLeader>
 {
 }
