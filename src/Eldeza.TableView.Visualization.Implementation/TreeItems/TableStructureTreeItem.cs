/*
 * Keeps the table structure node of a table view profile tree: a list of considerable groups that
 * mirrors the node's child items, optionally followed by one content control group that has to
 * stay the last child. Adding, removing and reordering groups changes both the private list and
 * the child items, so the two keep the same relative order. The property-page settings raise
 * change notifications, and two of them also re-filter: control-element filtering re-filters this
 * node's children, and hiding empty columns re-filters every group reflection found beneath it.
 * Column reflection items read that hiding flag back when they work out their own visibility.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TemplateConfigurationTreeView;
using BasicDataStrings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    internal sealed class TableStructureTreeItem
        : TemplateConfigurationTreeViewItemBase<TableViewGroupTreeItemBase>, ITableViewStructureTreeItem
    {
        /// <summary>
        /// Holds only the considerable groups, never the content control group.
        /// AddConsiderableGroup appends here, and UpGroup/DownGroup swap entries here while moving
        /// the child item in the same direction, so this order matches the order of the groups
        /// among the child items.
        /// </summary>
        private readonly List<TableViewConsiderableGroupTreeItem> _considerableGroups = new ();
        private bool _controlElementsFiltering;
        private bool _controlElementsDuplication;
        private TableViewContentControlGroupTreeItem? _contentControlGroup;
        private int _initialCounterValue;

        private bool _hideEmptyColumnsInEditor;

        public TableStructureTreeItem(
            TableViewProfileRootTreeItem parent,
            int initialCounterValue,
            bool controlElementsFiltering,
            bool controlElementsDuplication,
            bool hideEmptyColumnsInEditor = false)
        : base(Strings.TableStructure, parent)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Parent = parent;
            _initialCounterValue = initialCounterValue;
            _controlElementsFiltering = controlElementsFiltering;
            _controlElementsDuplication = controlElementsDuplication;
            _hideEmptyColumnsInEditor = hideEmptyColumnsInEditor;
        }

        internal TableViewProfileRootTreeItem Parent { get; }

        public ReadOnlyList<TableViewConsiderableGroupTreeItem> ConsiderableGroups => _considerableGroups;

        public TableViewContentControlGroupTreeItem? ContentControlGroup
        {
            get => _contentControlGroup;
            set
            {
                // Assigning the group that is already set does nothing, so it is not added twice.
                if (ReferenceEquals(_contentControlGroup, value))
                {
                    return;
                }

                // The new group is added before the old one is removed, so it ends up last.
                // Example: items [G1, G2, C_old], set C_new: [G1, G2, C_old, C_new], then the
                // removal gives [G1, G2, C_new]. Setting null only removes the old group.
                if (value != null)
                {
                    // cannot insert (only add) since the content control group MUST BE the last
                    AddItem(value);
                }

                if (_contentControlGroup != null)
                {
                    Remove(_contentControlGroup);
                }

                _contentControlGroup = value;
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.GlobalCounterInitialValue), typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.GlobalCounter), typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.GlobalCounterInitialValueDescription),
            typeof(BasicDataStrings))]
        public int InitialCounterValue
        {
            get => _initialCounterValue;
            set
            {
                // Every assignment raises the change notification, even when the value is
                // unchanged; no filtering depends on this value.
                _initialCounterValue = value;
                OnPropertyChanged();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.ControlElementsFiltering),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.TableViewContentControl),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.ControlElementsFilteringDescription),
            typeof(BasicDataStrings))]
        public bool ControlElementsFiltering
        {
            get => _controlElementsFiltering;
            set
            {
                // The same value returns early, so children are not re-filtered for nothing.
                if (_controlElementsFiltering == value)
                {
                    return;
                }

                _controlElementsFiltering = value;
                OnPropertyChanged();
                ApplyCurrentFilterToChildren();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.ControlElementsDuplication),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.TableViewContentControl),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.ControlElementsDuplicationDescription),
            typeof(BasicDataStrings))]
        public bool ControlElementsDuplication
        {
            get => _controlElementsDuplication;
            set
            {
                // Like InitialCounterValue, this raises a notification on every assignment and
                // triggers no re-filtering.
                _controlElementsDuplication = value;
                OnPropertyChanged();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.HideEmptyColumnsInEditor),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnsProperties),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.HideEmptyColumnsInEditorDescription),
            typeof(BasicDataStrings))]
        public bool HideEmptyColumnsInEditor
        {
            get => _hideEmptyColumnsInEditor;
            set
            {
                if (_hideEmptyColumnsInEditor == value)
                {
                    return;
                }

                _hideEmptyColumnsInEditor = value;
                OnPropertyChanged();
                // Walks the descendants in pre-order and re-filters each group reflection. Their
                // column reflections then re-evaluate IsVisible, which reads this flag.
                this.TraverseInnerTreeItemsPreOrdering<TableViewGroupReflectionTreeItem>(groupReflection =>
                {
                    groupReflection.ApplyCurrentFilterToChildren();
                });
            }
        }

        public void AddConsiderableGroup(TableViewConsiderableGroupTreeItem considerableGroup)
        {
            Guard.ThrowIf.Argument.IsNull(considerableGroup, nameof(considerableGroup));

            // The list is updated first, so ConsiderableGroups already contains the group when the
            // child item is added.
            _considerableGroups.Add(considerableGroup);

            // With no content control group, the new group is simply appended to the child items.
            if (ContentControlGroup == null)
            {
                AddItem(considerableGroup);
            }
            else
            {
                // The content control group is the last child, so the new group goes just before
                // it. Example: items [G1, C], Insert(1, G2) gives [G1, G2, C].
                Insert(Items.Count - 1, considerableGroup);
            }
        }

        public void RemoveConsiderableGroup(TableViewConsiderableGroupTreeItem considerableGroup)
        {
            Guard.ThrowIf.Argument.IsNull(considerableGroup, nameof(considerableGroup));

            // The group is removed from the list and from the child items. List.Remove leaves the
            // list unchanged if the group is not in it.
            _considerableGroups.Remove(considerableGroup);

            Remove(considerableGroup);
        }

        public void UpGroup(TableViewConsiderableGroupTreeItem considerableGroup)
        {
            Guard.ThrowIf.Argument.IsNull(considerableGroup, nameof(considerableGroup));

            var index = _considerableGroups.IndexOf(considerableGroup);

            // Fails for a group that was never added through AddConsiderableGroup or was already
            // removed.
            Guard.ThrowIf.Invariant.Failed(index != -1, "Considerable group doesn't exist");

            // The first group cannot move up, so this is a no-op.
            if (index == 0)
            {
                return;
            }

            // Example: the list is [A, B, C] and UpGroup(C) runs. Index 2 is swapped with 1,
            // giving [A, C, B], and MoveUp shifts the child item C up by one to match.
            _considerableGroups.Swap(index, index - 1);

            MoveUp(considerableGroup);
        }

        public void DownGroup(TableViewConsiderableGroupTreeItem considerableGroup)
        {
            Guard.ThrowIf.Argument.IsNull(considerableGroup, nameof(considerableGroup));

            var index = _considerableGroups.IndexOf(considerableGroup);

            Guard.ThrowIf.Invariant.Failed(index != -1, "Considerable group doesn't exist");

            // The last group cannot move down. This also keeps it from swapping places with the
            // content control group that follows it among the child items.
            if (index == _considerableGroups.Count - 1)
            {
                return;
            }

            _considerableGroups.Swap(index, index + 1);

            MoveDown(considerableGroup);
        }
    }
}
