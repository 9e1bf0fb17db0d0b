/*
 * Builds category folder items for the project explorer tree. Before returning each new item, it
 * hands the item to the tree item expander, so every item from Create gets its stored expanded
 * state and has later toggles recorded.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;


namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    [InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
    internal sealed class ConcurrentProjectExplorerHierarchyTreeItemFactory :
        IConcurrentProjectExplorerHierarchyTreeItemFactory
    {
        private readonly IConcurrentTreeItemExpander _treeItemExpander;


        public ConcurrentProjectExplorerHierarchyTreeItemFactory( IConcurrentTreeItemExpander treeItemExpander )
        {
            Guard.ThrowIf.Argument.IsNull( treeItemExpander, nameof( treeItemExpander ) );

            _treeItemExpander = treeItemExpander;
        }



        /// <summary>
        /// The category name and comparer are guarded, but parentTreeItemId may be null and is
        /// passed through to the item unchanged.
        /// </summary>
        public ProjectExplorerHierarchyTreeItem Create(
            CategoryName categoryName,
            IComparer<CategorizedTreeItem> itemsComparer,
            string? parentTreeItemId )
        {
            Guard.ThrowIf.Argument.IsNull( categoryName, nameof( categoryName ) );

            Guard.ThrowIf.Argument.IsNull( itemsComparer, nameof( itemsComparer ) );

            var treeItem = new ProjectExplorerHierarchyTreeItem( categoryName, itemsComparer, parentTreeItemId );

            _treeItemExpander.SetupTreeItem( treeItem );

            return treeItem;
        }
    }
}
