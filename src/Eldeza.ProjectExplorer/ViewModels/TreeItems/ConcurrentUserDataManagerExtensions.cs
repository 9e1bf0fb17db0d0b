/*
 * Reads and writes the tree item expansion state in project user data under one fixed key. Reading
 * returns a new empty state when nothing is stored, so callers never get null.
 */
using Eldeza.Infrastructure.Model.UserData;


namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    internal static class ConcurrentUserDataManagerExtensions
    {
        /// <summary>
        /// Both methods use this key, so what SetTreeItemsState stores is what GetTreeItemsState
        /// returns.
        /// </summary>
        private const string Key = "TreeItemsState";


        public static TreeItemsState GetTreeItemsState( this IConcurrentProjectUserDataManager userDataManager )
        {
            Guard.ThrowIf.Argument.IsNull( userDataManager, nameof( userDataManager ) );

            return userDataManager.GetProjectData<TreeItemsState>( Key ) ?? new TreeItemsState();
        }


        public static void SetTreeItemsState(
            this IConcurrentProjectUserDataManager userDataManager,
            TreeItemsState treeItemsState )
        {
            Guard.ThrowIf.Argument.IsNull( treeItemsState, nameof( treeItemsState ) );

            Guard.ThrowIf.Argument.IsNull( userDataManager, nameof( userDataManager ) );

            userDataManager.SetProjectData( Key, treeItemsState );
        }
    }
}
