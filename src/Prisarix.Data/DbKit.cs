using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы о комплекте: дерево элементов комплекта (<see cref="DbKitItem"/>), сохраняемое
    /// вместе с записью. Комплект сам является элементом дерева и может входить в другой комплект.
    /// </summary>
    public abstract class DbKit : DbKitItem, IDbKit
    {
        /// <summary>
        /// Отображаемый текст комплекта
        /// </summary>
        public override string Text { get; set; } = string.Empty;

        /// <summary>
        /// Число изменений структуры комплекта
        /// </summary>
        public int StructureVersion { get; private set; }

        /// <summary>
        /// Структура комплекта изменилась
        /// </summary>
        public event EventHandler? StructureChanged;

        /// <summary>
        /// Вызывается при создании новой записи в базе: пустое наименование комплекта получает подпись типа данных.
        /// </summary>
        public virtual void OnCreateInDb()
        {
            if (string.IsNullOrEmpty(this.DbName))
            {
                var dataType = (DataTypeAttribute?)Attribute.GetCustomAttribute(this.GetType(), typeof(DataTypeAttribute));
                this.DbName = dataType?.Text switch
                {
                    Enum key => Platform.Localization.LocalizationManager.Localize(key),
                    string text => text,
                    _ => this.GetType().Name
                };
            }
        }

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
