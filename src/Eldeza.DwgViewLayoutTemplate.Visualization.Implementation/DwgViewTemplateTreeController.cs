/*
 * Manages edits to a view template tree and converts between the tree and a ViewDesignTemplate by
 * delegating to the tree factory and the extractor. Each edit has a Can… query that checks the
 * item's concrete type, and the matching action checks that query again before it changes
 * anything. Some actions throw when the check fails, while others return quietly. Adding a layout
 * instance also adds an instance filter. That filter is filled with obligatory and forbidden
 * family filters for the layout kind, using the constraints provider and the current facade data.
 * Moving an item is handled entirely by the item's parent.
 */
using System;
using System.Linq;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation
{
    [Eldeza.Core.Container.Attributes.InstancePerRequest(typeof (IProjectLifetimeTag))]
    internal sealed class DwgViewTemplateTreeController : IDwgViewTemplateTreeController
    {
        /// <summary>
        /// Creates the layout and instance filter nodes and attaches them under the parent it is
        /// given.
        /// </summary>
        private readonly IConcurrentDwgViewTemplateItemsFactory _itemsFactory;

        private readonly IDwgViewTemplateTreeFactory _treeFactory;

        /// <summary>
        /// Gives the obligatory and forbidden facade ids for each GraphicalLayoutKind, used to fill
        /// a layout's first instance filter.
        /// </summary>
        private readonly IConcurrentGraphicalLayoutConstraintsProvider _constraintsProvider;

        private readonly IDwgViewTemplateFromTreeExtractor _treeToTemplateConverter;

        /// <summary>
        /// Asked for fresh facade data on each facade id in CreateNewFamilyFiltersSubtrees rather
        /// than once per call.
        /// </summary>
        private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;

        /// <summary>
        /// Used only by the parameterless AddFamilyFilterTo overload, where the user picks the
        /// facade.
        /// </summary>
        private readonly IFamilyFacadeSelector _familyFacadeSelector;

        public DwgViewTemplateTreeController(IConcurrentDwgViewTemplateItemsFactory itemsFactory,
            IConcurrentGraphicalLayoutConstraintsProvider constraintsProvider,
            IDwgViewTemplateFromTreeExtractor treeToTemplateConverter,
            IDwgViewTemplateTreeFactory treeFactory,
            IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider,
            IFamilyFacadeSelector familyFacadeSelector)
        {
            // All six dependencies are checked before any field is assigned, so a null argument
            // throws before construction completes.
            Guard.ThrowIf.Argument.IsNull(familyFacadeSelector, nameof(familyFacadeSelector));
            Guard.ThrowIf.Argument.IsNull(treeToTemplateConverter, nameof(treeToTemplateConverter));
            Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider, nameof(actualFamilyFacadesDataProvider));
            Guard.ThrowIf.Argument.IsNull(treeFactory, nameof(treeFactory));
            Guard.ThrowIf.Argument.IsNull(constraintsProvider, nameof(constraintsProvider));
            Guard.ThrowIf.Argument.IsNull(itemsFactory, nameof(itemsFactory));
            _itemsFactory = itemsFactory;
            _constraintsProvider = constraintsProvider;
            _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
            _familyFacadeSelector = familyFacadeSelector;
            _treeToTemplateConverter = treeToTemplateConverter;
            _treeFactory = treeFactory;
        }

        public DwgViewTemplateRootTreeItem BuildTree(ViewDesignTemplate template)
        {
            Guard.ThrowIf.Argument.IsNull(template, nameof(template));

            // The factory builds the whole subtree, including all nested filter items, from the
            // template.
            return _treeFactory.CreateRootItemSubtree(template);
        }

        public ViewDesignTemplate ExtractTemplate(DwgViewTemplateRootTreeItem root)
        {
            Guard.ThrowIf.Argument.IsNull(root, nameof(root));

            // Reverse of BuildTree: reads the current tree state back into a template object.
            return _treeToTemplateConverter.Extract(root);
        }

        public bool CanAddGraphicalLayoutInstanceTo(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // Layout instances may only be placed directly under the root item.
            return item is DwgViewTemplateRootTreeItem;
        }

        public void AddGraphicalLayoutInstanceTo(IDwgViewTemplateTreeItem item, string name, GraphicalLayoutKind kind)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Both conditions test the same type; the pattern match also supplies the typed root
            // variable.
            if (!CanAddGraphicalLayoutInstanceTo(item) || !(item is DwgViewTemplateRootTreeItem root))
                throw new InvalidOperationException("Can't add graphical layout instance");

            GraphicalLayoutInstanceTreeItem layoutItem =
                _itemsFactory.CreateGraphicalLayoutItem(root, name, kind, null, null);
            // A new layout item always gets an instance filter at once. This cannot throw, because
            // CanAddInstanceFilterTo accepts any GraphicalLayoutInstanceTreeItem. The returned
            // filter is not needed here.
            AddInstanceFilterTo(layoutItem);
        }

        public bool CanRemoveGraphicalLayoutInstance(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            return item is GraphicalLayoutInstanceTreeItem;
        }

        public void RemoveGraphicalLayoutInstance(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            if (!CanRemoveGraphicalLayoutInstance(item) ||
                !(item is GraphicalLayoutInstanceTreeItem layoutItem))
                throw new InvalidOperationException("Can't remove graphical layout instance");

            // Removal goes through the parent, which must be the root. GetParentOrThrow throws if
            // it is not.
            DwgViewTemplateRootTreeItem root = layoutItem.GetParentOrThrow<DwgViewTemplateRootTreeItem>();
            root.Remove(layoutItem);
        }

        public bool CanAddInstanceFilterTo(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // A property filter accepts an instance filter only when it is a linked object
            // property with no children. This keeps it to at most one; the one-child case is
            // covered by CanReplaceInstanceFilterIn.
            return item switch
            {
                GraphicalLayoutInstanceTreeItem => true,
                PropertyFilterTreeItem { IsLinkedObjectProperty: true, Items.Count: 0 } => true,
                _ => false
            };
        }

        public bool CanReplaceInstanceFilterIn(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            return item is PropertyFilterTreeItem { IsLinkedObjectProperty: true, Items.Count: 1 };
        }

        public InstanceFilterTreeItem AddInstanceFilterTo(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            if (!CanAddInstanceFilterTo(item))
            {
                throw new InvalidOperationException("Can't add instance filter");
            }

            // The default arm cannot be reached after the Can check, because only these two types
            // pass it.
            return item switch
            {
                GraphicalLayoutInstanceTreeItem graphicalLayoutItem => AddInstanceFilterToGraphicalLayoutItem(
                    graphicalLayoutItem),
                PropertyFilterTreeItem propertyFilterTreeItem => AddInstanceFilterToPropertyFilterItem(
                    propertyFilterTreeItem),
                _ => throw new InvalidOperationException("Can't add instance filter")
            };
        }

        private InstanceFilterTreeItem AddInstanceFilterToGraphicalLayoutItem(GraphicalLayoutInstanceTreeItem graphicalLayoutItem)
        {
            // Both constraint lists depend only on the layout kind, not on anything already in the
            // tree.
            ConstantList<FamilyFacadeId> obligatoryFacades =
                _constraintsProvider.GetObligatoryFacades(graphicalLayoutItem.GraphicalLayoutKind);
            ConstantList<FamilyFacadeId> forbiddenFacades =
                _constraintsProvider.GetForbiddenFacades(graphicalLayoutItem.GraphicalLayoutKind);

            InstanceFilterTreeItem instanceFilterItem =
                _itemsFactory.CreateInstanceFilterItem(graphicalLayoutItem, null, null);

            // Obligatory facades are created before forbidden ones. A facade id with no current
            // data throws part way through, leaving the filters already created in place.
            CreateNewFamilyFiltersSubtrees(instanceFilterItem, obligatoryFacades, FilterRequirement.Obligatory);
            CreateNewFamilyFiltersSubtrees(instanceFilterItem, forbiddenFacades, FilterRequirement.Forbidden);

            return instanceFilterItem;
        }

        private InstanceFilterTreeItem AddInstanceFilterToPropertyFilterItem(
            PropertyFilterTreeItem propertyFilterTreeItem)
        {
            // Unlike a layout's instance filter, one under a property filter starts empty and gets
            // no obligatory or forbidden family filters.
            return _itemsFactory.CreateInstanceFilterItem(propertyFilterTreeItem, null, null);
        }

        public bool CanAddFamilyFilterTo(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            return item is InstanceFilterTreeItem;
        }

        /// <summary>
        /// Overload for when the caller already has the facade data; it throws if the item is not
        /// an instance filter.
        /// </summary>
        public FamilyFilterTreeItemBase AddFamilyFilterTo(IDwgViewTemplateTreeItem item, IFamilyFacadeData facadeData)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            if (CanAddFamilyFilterTo(item))
            {
                if (item is InstanceFilterTreeItem instanceFilterItem)
                    return _treeFactory.CreateNewFamilyFilterSubtree(instanceFilterItem,
                        facadeData, FilterRequirement.NotRequired);
            }

            throw new InvalidOperationException("Can't add family filter");
        }

        /// <summary>
        /// Interactive overload: it does nothing when the item is not an instance filter or the
        /// user cancels the selection.
        /// </summary>
        public void AddFamilyFilterTo(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            if (CanAddFamilyFilterTo(item))
            {
                if (item is InstanceFilterTreeItem instanceFilterItem
                    && _familyFacadeSelector.TrySelect(out IFamilyFacadeData? data))
                {
                    _treeFactory.CreateNewFamilyFilterSubtree(instanceFilterItem, data, FilterRequirement.NotRequired);
                }
            }
        }

        public bool CanRemoveInstanceFilter(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            if (!(item is InstanceFilterTreeItem instanceFilterItem))
            {
                return false;
            }

            // The cast reaches TryGetParent. An instance filter without a parent is never
            // removable.
            if (!(((ITemplateConfigurationTreeViewItem)item).TryGetParent(out var parentItem)))
            {
                return false;
            }

            switch (parentItem)
            {
                case GraphicalLayoutInstanceTreeItem layoutItem:
                    // A layout with two or more instance filters may lose any one of them. If it
                    // has only one, that filter is removable only when every family filter under
                    // it is user-defined. An empty filter also passes, because All is true on an
                    // empty sequence. For example, a sole filter holding one obligatory,
                    // non-user-defined family filter stays in place.
                    return layoutItem.Items.Count > 1 ||
                           instanceFilterItem.TypedChildren.All(familyFilterItem => familyFilterItem.UserDefined);
                case PropertyFilterTreeItem:
                    // An instance filter under a property filter can always be removed, since the
                    // property filter may hold none.
                    return true;
            }

            return false;
        }

        public void RemoveInstanceFilter(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Unlike the add methods, removing an item that fails the check returns quietly
            // instead of throwing.
            if (!CanRemoveInstanceFilter(item) || !(item is InstanceFilterTreeItem instanceFilterItem))
                return;

            ITemplateConfigurationTreeViewItem? parentItem;
            if (!(((ITemplateConfigurationTreeViewItem)item).TryGetParent(out parentItem)))
                return;

            // Remove is called on the parent's concrete type, because TryGetParent only gives the
            // interface.
            switch (parentItem)
            {
                case GraphicalLayoutInstanceTreeItem grandparentLayoutTreeItem:
                    grandparentLayoutTreeItem.Remove(instanceFilterItem);
                    break;
                case PropertyFilterTreeItem grandparentPropertyTreeItem:
                    grandparentPropertyTreeItem.Remove(instanceFilterItem);
                    break;
            }
        }

        public bool CanRemoveFamilyFilter(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            if (!(item is FamilyFilterTreeItemBase familyFilterItem))
            {
                return false;
            }

            // Only family filters marked UserDefined may be removed; others stay for as long as
            // their instance filter exists.
            return familyFilterItem.UserDefined;
        }

        public void RemoveFamilyFilter(IDwgViewTemplateTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            if (CanRemoveFamilyFilter(item))
            {
                if (item is FamilyFilterTreeItemBase familyFilterItem)
                {
                    InstanceFilterTreeItem? parentItem =
                        familyFilterItem.GetParentOrThrow<InstanceFilterTreeItem>();
                    parentItem.Remove(familyFilterItem);
                }
            }
        }

        public bool CanMoveUp(IDwgViewTemplateMovableTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The parent owns the order of its children, so both the check and the move go through
            // it.
            return item.Parent.CanMoveUp(item);
        }

        public void MoveUp(IDwgViewTemplateMovableTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // This method does not check CanMoveUp itself, so callers are expected to check it
            // first; the same applies to MoveDown.
            item.Parent.MoveUp(item);
        }

        public bool CanMoveDown(IDwgViewTemplateMovableTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            return item.Parent.CanMoveDown(item);
        }

        public void MoveDown(IDwgViewTemplateMovableTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            item.Parent.MoveDown(item);
        }

        private void CreateNewFamilyFiltersSubtrees(InstanceFilterTreeItem instanceFilterItem, ConstantList<FamilyFacadeId> requiredFacades, FilterRequirement requirement)
        {
            // An empty constraint list adds nothing.
            foreach (FamilyFacadeId facadeId in requiredFacades)
            {
                // Facade data is looked up again for every id. An id with no data is treated as an
                // invalid constraint and throws.
                if (!_actualFamilyFacadesDataProvider.GetActualFamilyFacadesData().TryGetFacadeData(facadeId, out IFamilyFacadeData? facadeData))
                {
                    throw new ArgumentException("Facade data of obligatory or forbidden facade doesn't exist");
                }
                _treeFactory.CreateNewFamilyFilterSubtree(instanceFilterItem, facadeData, requirement);
            }
        }
    }
}
