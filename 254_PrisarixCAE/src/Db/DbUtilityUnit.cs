using System.Linq;
using Prisarix.Data;

namespace Prisarix.CAE.Db
{
    /// <summary>
    /// Элемент комплекта, ссылающийся на запись другой таблицы базы (например, трубу ветки узла):
    /// хранит имя таблицы и идентификатор записи и читает запись из источника данных комплекта.
    /// </summary>
    public abstract class DbUtilityUnit : DbKitItem
    {
        /// <summary>
        /// Имя таблицы записи
        /// </summary>
        public string UtilityTypeId { get; set; } = string.Empty;

        /// <summary>
        /// Создаёт элемент без выбранной записи (идентификатор -1).
        /// </summary>
        protected DbUtilityUnit()
        {
            this.DbId = -1;
        }

        /// <summary>
        /// Выбранная запись
        /// </summary>
        public DbObject? UtilityObject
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
            }
        }

        /// <summary>
        /// Читает выбранную запись из источника данных комплекта, если она ещё не прочитана.
        /// </summary>
        protected void LoadDataObj()
        {
            if (this._dataObj is not null || this.DbId < 0 || this.FindDataSource() is not { } dataSource)
            {
                return;
            }
            IDataTypedSource? typedSource = dataSource.DataTypedSources.FirstOrDefault(s => s.Name == this.UtilityTypeId);
            IDataObject? dataObject = typedSource?.DataObjects.FirstOrDefault(o => o.Id == this.DbId);
            this._dataObj = dataObject?.Object as DbObject;
        }

        /// <summary>
        /// Прочитанная запись
        /// </summary>
        protected DbObject? _dataObj;
    }
}
