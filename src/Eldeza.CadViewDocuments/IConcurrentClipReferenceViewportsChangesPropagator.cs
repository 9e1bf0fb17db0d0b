/*
 * Declares three operations on source viewports: requesting propagation from one target viewport,
 * requesting repropagation for all viewports, and pruning a view's viewports against a set of
 * actual viewport ids.
 */
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentClipReferenceViewportsChangesPropagator
{
  void RequestPropagationToSourceViewports(
    ViewId targetViewId,
    CadViewport targetViewport
  );

  void RequestRepropagationForAllViewports();

  void PruneViewports(
    ViewId targetViewId, IReadOnlySet<nuint> actualViewPortIds);
}
