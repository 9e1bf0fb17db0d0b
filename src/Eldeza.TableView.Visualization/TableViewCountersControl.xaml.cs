using System.Windows.Controls;

namespace Eldeza.TableView.Visualization;

/// <summary>
/// Interaction logic for TableViewCountersControl.xaml.
/// </summary>
public sealed partial class TableViewCountersControl : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TableViewCountersControl"/> class.
    /// </summary>
    public TableViewCountersControl()
    {
        // No extra setup here; all content and bindings come from the XAML.
        InitializeComponent();
    }
}
