/*
 * Brackets a plot: projection building starts for one plotted view identifier, then
 * EndProjectionPlot closes it.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.Projection
{
    public interface
        IConcurrentPlotProjectionController
    {
        void StartProjectionBuild(ViewId plottedViewId);

        void EndProjectionPlot();
    }
}
