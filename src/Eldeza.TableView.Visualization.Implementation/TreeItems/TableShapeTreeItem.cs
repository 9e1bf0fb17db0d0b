/*
 * Represents a table shape node of a table view profile, holding a typed link to its
 * TableViewProfileRootTreeItem parent and five template file paths. Each path field starts as
 * FilePath.Empty, and each setter throws on null, so a getter never returns null. The base class
 * is built from the TableShape resource string and the same parent. Only ExportToWordTemplate
 * carries property-page attributes.
 */
using System.ComponentModel;
using Eldeza.Infrastructure.Model;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    [Localizable(false)]
    internal sealed class TableShapeTreeItem : TemplateConfigurationTreeViewItemBase<TableViewColumnTreeItem>,
        ITableViewShapeTreeItem
    {
        /// <summary>
        /// Starting at FilePath.Empty rather than null keeps the non-null rule, which the setters
        /// enforce, true from the very first read.
        /// </summary>
        private CommonValueObjects.FilePath _exportToWordTemplate = CommonValueObjects.FilePath.Empty;
        private CommonValueObjects.FilePath _exportToDwgTemplate = CommonValueObjects.FilePath.Empty;
        private CommonValueObjects.FilePath _titlePageTemplate = CommonValueObjects.FilePath.Empty;
        private CommonValueObjects.FilePath _firstPageTemplate = CommonValueObjects.FilePath.Empty;
        private CommonValueObjects.FilePath _subsequentPagesTemplate = CommonValueObjects.FilePath.Empty;
        internal TableShapeTreeItem(TableViewProfileRootTreeItem parent) :
            base(Strings.TableShape,
                parent)
        {
            // This check runs after the base constructor has already been handed parent; on null
            // it throws before Parent is assigned.
            Guard.ThrowIf.Argument.IsNull(parent, "parent");
            this.Parent = parent;
        }

        internal TableViewProfileRootTreeItem Parent { get; }

        /// <summary>
        /// These attributes look up the property-page name, category and clarification by the given
        /// keys in the ModelsRepository.BasicData resource strings.
        /// </summary>
        [NameFromResourceInPropertyPage("ExportToWordTemplate", typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [CategoryFromResourceInPropertyPage("ExportToWord", typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ClarificationFromResourceInPropertyPage("ExportToWordTemplateDescription", typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        public CommonValueObjects.FilePath ExportToWordTemplate
        {
            get => _exportToWordTemplate;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, "value");
                this._exportToWordTemplate = value;
                // Using nameof keeps the notified property name in step with the property if it is
                // renamed.
                OnPropertyChanged(nameof(ExportToWordTemplate));
            }
        }

        public CommonValueObjects.FilePath ExportToDwgTemplate
        {
            get => _exportToDwgTemplate;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, "value");
                this._exportToDwgTemplate = value;
            }
        }

        public CommonValueObjects.FilePath TitlePageTemplate
        {
            get => _titlePageTemplate;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, "value");
                this._titlePageTemplate = value;
            }
        }

        public CommonValueObjects.FilePath FirstPageTemplate
        {
            get => _firstPageTemplate;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, "value");
                this._firstPageTemplate = value;
            }
        }

        public CommonValueObjects.FilePath SubsequentPagesTemplate
        {
            get => _subsequentPagesTemplate;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, "value");
                this._subsequentPagesTemplate = value;
            }
        }
    }
}
