namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    using Eldeza.IfcMapping.Visualization.Resources;
    using Eldeza.IfcMapping.Visualization.TreeItems;

    /// <summary>
    /// Элемент дерева, соответствующий фильтру свойств выборки объектов.
    /// </summary>
    internal sealed class IfcMappingProfilePropertyFilterTreeItem :
        Eldeza.TemplateConfigurationTreeView.Items.TemplateConfigurationPropertyFilterItem<
            IfcMappingProfileInstanceFilterTreeItem,
            Eldeza.IfcMapping.IfcMappingPropertyFilter>,
        Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfilePropertyFilterTreeItem
    {
        /// <summary>
        /// Инициализирует новый экземпляр <see cref="IfcMappingProfilePropertyFilterTreeItem"/>.
        /// </summary>
        /// <param name="filter">
        /// Предикат для фильтрации свойств.
        /// </param>
        /// <param name="propertyData">
        /// Коллекция данных о всех валидных свойствах.
        /// </param>
        /// <param name="parent">
        /// Ссылка на родительский элемент.
        /// </param>
        /// <param name="filterExpressionConverter">
        /// Преобразователь выражения фильтра свойств.
        /// </param>
        public IfcMappingProfilePropertyFilterTreeItem(
            IfcMappingPropertyFilter filter,
            Eldeza.ModelsRepository.BasicData.IPropertyData propertyData,
            IfcMappingProfileFamilyFilterTreeItem parent,
            Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter<Eldeza.IfcMapping.IfcMappingPropertyFilter> filterExpressionConverter)
            : base(propertyData, filterExpressionConverter, parent, filter)
        {
            // These checks run only after the base constructor has already received the same
            // arguments, so any null handling inside the base happens before they are reached.
            Guard.ThrowIf.Argument.IsNull(filterExpressionConverter, nameof(filterExpressionConverter));
            // The parent is declared as a family filter item, while the base class is closed over
            // the instance filter item type; the base constructor must accept this parent in its
            // place.
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));

            // The identifier is copied from the filter once at construction and never changes
            // afterwards, even if the filter is later edited through the base class.
            this.Id = filter.Id;
        }

        /// <summary>
        /// Уникальный идентификатор свойства фильтра выборки объектов.
        /// </summary>
        public IfcMappingPropertyFilterId? Id { get; }

        /// <summary>
        /// Получает описание операции копирования.
        /// </summary>
        public string CopyingDescription => Strings.CopyPropertyFilter;

        /// <summary>
        /// Получает описание операции вставки.
        /// </summary>
        public string PastingDescription => Strings.PastePropertyFilter;

        /// <summary>
        /// Gives the instance filter nested under this (linked object) property filter, if it holds one.
        /// </summary>
        public bool TryGetChildFilter([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IfcMappingProfileInstanceFilterTreeItem childFilter)
        {
            childFilter = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<IfcMappingProfileInstanceFilterTreeItem>(Children));
            return childFilter is not null;
        }
    }
}
