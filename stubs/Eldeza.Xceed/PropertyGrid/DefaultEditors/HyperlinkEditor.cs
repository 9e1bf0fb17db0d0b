// Stands in for HyperlinkEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows.Controls;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.Xceed.Toolkit.PropertyGrid.Editors.DefaultEditors
{
    /// <summary>
    /// Shows the value (an address) as its text.
    /// </summary>
    public class HyperlinkEditor : TypeEditor<TextBlock>
    {
        protected override void SetValueDependencyProperty() => SetValueProperty(TextBlock.TextProperty);
    }
}
