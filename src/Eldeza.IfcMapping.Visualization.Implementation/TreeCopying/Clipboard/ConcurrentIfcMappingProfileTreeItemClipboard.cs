/*
 * Binds the generic concurrent tree item clipboard to mapping profile tree items and their
 * copyable form. The shared clipboard and the list of pasters go straight to the base class, which
 * holds the copy and paste behaviour, and this type adds only the argument guards.
 */
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard
{
    using System.Collections.Generic;

    using Eldeza.Clipboard;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.IfcMapping.Visualization.TreeItems;
    using Eldeza.TemplateConfigurationTreeView.CopyPaste;

    /// <summary>
    /// Implements <see cref="IConcurrentIfcMappingProfileTreeItemClipboard"/> using clipboard data storage
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcMappingProfileTreeItemClipboard : ConcurrentTreeItemClipboard<IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem>, IConcurrentIfcMappingProfileTreeItemClipboard
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clipboard">an instance of <see cref="IConcurrentCustomClipboard"/></param>
        /// <param name="treeItemPasters">a collection of <see cref="IIfcMappingProfileTreeItemPaster"/></param>
        public ConcurrentIfcMappingProfileTreeItemClipboard(
            IConcurrentCustomClipboard clipboard,
            IReadOnlyList<IIfcMappingProfileTreeItemPaster> treeItemPasters)
            : base(clipboard, treeItemPasters)
        {
            // These guards run only after the base constructor has already received both
            // arguments, because C# runs the base call before this body.
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(treeItemPasters, nameof(treeItemPasters));
        }
    }
}
