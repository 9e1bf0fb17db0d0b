using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы о комплекте: дерево элементов комплекта (<see cref="DbKitItem"/>),
    /// сохраняемое вместе с записью.
    /// </summary>
    public abstract class DbKit : DbObject
    {
        /// <summary>
        /// Создаёт комплект без элементов.
        /// </summary>
        protected DbKit()
        {
            this.Children = new ItemCollection(this);
        }

        /// <summary>
        /// Элементы верхнего уровня комплекта
        /// </summary>
        public ItemCollection Children { get; }

        /// <summary>
        /// Отображаемый текст комплекта
        /// </summary>
        public override string Text { get; set; } = string.Empty;

        /// <summary>
        /// Источник данных, из которого прочитан комплект
        /// </summary>
        public IDataSource? DataSource { get; set; }

        /// <summary>
        /// Комплект, которому принадлежат элементы верхнего уровня, — сам этот комплект
        /// </summary>
        public DbKit Kit => this;

        /// <summary>
        /// Число изменений структуры комплекта
        /// </summary>
        public int StructureVersion { get; private set; }

        /// <summary>
        /// Структура комплекта изменилась
        /// </summary>
        public event EventHandler? StructureChanged;

        /// <summary>
        /// Изображения записи в дереве базы
        /// </summary>
        public virtual IEnumerable<Enum> Images => Array.Empty<Enum>();

        /// <summary>
        /// Вызывается при создании новой записи в базе: пустое наименование комплекта получает подпись типа данных.
        /// </summary>
        public virtual void OnCreateInDb()
        {
            if (string.IsNullOrEmpty(this.DbName))
            {
                DataTypeAttribute? dataType = (DataTypeAttribute?)System.Attribute.GetCustomAttribute(this.GetType(), typeof(DataTypeAttribute));
                this.DbName = dataType?.Text switch
                {
                    System.Enum key => Platform.Localization.LocalizationManager.Localize(key),
                    string text => text,
                    _ => this.GetType().Name
                };
            }
        }

        /// <summary>
        /// Элементы верхнего уровня заданного типа.
        /// </summary>
        public List<T> GetChildren<T>() where T : class => this.Children.OfType<T>().ToList();

        /// <summary>
        /// Первый элемент верхнего уровня заданного типа или null.
        /// </summary>
        public T? GetChild<T>() where T : class => this.Children.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Сообщает об изменении структуры комплекта.
        /// </summary>
        public void OnStructureChanged()
        {
            this.StructureVersion++;
            this.StructureChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
