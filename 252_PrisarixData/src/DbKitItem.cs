using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    /// <summary>
    /// Элемент дерева комплекта (<see cref="DbKit"/>).
    /// </summary>
    public class DbKitItem : ItemComposite
    {
        /// <summary>
        /// Комплект, которому принадлежит элемент, или null, если элемент ещё не добавлен в комплект
        /// </summary>
        public DbKit? Kit
        {
            get
            {
                object? parent = this.Parent;
                while (parent is Item item)
                {
                    parent = item.Parent;
                }
                return parent as DbKit;
            }
        }

        /// <summary>
        /// Источник данных комплекта элемента
        /// </summary>
        public IDataSource DataSource =>
            this.Kit?.DataSource ?? throw new InvalidOperationException("Элемент не входит в комплект, прочитанный из базы.");

        /// <summary>
        /// Изображения элемента в дереве
        /// </summary>
        public virtual IEnumerable<Enum> Images => Array.Empty<Enum>();

        /// <summary>
        /// Количество элемента в спецификации
        /// </summary>
        public virtual double SpecCount { get; set; } = 1;

        /// <summary>
        /// Пункты контекстного меню элемента: удаление элемента из комплекта, если комплект можно менять.
        /// </summary>
        public virtual List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var items = new List<ContextMenuCommandItem>();
            if (!isReadOnly && this.Parent is not null)
            {
                items.Add(new ContextMenuCommandItem("_delete", Platform.Localization.PlatformLocalizationDictionary.Удалить.GetLocalizedString(), null, null)
                {
                    ClickDelegate = (_, _) => this.RemoveFromParent()
                });
            }
            return items;
        }

        /// <summary>
        /// Удаляет элемент из родителя и сообщает комплекту об изменении структуры.
        /// </summary>
        public void RemoveFromParent()
        {
            DbKit? kit = this.Kit;
            switch (this.Parent)
            {
                case ItemComposite composite:
                    composite.Children.Remove(this);
                    break;
                case DbKit owner:
                    owner.Children.Remove(this);
                    break;
            }
            kit?.OnStructureChanged();
        }
    }
}
