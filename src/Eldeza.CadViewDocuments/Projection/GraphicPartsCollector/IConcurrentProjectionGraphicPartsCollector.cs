using System.Collections.Generic;
using System.Threading;

namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;

internal interface IConcurrentProjectionGraphicPartsCollector
{
    /// <summary>
    /// The meshes the representations draw, each drawn with its settings.
    /// </summary>
    ProjectionGraphicParts CollectForViewRepresentations(IEnumerable<ViewRepresentationWithDrawSettings> representationsWithSettings,
        CancellationToken cancellationToken);
}
