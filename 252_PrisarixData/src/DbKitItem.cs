using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    /// <summary>
    /// Элемент дерева комплекта (<see cref="DbKit"/>).
    /// </summary>
    public class DbKitItem : DbObject
    {
        /// <summary>
        /// Комплект, которому принадлежит элемент (для комплекта — он сам), или null, если элемент
        /// ещё не добавлен в комплект
        /// </summary>
        public DbKit? Kit
        {
            get
            {
                for (object? node = this; node is not null; node = (node as Item)?.Parent)
                {
                    if (node is DbKit kit)
                    {
                        return kit;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Источник данных, из которого прочитан комплект элемента
        /// </summary>
        public IDataSource DataSource
        {
            get => this.FindDataSource() ?? throw new InvalidOperationException("Элемент не входит в комплект, прочитанный из базы.");
            set => this._dataSource = value;
        }

        /// <summary>
        /// Источник данных комплекта элемента или null, если комплект не прочитан из базы.
        /// </summary>
        public IDataSource? FindDataSource()
        {
            if (this._dataSource is not null)
            {
                return this._dataSource;
            }
            DbKit? kit = this.Kit;
            if (kit is not null && !ReferenceEquals(kit, this))
            {
                return kit.FindDataSource();
            }
            return (this.Parent as DbKitItem)?.FindDataSource();
        }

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
                items.Add(new ContextMenuCommandItem("_delete", PlatformLocalizationDictionary.Удалить.GetLocalizedString(), null, null)
                {
                    ClickDelegate = this.RemoveClick
                });
            }
            return items;
        }

        /// <summary>
        /// Удаляет элемент из родителя по команде меню.
        /// </summary>
        protected virtual void RemoveClick(MenuItemClickEventArgs eventArgs)
        {
            this.RemoveFromParent();
        }

        /// <summary>
        /// Удаляет элемент из родителя и сообщает комплекту об изменении структуры.
        /// </summary>
        public void RemoveFromParent()
        {
            DbKit? kit = (this.Parent as DbKitItem)?.Kit;
            (this.Parent as ItemComposite)?.Children.Remove(this);
            kit?.OnStructureChanged();
        }

        /// <summary>
        /// Источник данных, заданный элементу
        /// </summary>
        private IDataSource? _dataSource;
    }
}
