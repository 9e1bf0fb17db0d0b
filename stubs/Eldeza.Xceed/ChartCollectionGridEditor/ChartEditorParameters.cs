// Stands in for ChartEditorParameters of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using Eldeza.Xceed.Wpf.Toolkit.ChartControl;

namespace Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor
{
    /// <summary>
    /// What a <see cref="ChartEditor"/> edits with: the converter of its points into the collection's objects and
    /// its two axes.
    /// </summary>
    public sealed class ChartEditorParameters
    {
        public ChartEditorParameters(IChartConverter chartConverter, AxisInfo xAxis, AxisInfo yAxis)
        {
            Guard.ThrowIf.Argument.IsNull(chartConverter, nameof(chartConverter));
            Guard.ThrowIf.Argument.IsNull(xAxis, nameof(xAxis));
            Guard.ThrowIf.Argument.IsNull(yAxis, nameof(yAxis));
            ChartConverter = chartConverter;
            XAxis = xAxis;
            YAxis = yAxis;
        }

        public IChartConverter ChartConverter { get; }

        public AxisInfo XAxis { get; }

        public AxisInfo YAxis { get; }
    }
}
