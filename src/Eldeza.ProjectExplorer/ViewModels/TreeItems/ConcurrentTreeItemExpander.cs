/*
 * Remembers which tree items the user collapsed in a project. The set of closed item ids is loaded
 * from project user data when the expander is created. Each item set up here starts expanded
 * unless its id is in the set, and every later expand or collapse updates the set. On dispose, the
 * set is written back to user data.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;


namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    [InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
    internal sealed class ConcurrentTreeItemExpander : BaseDisposable, IConcurrentTreeItemExpander
    {
        private readonly IConcurrentProjectUserDataManager _projectUserDataManager;
        /// <summary>
        /// Ids of collapsed items; an item whose id is absent counts as expanded.
        /// </summary>
        private readonly HashSet<string> _closedTreeItems;


        public ConcurrentTreeItemExpander( IConcurrentProjectUserDataManager projectUserDataManager )
        {
            Guard.ThrowIf.Argument.IsNull( projectUserDataManager, nameof( projectUserDataManager ) );

            _projectUserDataManager = projectUserDataManager;
            // Stored state without a closed list falls back to an empty set, so every item starts
            // expanded.
            _closedTreeItems = _projectUserDataManager.GetTreeItemsState().ClosedTreeItems ??
                               new HashSet<string>();
        }


        public void SetupTreeItem( CategorizedTreeItem treeItem )
        {
            Guard.ThrowIf.Argument.IsNull( treeItem, nameof( treeItem ) );

            // The handler is attached before IsExpanded is assigned, so a change raised by that
            // first assignment is recorded as well.
            treeItem.IsExpandedChanged += ( _, _ ) => IsExpandedTreeItemChanged( treeItem );
            // For example, an item whose id is not in the set gets IsExpanded = true.
            treeItem.IsExpanded = !_closedTreeItems.Contains( treeItem.TreeItemId );
        }


        public void SetupTreeItems( ReadOnlyList<CategorizedTreeItem> treeItems )
        {
            // The list is a struct, so an uninitialized one is rejected here instead of a null
            // check.
            Guard.ThrowIf.Argument.IsStructNotInitialized( treeItems.IsValid, nameof( treeItems ) );

            foreach( var treeItem in treeItems )
            {
                SetupTreeItem( treeItem );
            }
        }


        private void IsExpandedTreeItemChanged( CategorizedTreeItem categorizedTreeItem )
        {
            if( categorizedTreeItem.IsExpanded )
            {
                _closedTreeItems.Remove( categorizedTreeItem.TreeItemId );
            }
            else
            {
                _closedTreeItems.Add( categorizedTreeItem.TreeItemId );
            }
        }


        /// <summary>
        /// Runs on dispose and saves the closed ids, so the next load restores the same collapsed
        /// items.
        /// </summary>
        protected override void FreeManagedResources()
        {
            _projectUserDataManager.SetTreeItemsState( new TreeItemsState { ClosedTreeItems = _closedTreeItems } );
        }
    }
}
