/*
 * The parentless root node of one table-view profile, which builds its two child sections when
 * created. The constructor creates the shape item and then the structure item, passing the counter
 * start value and the three control-element and empty-column flags to the structure item. It adds
 * the two items as children in that order. It also keeps the profile id and the structure copier
 * for other code in the assembly. Renaming through ProfileName updates the stored name, raises a
 * change notification and rebuilds the displayed Name.
 */
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    internal sealed class TableViewProfileRootTreeItem : TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>, ITableViewTreeItem
    {
        private string _profileName;

        // Создание нового профиля
        internal TableViewProfileRootTreeItem(ProductId profileId, string profileName, 
            int globalCounterInitialValue, ITableViewStructureCopier copier, bool controlElementsFiltering, 
            bool controlElementsDuplication, bool hideEmptyColumnsInEditor)
            : base(profileName, null)
        {
            // The base has already received profileName and a null parent by the time these guards
            // check the arguments.
            Guard.ThrowIf.Argument.IsNull(copier, nameof(copier));
            Guard.ThrowIf.Argument.IsNull(profileName, nameof(profileName));

            _profileName = profileName;
            ProfileId = profileId;

            TableViewStructureCopier = copier;

            TableShapeTreeItem = new TableShapeTreeItem(this);
            TableStructureTreeItem = new TableStructureTreeItem(this, globalCounterInitialValue, controlElementsFiltering, 
                controlElementsDuplication, hideEmptyColumnsInEditor);

            // The order of the AddItem calls fixes the child order: shape first, structure second.
            base.AddItem(TableShapeTreeItem);
            base.AddItem(TableStructureTreeItem);
        }

        internal ProductId ProfileId { get; }

        internal ITableViewStructureCopier TableViewStructureCopier { get; }

        internal TableShapeTreeItem TableShapeTreeItem { get; }

        internal TableStructureTreeItem TableStructureTreeItem { get; }

        [NameFromResourceInPropertyPage(nameof(Strings.TableViewName), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.Name), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.TableViewNameDescription), typeof(Strings))]
        public string ProfileName
        {
            get
            {
                return _profileName;
            }
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _profileName = value;
                OnPropertyChanged(nameof(ProfileName));
                // Name is the inherited label; setting it after the notification keeps the tree
                // text in step with ProfileName.
                Name = new FormattedText(_profileName);
            }
        }
    }
}
