using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

 /// <summary>
 /// Represents builder, that creates graphic data of simple leader family.
 /// </summary>
 [InstancePerRequest(typeof(IProjectLifetimeTag))]
 internal sealed class SimpleLeaderGraphicDataCreator : LeaderGraphicDataCreatorBase<ISimpleLeader>
 {
 }
