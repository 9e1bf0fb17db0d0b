// Stands in for ISearchableSelectionTreeViewModel of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Collections;

namespace Eldeza.Xceed.Wpf.Toolkit.SearchableSelectionTreeTabs
{
    /// <summary>
    /// One tab of a searchable selection tree: its title, the top items of its tree and the text that filters them.
    /// </summary>
    public interface ISearchableSelectionTreeViewModel
    {
        string Title { get; }

        IEnumerable Items { get; }

        string Filter { get; set; }
    }
}
