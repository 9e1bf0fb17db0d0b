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

        /// <inheritdoc />
        protected override IEnumerable<Enum> GetImages() => this.Images;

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
            if (this.Parent is not null)
            {
                this.AddRemoveMenuItem(isReadOnly, items, PlatformLocalizationDictionary.Удалить);
            }
            return items;
        }

        /// <summary>
        /// Добавляет в меню пункт удаления элемента (если комплект можно менять).
        /// </summary>
        protected void AddRemoveMenuItem(bool isReadOnly, List<ContextMenuCommandItem> menuItems, PlatformLocalizationDictionary text)
        {
            Guard.ThrowIf.Argument.IsNull(menuItems, nameof(menuItems));
            if (!isReadOnly)
            {
                menuItems.Add(new ContextMenuCommandItem("_delete", text.GetLocalizedString(), null, null)
                {
                    ClickDelegate = this.RemoveClick
                });
            }
        }

        /// <summary>
        /// Сообщает об изменении изображений элемента.
        /// </summary>
        protected void OnImagesChanged()
        {
            this.InvokePropertyChanged(nameof(this.Images));
        }

        /// <summary>
        /// Добавляет в меню пункт копирования элемента (если комплект можно менять).
        /// </summary>
        protected void AddCopyMenuItem(bool isReadOnly, List<ContextMenuCommandItem> menuItems, PlatformLocalizationDictionary text)
        {
            Guard.ThrowIf.Argument.IsNull(menuItems, nameof(menuItems));
            if (!isReadOnly)
            {
                menuItems.Add(new ContextMenuCommandItem("_copy", text.GetLocalizedString(), null, null)
                {
                    ClickDelegate = this.CopyMenuItemClick
                });
            }
        }

        /// <summary>
        /// Добавляет копию элемента в его родителя по команде меню и выделяет её в дереве.
        /// </summary>
        protected virtual void CopyMenuItemClick(MenuItemClickEventArgs eventArgs)
        {
            Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));
            if (this.Parent is not ItemComposite parent || this.CreateCopy() is not { } copy)
            {
                return;
            }
            parent.Children.Add(copy);
            (parent as DbKitItem)?.Kit?.OnStructureChanged();
            if (eventArgs.TreeControl is not null)
            {
                eventArgs.TreeControl.SelectedItem = copy;
            }
        }

        /// <summary>
        /// Копия элемента: новый элемент того же типа со значениями открытых свойств и копиями дочерних элементов.
        /// </summary>
        protected virtual DbKitItem? CreateCopy()
        {
            if (Activator.CreateInstance(this.GetType()) is not DbKitItem copy)
            {
                return null;
            }
            foreach (System.Reflection.PropertyInfo property in this.GetType().GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetSetMethod() is not null && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(copy, property.GetValue(this));
                }
            }
            foreach (Item child in this.Children)
            {
                if (child is DbKitItem kitItem && kitItem.CreateCopy() is { } childCopy)
                {
                    copy.Children.Add(childCopy);
                }
            }
            return copy;
        }

        /// <summary>
        /// Сообщает об изменении отображаемого текста элемента.
        /// </summary>
        protected virtual void OnTextChanged()
        {
            this.InvokePropertyChanged(nameof(this.Text));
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
