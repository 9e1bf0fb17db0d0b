/*
 * Pastes into an existing property filter node from two kinds of source. A property filter source
 * is cloned straight onto the destination, but CanPasteIn only admits it when both share the same
 * PropertyId. An instance filter source goes into the destination's child instance filter,
 * provided the controller allows adding or replacing one. That child is reused when
 * TryGetChildFilter finds it and is otherwise created through the tree controller. Any other
 * source is refused by CanPasteIn and ignored by PasteInTreeItem.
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
    /// Paster for pasting tree items into <see cref="PropertyFilterTreeItem"/> items.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class DwgViewTemplatePropertyFilterTreeItemPaster :
        DwgViewTemplateTreeItemPasterBase<PropertyFilterTreeItem>
    {
        /// <summary>
        /// Answers whether an instance filter may be added or replaced under a property filter, and
        /// creates one when needed.
        /// </summary>
        private readonly IDwgViewTemplateTreeController _treeController;
        private readonly IDwgViewTemplateTreeItemCloner _cloner;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DwgViewTemplatePropertyFilterTreeItemPaster(IDwgViewTemplateTreeItemCloner itemCloner,
            IConcurrentCustomClipboard clipboard, IDwgViewTemplateSerializationContextProvider serializationContextProvider,
            IDwgViewTemplateTreeController treeController)
            : base(clipboard, serializationContextProvider)
        {
            
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(itemCloner, nameof(itemCloner));

            _cloner = itemCloner;
            _treeController = treeController;
        }

        protected override bool CanPasteIn(PropertyFilterTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));

            // Example: a destination with PropertyId 3 and a property filter source with
            // PropertyId 4 gives false. The instance filter branch asks only the controller and
            // never looks at the source's content.
            return sourceTreeItem switch
            {
                PropertyFilterTreeItem propertyFilter => destinationTreeItem.PropertyId == propertyFilter.PropertyId,
                InstanceFilterTreeItem => CanAddOrReplaceInstanceFilter(destinationTreeItem),
                _ => false
            };
        }

        protected override void PasteInTreeItem(PropertyFilterTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));

            switch (sourceTreeItem)
            {
                case PropertyFilterTreeItem propertyFilter:
                    // The PropertyId match is tested in CanPasteIn, not here.
                    _cloner.ClonePropertyFilterTreeItem(destinationTreeItem, propertyFilter);
                    break;

                case InstanceFilterTreeItem instanceFilter:
                    // This method checks the controller rule again itself, so it does nothing when
                    // called for a destination that the controller refuses.
                    TryPasteInstanceFilterTreeItem(destinationTreeItem, instanceFilter);
                    break;
                default:
                    return;
            }
        }

        private void TryPasteInstanceFilterTreeItem(PropertyFilterTreeItem destinationTreeItem, InstanceFilterTreeItem sourceInstanceFilterItem)
        {
            if (!CanAddOrReplaceInstanceFilter(destinationTreeItem))
            {
                return;
            }

            // An existing child is overwritten rather than duplicated; a new one is added only
            // when there is none.
            if (!destinationTreeItem.TryGetChildFilter(out var childInstanceFilter))
            {
                childInstanceFilter = _treeController.AddInstanceFilterTo(destinationTreeItem);
            }

            _cloner.CloneInstanceFilterTreeItem(childInstanceFilter, sourceInstanceFilterItem);
        }

        /// <summary>
        /// True when either controller check passes. CanPasteIn and TryPasteInstanceFilterTreeItem
        /// both rely on this method, so the two apply the same rule.
        /// </summary>
        private bool CanAddOrReplaceInstanceFilter(PropertyFilterTreeItem destinationTreeItem)
        {
            return _treeController.CanAddInstanceFilterTo(destinationTreeItem) ||
                 _treeController.CanReplaceInstanceFilterIn(destinationTreeItem);
        }
    }
}
