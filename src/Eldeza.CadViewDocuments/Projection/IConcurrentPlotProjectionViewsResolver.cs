/*
 * Declares resolving which views need projection when a given view is plotted.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Projection;

internal interface IConcurrentPlotProjectionViewsResolver {
  ConstantList<ViewId> ResolveViewsNeedingProjection(ViewId plottedViewId);
}
