/*
 * Represents one column of a table shape: its name, width and display mode, all edited in the
 * property page. The icon is computed from the display mode each time it is read, and a
 * display-mode change raises a notification for the icon too. Renaming a column makes every column
 * under the same parent recheck its errors through the injected validator, so results that depend
 * on sibling columns are recomputed.
 */
using System.Drawing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using BasicDataStrings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    internal sealed class TableViewColumnTreeItem
        : TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>, ITableViewColumnTreeItem
    {
        private readonly TableShapeTreeItem _parent;
        private readonly IConcurrentTreeItemValidator _validator;
        private string _columnName;
        /// <summary>
        /// Width starts at PositiveScalar.MinValue until it is assigned.
        /// </summary>
        private PositiveScalar _width = PositiveScalar.MinValue;
        private ColumnDisplayMode _displayMode;

        public TableViewColumnTreeItem(
            IConcurrentTreeItemValidator validator,
            string columnName,
            InstanceId id,
            TableShapeTreeItem parent)
            : base(columnName, parent)
        {
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(columnName, nameof(columnName));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            _columnName = columnName;
            _validator = validator;
            _parent = parent;
            Id = id;
        }

        /// <summary>
        /// The icon is never stored. It is derived from DisplayMode on every read, so the Icon
        /// notification is all a view needs to refresh it.
        /// </summary>
        public override Bitmap? Icon => GetIcon(DisplayMode);

        public static Bitmap GetIcon(ColumnDisplayMode displayMode)
        {
            // Only DisplayInTableViewAndDocument gets the filled square; every other mode falls
            // through to the empty square.
            return displayMode switch
            {
                ColumnDisplayMode.DisplayInTableViewAndDocument => Resources.Images.Square,
                _ => Resources.Images.EmptySquare
            };
        }

        public ITemplateConfigurationTreeViewItem Parent => _parent;

        public InstanceId Id { get; }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnName), typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnProperties), typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnNameDescription), typeof(BasicDataStrings))]
        public string ColumnName
        {
            get => _columnName;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _columnName = value;
                OnPropertyChanged();
                // The tree name is replaced with the plain, unformatted column name after the
                // property change is raised.
                Name = new FormattedText(_columnName);
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnWidth), typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnProperties), typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnWidthDescription), typeof(BasicDataStrings))]
        public PositiveScalar Width
        {
            get => _width;
            set
            {
                // Any PositiveScalar is accepted and a notification is raised on every assignment;
                // this property has no validation hook here.
                _width = value;
                OnPropertyChanged();
            }
        }

        [NameFromResourceInPropertyPage(nameof(BasicDataStrings.DisplayMode), typeof(BasicDataStrings))]
        [CategoryFromResourceInPropertyPage(nameof(BasicDataStrings.ColumnProperties), typeof(BasicDataStrings))]
        [ClarificationFromResourceInPropertyPage(nameof(BasicDataStrings.DisplayModeDescription), typeof(BasicDataStrings))]
        public ColumnDisplayMode DisplayMode
        {
            get => _displayMode;
            set
            {
                _displayMode = value;
                // The icon depends on the display mode, so its change is raised along with this
                // property's.
                OnPropertyChanged();
                OnPropertyChanged(nameof(Icon));
            }
        }

        protected override void CheckChangedPropertyForErrors(string changedPropertyName)
        {
            Guard.ThrowIf.Argument.IsNull(changedPropertyName, nameof(changedPropertyName));

            // Only a rename triggers revalidation; width and display-mode changes skip it.
            if (changedPropertyName is not nameof(ColumnName))
            {
                return;
            }

            // Every child of the parent is rechecked, including this column, because a new name
            // can change the validator's result for the other columns as well.
            foreach (var column in _parent.Items.ToReadOnly())
            {
                column.CheckForOwnErrors();
            }
        }

        public override void CheckForOwnErrors()
        {
            // The validator supplies the error text, and a column that passes gets OwnError
            // cleared to null.
            OwnError = _validator.DoesColumnHaveErrors(this, out var error) ? error : null;
        }
    }
}
