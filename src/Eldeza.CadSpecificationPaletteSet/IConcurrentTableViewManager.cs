using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadSpecificationPaletteSet;

/// <summary>
/// Shows a table view in the project's palette and closes the palette when the view on display is
/// removed.
/// </summary>
public interface IConcurrentTableViewManager
{
    void ShowTableViewFor(ViewId tableViewId);

    void RemoveTableView(ViewId tableViewId);
}
