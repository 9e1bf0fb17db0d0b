/*
 * Declares a contract that builds the root repository tree item without any input.
 */
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer
{
    public interface IRepositoryItemBuilder
    {
        RepositoryItem Build();
    }
}
