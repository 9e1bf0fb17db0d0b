using System.Linq;
using Prisarix.Data;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>
    /// Элемент набора (комплекта), ссылающийся на запись другой таблицы базы (например, трубу ветки
    /// узла или устройство каталога): хранит имя таблицы и идентификатор записи и читает запись из
    /// источника данных комплекта.
    /// </summary>
    public abstract class DbUtilityUnit : DbKitItem
    {
        /// <summary>
        /// Создаёт элемент без выбранной записи (идентификатор -1).
        /// </summary>
        protected DbUtilityUnit()
        {
            this.DbId = -1;
        }

        /// <summary>
        /// Имя таблицы записи
        /// </summary>
        [DatabaseSerializable(PropertyType = DbUtils.Attributes.DbSerializablePropertyType.Primitive)]
        public string UtilityTypeId { get; set; } = string.Empty;

        /// <summary>
        /// Выбранная запись
        /// </summary>
        public IDbObject? UtilityObject
        {
            get
            {
                this.LoadDataObj();
                return this._dataObj;
            }
            set
            {
                this._dataObj = value;
                this.DbId = value?.DbId ?? -1;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// Текст элемента: заголовок по выбранной записи или наименование элемента, если запись не выбрана
        /// </summary>
        public override string Text
        {
            get
            {
                IDataObject? dataObject = this.FindDataObject();
                return dataObject is null ? base.Text : this.GetTitleName(dataObject);
            }
            set => base.Text = value;
        }

        /// <summary>
        /// Строки вида дочерних элементов
        /// </summary>
        public System.Collections.Generic.IEnumerable<ViewItem> Views => this.Children.Select(this.ViewOf);

        /// <summary>
        /// Строка вида для дочернего элемента; по умолчанию — сам элемент.
        /// </summary>
        protected virtual ViewItem ViewOf(Studio.Tree.IItem child) => new(child);

        /// <summary>
        /// Заголовок элемента по записи таблицы; по умолчанию — текст записи.
        /// </summary>
        protected virtual string GetTitleName(IDataObject dataObject)
        {
            Guard.ThrowIf.Argument.IsNull(dataObject, nameof(dataObject));
            return dataObject.Text;
        }

        /// <summary>
        /// Читает выбранную запись из источника данных комплекта, если она ещё не прочитана.
        /// </summary>
        protected void LoadDataObj()
        {
            if (this._dataObj is null && this.FindDataObject() is { } dataObject)
            {
                this._dataObj = dataObject.Object as IDbObject;
            }
        }

        /// <summary>
        /// Запись таблицы, выбранная элементом, или null.
        /// </summary>
        private IDataObject? FindDataObject()
        {
            if (this.DbId < 0 || this.FindDataSource() is not { } dataSource)
            {
                return null;
            }
            IDataTypedSource? typedSource = dataSource.DataTypedSources.FirstOrDefault(s => s.Name == this.UtilityTypeId);
            return typedSource?.DataObjects.FirstOrDefault(o => o.Id == this.DbId);
        }

        /// <summary>
        /// Прочитанная запись
        /// </summary>
        protected IDbObject? _dataObj;
    }
}
