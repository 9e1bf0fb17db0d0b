namespace Prisarix.Data
{
    /// <summary>
    /// Базовый класс записи базы данных: наименование, категория в дереве базы и сортамент.
    /// Запись — элемент дерева базы (комплект и его элементы — её дочерние элементы).
    /// </summary>
    public abstract class DbObject : Studio.Tree.ItemComposite, IDbObject, IDbIdProvider
    {
        /// <summary>
        /// Идентификатор записи в базе данных
        /// </summary>
        public int DbId { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Name", Text = Platform.Localization.PlatformLocalizationDictionary.Наименование, Main = true)]
        public virtual string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Категория записи, заданная в базе
        /// </summary>
        [DataFieldPrimitive(Name = "DbCategory", Text = Platform.Localization.PlatformLocalizationDictionary.Категория)]
        public string DbCategory { get; set; } = string.Empty;

        /// <summary>
        /// Группируется ли запись в дереве базы по пути <see cref="Category"/>
        /// </summary>
        public bool IsCategorized { get; set; }

        /// <summary>
        /// Идёт ли сейчас чтение или запись записи в базу
        /// </summary>
        public bool IsDbSerialization { get; set; }

        /// <summary>
        /// Значение свойства записи изменилось
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Путь записи в дереве базы вот-вот изменится
        /// </summary>
        public event System.ComponentModel.CancelEventHandler? CategoryChanging;

        /// <summary>
        /// Сообщает об изменении значения свойства записи.
        /// </summary>
        public void InvokePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Отображаемый текст записи; по умолчанию — наименование
        /// </summary>
        public override string Text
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
        /// Сообщает, что путь записи в дереве базы вот-вот изменится; возвращает, разрешено ли изменение
        /// (подписчик может его отменить).
        /// </summary>
        protected bool OnCategoryChanging()
        {
            var args = new System.ComponentModel.CancelEventArgs();
            this.CategoryChanging?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary>
        /// Присваивает полю, от которого зависит путь записи в дереве, новое значение; при изменении
        /// сообщает о предстоящем и состоявшемся изменении пути; отменённое изменение не выполняется.
        /// </summary>
        protected void SetCategoryChangedValue<T>(ref T field, T value) => this.SetCategoryChangedValue(ref field, value, false);

        /// <summary>
        /// То же, что <see cref="SetCategoryChangedValue{T}(ref T, T)"/>; при <paramref name="force"/>
        /// уведомления идут и при равном значении.
        /// </summary>
        protected void SetCategoryChangedValue<T>(ref T field, T value, bool force)
        {
            if (!force && System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            if (!this.OnCategoryChanging())
            {
                return;
            }
            field = value;
            this.OnCategoryChanged();
        }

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
        /// Запоминает пустую запись типа этой записи, на которую указывают ссылки без записи.
        /// </summary>
        public virtual void SetEmptyObject(IDbObject emptyObject)
        {
            Guard.ThrowIf.Argument.IsNull(emptyObject, nameof(emptyObject));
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
