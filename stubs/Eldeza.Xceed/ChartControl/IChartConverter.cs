// Stands in for IChartConverter of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Collections.Generic;
using Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor;

namespace Eldeza.Xceed.Wpf.Toolkit.ChartControl
{
    /// <summary>
    /// Turns a chart's points into the objects of the collection the chart edits.
    /// </summary>
    public interface IChartConverter
    {
        IReadOnlyList<object> ConvertToCollectionObjects(IReadOnlyList<ValidatablePoint>? value);
    }
}
