/*
 * Holds a set of strings for closed tree items, which starts empty.
 */
namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {
    public sealed class TreeItemsState {
        public HashSet<string> ClosedTreeItems { get; init; } = new();
    }
}
