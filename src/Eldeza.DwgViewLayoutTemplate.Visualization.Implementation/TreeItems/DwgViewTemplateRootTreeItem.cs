/*
 * Represents the root of the layout-view template configuration tree, holding the template's
 * product id and its editable name. At construction the name is passed to the base item as the
 * displayed label, and the id cannot change afterwards. An edit to TemplateName from the property
 * page stores the new string, raises a change notification and then replaces the base Name with a
 * new FormattedText, so the tree label follows the edit.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Eldeza.Windows.Input;
using Eldeza.WPF.Controls;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Корневой элемент в дереве конфигурации шаблона компоновочного вида
    /// </summary>
    internal sealed class DwgViewTemplateRootTreeItem 
        : TemplateConfigurationTreeViewItemBase <GraphicalLayoutInstanceTreeItem>, IDwgViewTemplateRootTreeItem
    {
        /// <summary>
        /// Plain string behind TemplateName; the base Name holds only a formatted label built from
        /// it.
        /// </summary>
        private string _templateName;

        #region Constructor
        /// <summary>
        /// Инициализация экземпляра класса
        /// </summary>
        /// <param name="id">Идентификатор шаблона компоновочного вида</param>
        /// <param name="templateName">Имя шаблона компоновочного вида</param>
        public DwgViewTemplateRootTreeItem(ProductId id, string templateName) 
            : base(templateName, null)
        {
            Guard.ThrowIf.Argument.IsNull(templateName, nameof(templateName));
            _templateName = templateName;
            Id = id;
        }

        #endregion Constructor
        #region Properties

        /// <summary>
        /// Идентификатор шаблона компоновочного вида
        /// </summary>
        public ProductId Id { get; }

        /// <summary>
        /// Имя шаблона компоновочного вида
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.DwgViewTemplateName), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.Name), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.DwgViewTemplateNameDescription), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                // Null is rejected before any state changes, so a failed set leaves the field, the
                // notification and the label untouched.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _templateName = value;
                OnPropertyChanged(nameof(TemplateName));
                // This runs after the notification, so handlers reacting to TemplateName still see
                // the previous label in base Name.
                base.Name = new FormattedText(_templateName);
            }
        }

        #endregion Properties
    }
}
