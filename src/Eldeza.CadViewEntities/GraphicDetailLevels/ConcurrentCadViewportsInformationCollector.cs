/*
 * Resets the tracked set of CAD viewports, keyed by native-sized viewport ids, by passing the
 * current ids to the inherited ReplaceAllWithDefaults after rejecting null.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentCadViewportsInformationCollector
   : ConcurrentViewportsInformationCollector<nuint>,
     IConcurrentResettableCadViewportsInformationCollector
{
    /// <inheritdoc/>
    public void ResetTrackedViews(IReadOnlySet<nuint> actualViewIds)
    {
        Guard.ThrowIf.Argument.IsNull(actualViewIds);

        ReplaceAllWithDefaults(actualViewIds);
    }
}
