
/*
 * Declares clipping projection graphic parts by viewport culling parameters, with cancellation.
 */
namespace Eldeza.CadViewDocuments.Projection;

public interface IConcurrentShellEntitiesViewportClipper
{
  ProjectionGraphicParts Clip(
    ProjectionGraphicParts graphicParts,
    ViewportCullingParameters cullingParameters,
    CancellationToken cancellationToken
  );
}
