/*
 * Specializes the concurrent viewport collector for keys pairing a target viewport id with a clip
 * reference path.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentClipReferenceViewportsInformationCollector
   : ConcurrentViewportsInformationCollector<ClipReferenceViewportKey>
{
}
