using Eldeza.CommonValueObjects.Editors;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Элемент в дереве конфигурации шаблона компоновочного вида. С фильтром по свойству
    /// </summary>
    internal sealed class PropertyFilterTreeItem 
        : TemplateConfigurationPropertyFilterItem <InstanceFilterTreeItem, DwgViewTemplatePropertyFilter>, IDwgViewTemplatePropertyFilterTreeItem
    {
        #region Constructor
        /// <summary>
        /// Инициализация экземпляра класса
        /// </summary>
        /// <param name="filter">Фильтр. С фильтром по свойству</param>
        /// <param name="propertyData">Интерфейс доступа к данным и метаданным свойства компоновочного вида</param>
        /// <param name="parent">Родительский элемент</param>
        /// <param name="filterExpressionConverter">Конвертер выражения фильтра свойства объекта</param>
        public PropertyFilterTreeItem(
            DwgViewTemplatePropertyFilter filter,
            IPropertyData propertyData,
            FamilyFilterTreeItemBase parent,
            IPropertyFilterExpressionConverter <DwgViewTemplatePropertyFilter> filterExpressionConverter)
                : base(propertyData, filterExpressionConverter, parent, filter)
        {
            // The base constructor already received these arguments, so the checks run after it
            // and name each parameter on failure.
            Guard.ThrowIf.Argument.IsNull(filterExpressionConverter, nameof(filterExpressionConverter));
            Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            // The id is read from the filter once and never changes, even if the filter's id
            // changes later.
            Id = filter.Id;
        }

        #endregion Constructor
        #region TreeViewItemBase members

        /// <summary>
        /// Id элемента типа фильтра по свойству компоновочного вида
        /// </summary>
        public DwgViewTemplatePropertyFilterId? Id { get; }

        /// <summary>
        /// Описание копируемого объекта
        /// </summary>
        public string CopyingDescription
        {
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.CopyPropertyFilter; }
        }

        /// <summary>
        /// Описание вставляемого объекта
        /// </summary>
        public string PastingDescription
        {
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.PastePropertyFilter; }
        }

        /// <summary>
        /// Описание ошибки вставки в объект. Если HasValue == true, то вставка будет запрещена с выводом указанного комментария
        /// </summary>
        public string PasteTargetDisabledDescription
        {
            get
            {
                // The paste refusal text depends on whether the property belongs to a linked
                // object, so users see which case blocked the paste. Pasting is refused in both
                // cases.
                return IsLinkedObjectProperty
                    ? Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.UnableToPasteToReferencedPropertyFilterDescription
                    : Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.UnableToPasteToPropertyFilterDescription;
            }
        }

        #endregion TreeViewItemBase members

        /// <summary>
        /// Gives the instance filter nested under this (linked object) property filter, if it holds one.
        /// </summary>
        public bool TryGetChildFilter([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out InstanceFilterTreeItem childFilter)
        {
            childFilter = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<InstanceFilterTreeItem>(Children));
            return childFilter is not null;
        }
    }
}
