using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Gives the content (profile, template and nested instances) of a table view.
/// </summary>
public interface IConcurrentTableViewContentProvider
{
    /// <summary>
    /// The content of the view, or why none is available.
    /// </summary>
    TableViewResult<TableViewContent> GetContent(ViewId viewId);
}
