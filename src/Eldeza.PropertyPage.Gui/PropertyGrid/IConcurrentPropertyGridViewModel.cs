using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// An editor's property grid: the description of the edited object it shows and the resolver that picks each
/// property's editor.
/// </summary>
public interface IConcurrentPropertyGridViewModel
{
    /// <summary>
    /// The description shown; null when nothing is edited.
    /// </summary>
    ObjectDescription? ObjectDescription { get; set; }

    /// <summary>
    /// Picks the editor of each shown property from the editor resolvers the grid was given.
    /// </summary>
    PropertyGridEditorResolver PropertyGridEditorResolver { get; }
}
