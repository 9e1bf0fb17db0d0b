// Stands in for SearchPanel of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.SearchPanel
{
    /// <summary>
    /// The search box above a tree: the text typed in it, raising <see cref="TextBox.TextChanged"/> as it changes.
    /// </summary>
    public class SearchPanel : TextBox
    {
    }
}
