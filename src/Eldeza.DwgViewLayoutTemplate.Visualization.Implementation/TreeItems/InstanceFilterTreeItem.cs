using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Представляет элемент дерева конфигурации шаблона компоновочного вида, являющийся корнем поддерева фильтров по семейству, фильтров по свойству и при необходимости фильтров по экземпляру семейства.
    /// </summary>
    internal sealed partial class InstanceFilterTreeItem 
        : TemplateConfigurationInstanceFilterItem <FamilyFilterTreeItemBase>, IDwgViewTemplateInstanceFilterTreeItem
    {
        /// <summary>
        /// The parent is exposed only through the movable-item interface, for moving and pasting.
        /// </summary>
        private readonly IDwgViewTemplateTreeItem _parent;
        #region TreeViewItemBase members

        ITemplateConfigurationTreeViewItem ITemplateConfigurationTreeViewMovableItem.Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Описание копируемого объекта
        /// </summary>
        public string CopyingDescription
        {
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.CopyInstanceFilter; }
        }

        /// <summary>
        /// Описание вставляемого объекта
        /// </summary>
        public string PastingDescription
        {
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.PasteInstanceFilter; }
        }

        /// <summary>
        /// Описание ошибки вставки в объект. Если HasValue == true, то вставка будет запрещена с выводом указанного комментария
        /// </summary>
        public string PasteTargetDisabledDescription
        {
            // This is returned unconditionally, so nothing can be pasted into an instance filter.
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.UnableToPasteToInstanceFilterDescription; }
        }

        #endregion TreeViewItemBase members
        #region Internals

        /// <summary>
        /// A null base Id, for an item not yet stored, gives null. Otherwise the value is wrapped
        /// in the typed instance filter id.
        /// </summary>
        internal DwgViewTemplateInstanceFilterId? GetTypedId()
        {
            var baseId = Id;
            return baseId == null ? (DwgViewTemplateInstanceFilterId?)null : new DwgViewTemplateInstanceFilterId(baseId.Value);
        }

        #endregion Internals
        #region IHasClarification Members

        /// <summary>
        /// Поясняющий комментарий для свойства "Имя фильтра по экземляру семейства"
        /// </summary>
        public override string FilterNameClarification
        {
            get { return Eldeza.ModelsRepository.BasicData.Resources.Strings.DwgViewTemplateFilterNameDescription; }
        }

        #endregion IHasClarification Members
    }
}
