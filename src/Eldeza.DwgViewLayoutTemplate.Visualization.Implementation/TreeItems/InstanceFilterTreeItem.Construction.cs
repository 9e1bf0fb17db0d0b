using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// The instance filter item's construction: under a graphical layout, or under a linked object
    /// property filter (the items factory's two callers).
    /// </summary>
    internal sealed partial class InstanceFilterTreeItem
    {
        /// <summary>
        /// Инициализация экземпляра класса
        /// </summary>
        /// <param name="id">Идентификатор фильтра по экземпляру; null для ещё не сохранённого</param>
        /// <param name="name">Имя фильтра по экземпляру</param>
        /// <param name="parent">Родительский элемент: графический лист или фильтр по свойству связанного объекта</param>
        public InstanceFilterTreeItem(DwgViewTemplateInstanceFilterId? id, string name, IDwgViewTemplateTreeItem parent)
            : base(name, id?.FamilyId(), parent)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            _parent = parent;
        }
    }
}
