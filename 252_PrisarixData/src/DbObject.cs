namespace Prisarix.Data
{
    /// <summary>
    /// Базовый класс записи базы данных: наименование, категория в дереве базы и сортамент.
    /// </summary>
    public abstract class DbObject : IDbObject, IDbIdProvider
    {
        /// <summary>
        /// Идентификатор записи в базе данных
        /// </summary>
        public int DbId { get; set; }

        /// <inheritdoc />
        public virtual string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Отображаемый текст записи; по умолчанию — наименование
        /// </summary>
        public virtual string Text
        {
            get => this.DbName;
            set => this.DbName = value;
        }

        /// <summary>
        /// Путь записи в дереве базы (уровни разделяются обратной косой чертой)
        /// </summary>
        public virtual string Category { get; set; } = string.Empty;

        /// <summary>
        /// Путь записи в дереве базы изменился
        /// </summary>
        public event System.EventHandler? CategoryChanged;

        /// <summary>
        /// Сообщает об изменении пути записи в дереве базы.
        /// </summary>
        protected void OnCategoryChanged()
        {
            this.CategoryChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Сортамент записи
        /// </summary>
        public virtual string Sort { get; set; } = string.Empty;

        /// <summary>
        /// Вызывается при создании новой записи в базе: пустое наименование получает подпись типа данных.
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
        /// Запоминает пустую запись типа этой записи, на которую указывают ссылки без записи.
        /// </summary>
        public virtual void SetEmptyObject(IDbObject emptyObject)
        {
            System.ArgumentNullException.ThrowIfNull(emptyObject);
            EmptyObjects[this.GetType()] = emptyObject;
        }

        /// <summary>
        /// Пустая запись заданного типа или null, если она не задана.
        /// </summary>
        public static IDbObject? GetEmptyObject(System.Type dbType)
        {
            return EmptyObjects.TryGetValue(dbType, out IDbObject? emptyObject) ? emptyObject : null;
        }

        /// <summary>
        /// Пустые записи по типам записей
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, IDbObject> EmptyObjects = new();

        /// <inheritdoc />
        public override string ToString() => this.DbName;
    }
}
