/*
 * Configures how one column's value is produced inside a group reflection. The settings are a
 * mask, a default text for absent properties, a join type, sorting, a summation kind, a separator
 * and a post-summation mask. The displayed name is the column name followed by an italic rendering
 * of the mask, and UpdateName rebuilds it whenever the column name, mask or join type changes.
 * Changes to the mask or join type also ask the parent group to re-filter its children. That is
 * needed because IsVisible hides empty columns when the enclosing table structure node's
 * HideEmptyColumnsInEditor flag is set. The visibility properties hide editors that do not apply
 * to the current join type, and validation is handed to the injected validator.
 */
using System;
using System.Drawing;
using System.Globalization;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using BasicDataStrings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    internal sealed class TableViewColumnReflectionTreeItem
        : TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>, ITableViewTreeItem
    {
        private readonly IConcurrentTreeItemValidator _validator;
        private readonly ITableViewReflectionMaskConverter _maskConverter;
        private string _columnName;
        /// <summary>
        /// Wraps the mask together with a reference to the item that owns it. Both the constructor
        /// and the setter point that reference at this item.
        /// </summary>
        private ReflectionMaskOfTreeItem _maskOfTreeItem;
        private JoinType _joinType;
        private string _defaultValueForAbsentProperties = string.Empty;
        private SortingType _sortingType;
        private SummationKind _summationKind;
        private string _separator = string.Empty;
        private PostSummationMaskOfTreeItem _postSummationMask;

        public TableViewColumnReflectionTreeItem(
            IConcurrentTreeItemValidator validator,
            ITableViewReflectionMaskConverter maskConverter,
            string columnName,
            Bitmap columnIcon,
            InstanceId id,
            TableViewGroupReflectionTreeItem parent,
            TableViewReflectionMask? mask = null,
            TableViewPostSummationMask? postSummationMask = null)
            : base(columnName, parent)
        {
            Guard.ThrowIf.Argument.IsNull(columnIcon, nameof(columnIcon));
            Guard.ThrowIf.Argument.IsNull(maskConverter, nameof(maskConverter));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(columnName, nameof(columnName));

            _validator = validator;
            _maskConverter = maskConverter;
            // A null mask becomes TableViewReflectionMask.Empty, so later code reads
            // MaskOfTreeItem.Mask without null checks. The same applies to the post-summation mask
            // below.
            _maskOfTreeItem = new(mask ?? TableViewReflectionMask.Empty, this);
            Id = id;
            Parent = parent;
            _postSummationMask = new(postSummationMask ?? TableViewPostSummationMask.Empty, this);
            // The summation kind starts out equal to the kind stored in the post-summation mask.
            // From then on, the SummationKind setter keeps the two in step.
            _summationKind = _postSummationMask.PostSummationMask.SummationKind;
            _columnName = columnName;
            Icon = columnIcon; 
            // Runs last because it reads ColumnName, JoinType, MaskOfTreeItem and the converter,
            // all of which must be assigned first.
            UpdateName();
        }

        public InstanceId Id { get; }

        public string ColumnName
        {
            get => _columnName;
            set
            { 
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                // Only the displayed name is rebuilt; this setter raises no property change.
                _columnName = value;
                UpdateName();
            }
        }

        public TableViewGroupReflectionTreeItem Parent { get; }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.Mask), typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Mask), typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.MaskDescription), typeof(BasicDataStrings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(MaskOfTreeItemVisibility))]
        public ReflectionMaskOfTreeItem MaskOfTreeItem
        {
            get => _maskOfTreeItem;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                // Record equality returns early for an equal mask, so no needless rename or
                // re-filter happens.
                if (_maskOfTreeItem == value)
                {
                    return;
                }

                // The copy points TreeItem back at this item, even if the assigned value was built
                // for another item.
                _maskOfTreeItem = value with { TreeItem = this };
                UpdateName();
                OnPropertyChanged();
                // Re-filtering is needed because a blank mask makes the column empty, and empty
                // columns may be hidden.
                Parent.ApplyCurrentFilterToChildren();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.DefaultValueForAbsentProperties),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Mask), typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.DefaultValuePropertyDescription), typeof(BasicDataStrings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(DefaultValueForAbsentPropertiesVisibility))]
        public string DefaultValueForAbsentProperties
        {
            get => _defaultValueForAbsentProperties;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _defaultValueForAbsentProperties = value;
                OnPropertyChanged();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.JoinType),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Grouping),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.JoinTypeDescription),
            typeof(BasicDataStrings))]
        public JoinType JoinType
        {
            get => _joinType;
            set
            {
                if (_joinType == value)
                {
                    return;
                }

                _joinType = value;
                // The join type changes both the displayed mask text (Count shows the Count text)
                // and IsEmpty, so the name is rebuilt and the parent re-filters.
                UpdateName();
                OnPropertyChanged();
                Parent.ApplyCurrentFilterToChildren();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.Sorting),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Sorting),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.SortingDescription),
            typeof(BasicDataStrings))]
        public SortingType SortingType
        {
            get => _sortingType;
            set
            {
                _sortingType = value;
                OnPropertyChanged();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.SummationKind),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Grouping),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.SummationKindDescription),
            typeof(BasicDataStrings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(SummationKindVisibility))]
        public SummationKind SummationKind
        {
            get => _summationKind;
            set
            {
                _summationKind = value;
                // Rebuilds the post-summation mask with the same mask text, counter ids and owning
                // item but the new kind. Assigning through the property raises a PostSummationMask
                // change, which is one of the names that triggers revalidation.
                PostSummationMask = new(
                    new((PostSummationMask).PostSummationMask.Mask, PostSummationMask.PostSummationMask.CounterIds, value), PostSummationMask.TreeItem);
                OnPropertyChanged();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.Separator),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Grouping),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.SeparatorDescription),
            typeof(BasicDataStrings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(SeparatorVisibility))]
        public string Separator
        {
            get => _separator;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _separator = value;
                OnPropertyChanged();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.PostsummationMask),
            typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.Grouping),
            typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.PostsummationMaskDescription),
            typeof(BasicDataStrings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(PostSummationMaskVisibility))]
        public PostSummationMaskOfTreeItem PostSummationMask
        {
            get => _postSummationMask;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _postSummationMask = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The mask and the default value have no use when the join type is Count.
        /// </summary>
        public bool MaskOfTreeItemVisibility => JoinType != JoinType.Count;
        public bool DefaultValueForAbsentPropertiesVisibility => JoinType != JoinType.Count;
        /// <summary>
        /// The post-summation mask and the summation kind are shown only for Sum. The separator
        /// additionally needs the Text summation kind.
        /// </summary>
        public bool PostSummationMaskVisibility => JoinType == JoinType.Sum;
        public bool SummationKindVisibility => JoinType == JoinType.Sum;
        public bool SeparatorVisibility => JoinType == JoinType.Sum && SummationKind == SummationKind.Text;

        /// <summary>
        /// A Count column is never empty. Any other join type is empty when the mask text is null
        /// or whitespace, for example a mask of "  " with OutputTheValue.
        /// </summary>
        private bool IsEmpty => JoinType != JoinType.Count && string.IsNullOrWhiteSpace(MaskOfTreeItem.Mask.Mask);

        public InstanceId Column { get; internal init; }

        /// <summary>
        /// The column is hidden only when the nearest table structure node hides empty columns and
        /// this column is empty. It throws if no such ancestor exists.
        /// </summary>
        public override bool IsVisible =>
            !Parent.GetSelfOrClosestParentOrThrow<TableStructureTreeItem>().HideEmptyColumnsInEditor || !IsEmpty;

        /// <summary>
        /// True only when every setting matches its default. The default value is compared with the
        /// PropertyIsAbsent resource text, not with the field's empty initial value.
        /// </summary>
        public bool IsDefault() 
            => MaskOfTreeItem.Mask.Equals(TableViewReflectionMask.Empty) &&
               string.Equals(DefaultValueForAbsentProperties, Strings.PropertyIsAbsent, StringComparison.Ordinal) &&
               JoinType == JoinType.OutputTheValue && SortingType == SortingType.None && string.IsNullOrEmpty(Separator) &&
               PostSummationMask.PostSummationMask.Equals(TableViewPostSummationMask.Empty);

        public override void CheckForOwnErrors()
        {
            // The validator fills in the error text. A passing check clears OwnError to null.
            OwnError = _validator.DoesReflectionHaveErrors(this, out var error) ? error : null;
        }

        protected override void CheckChangedPropertyForErrors(string changedPropertyName)
        {
            Guard.ThrowIf.Argument.IsNull(changedPropertyName, nameof(changedPropertyName));

            // Only these names revalidate. A SummationKind change still revalidates through the
            // PostSummationMask notification it raises, while SortingType and ColumnName changes
            // do not.
            if (changedPropertyName is nameof(PostSummationMask)
                or nameof(JoinType)
                or nameof(MaskOfTreeItem)
                or nameof(DefaultValueForAbsentProperties)
                or nameof(Separator))
            {
                CheckForOwnErrors();
            }
        }
        private void UpdateName()
        {
            // Count shows the Count resource text, a blank mask shows nothing, and any other mask
            // is turned into a string by the converter using the current culture.
            var maskForDisplaying = JoinType == JoinType.Count
                ? BasicDataStrings.Count
                : string.IsNullOrWhiteSpace(MaskOfTreeItem.Mask.Mask)
                    ? string.Empty
                    : (string)_maskConverter.Convert(MaskOfTreeItem, typeof(string), null, CultureInfo.CurrentCulture);

            var formattedTextBuilder = TextFormatter.CreateBuilder();
            formattedTextBuilder.AppendText(ColumnName);
            // When nothing is shown for the mask, the name is just the column name with no
            // trailing gap.
            if (!string.IsNullOrEmpty(maskForDisplaying))
            {
                // Five spaces separate the column name from the italic mask text.
                formattedTextBuilder.AppendItalic("     " + maskForDisplaying);
            }

            Name = formattedTextBuilder.Build();
        }
    }
}
