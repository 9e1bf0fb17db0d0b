/*
 * Pastes a copied instance filter under a graphical layout instance node by creating a fresh child
 * through the tree controller and cloning the source into it. CanPasteIn accepts only
 * InstanceFilterTreeItem sources and ignores the destination. PasteInTreeItem re-checks this and
 * returns quietly when it fails. Every successful paste adds a new child, so pasting the same
 * filter twice leaves two instance filters.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard
{
    using Eldeza.Clipboard;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
    using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
    using Prisarix.Common.Guard;

    /// <summary>
    /// Paster for pasting instance filter tree items in <see cref="GraphicalLayoutInstanceTreeItem"/> items.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class DwgViewTemplateGraphicalLayoutTreeItemPaster :
        DwgViewTemplateTreeItemPasterBase<GraphicalLayoutInstanceTreeItem>
    {
        /// <summary>
        /// Creates the child instance filter that receives the pasted data.
        /// </summary>
        private readonly IDwgViewTemplateTreeController _treeController;
        private readonly IDwgViewTemplateTreeItemCloner _itemCloner;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DwgViewTemplateGraphicalLayoutTreeItemPaster(IConcurrentCustomClipboard clipboard,
            IDwgViewTemplateTreeController treeController, IDwgViewTemplateTreeItemCloner itemCloner, IDwgViewTemplateSerializationContextProvider serializationContextProvider)
            : base(clipboard, serializationContextProvider)
        {
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(itemCloner, nameof(itemCloner));
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));

            _treeController = treeController;
            _itemCloner = itemCloner;
        }

        /// <summary>
        /// The destination is not inspected, so any graphical layout item accepts an instance
        /// filter source.
        /// </summary>
        protected override bool CanPasteIn(GraphicalLayoutInstanceTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

            return sourceTreeItem is InstanceFilterTreeItem;
        }

        protected override void PasteInTreeItem(GraphicalLayoutInstanceTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));

            // The type pattern also binds sourceInstanceFilter for the clone below; after a true
            // CanPasteIn it always matches.
            if (!CanPasteIn(destinationTreeItem, sourceTreeItem) ||
                sourceTreeItem is not InstanceFilterTreeItem sourceInstanceFilter)
            {
                return;
            }

            // The child is created first because the cloner takes an existing destination item and
            // copies the source into it.
            var newInstanceFilter = AddInstanceFilterTo(destinationTreeItem);
            _itemCloner.CloneInstanceFilterTreeItem(newInstanceFilter, sourceInstanceFilter);
        }

        /// <summary>
        /// Thin wrapper that delegates creation of the new child to the tree controller and returns
        /// it for cloning.
        /// </summary>
        private InstanceFilterTreeItem AddInstanceFilterTo(GraphicalLayoutInstanceTreeItem destinationGraphicalLayoutItem)
        {
            return _treeController.AddInstanceFilterTo(destinationGraphicalLayoutItem);
        }
    }
}
