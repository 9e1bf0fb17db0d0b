// Stands in for OptionalLengthRangeEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using Eldeza.Xceed.Wpf.Toolkit.RangeUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits an optional length range with an <see cref="OptionalLengthRangeUpDown"/>; disabled when read-only.
    /// </summary>
    public class OptionalLengthRangeEditor : TypeEditor<OptionalLengthRangeUpDown>
    {
        public bool IsReadonly { get; set; }

        protected override void SetValueDependencyProperty() => SetValueProperty(OptionalLengthRangeUpDown.ValueProperty);

        protected override void SetControlProperties(PropertyItem propertyItem) => Editor!.IsEnabled = !IsReadonly;
    }
}
