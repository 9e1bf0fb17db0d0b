using Prisarix.Data;

namespace Prisarix.CAE.Db.DbObjects
{
    /// <summary>
    /// Ссылка объекта модели на запись базы данных по её идентификатору. Пока запись не задана,
    /// ссылка указывает на пустую запись своего типа.
    /// </summary>
    public abstract class RefToDbObject
    {
        /// <summary>
        /// Запись базы, на которую указывает ссылка; без записи — пустая запись типа
        /// </summary>
        public IDbObject? DbRef
        {
            get => this._dbRef ?? this.EmptyDbRef();
            set => this._dbRef = value;
        }

        /// <summary>
        /// Идентификатор записи, на которую указывает ссылка
        /// </summary>
        public int RefDbId => this.GetDbId();

        /// <summary>
        /// Связывает ссылку с записью источника данных, найденной по идентификатору ссылки в таблице
        /// типа <paramref name="dataType"/>. Если записи нет, ссылка возвращается к пустой записи.
        /// </summary>
        public void Resolve(IDataSource dataSource, System.Type dataType)
        {
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
            int id = this.GetDbId();
            this._dbRef = null;
            foreach (IDataObject dataObject in dataSource.DataTypedSources[dataType].DataObjects)
            {
                if (dataObject.Id == id)
                {
                    this._dbRef = dataObject.Object as IDbObject;
                    return;
                }
            }
        }

        /// <summary>
        /// Пустая запись типа, на которую указывает ссылка без записи; по умолчанию — пустая запись
        /// типа из атрибута <see cref="DbMapTypeAttribute"/> ссылки.
        /// </summary>
        protected virtual IDbObject? EmptyDbRef()
        {
            var map = (DbMapTypeAttribute?)System.Attribute.GetCustomAttribute(this.GetType(), typeof(DbMapTypeAttribute));
            return map is null ? null : DbObject.GetEmptyObject(map.DbType);
        }

        /// <summary>
        /// Идентификатор записи, на которую указывает ссылка.
        /// </summary>
        protected abstract int GetDbId();

        /// <summary>
        /// Запись, заданная ссылке
        /// </summary>
        private IDbObject? _dbRef;
    }
}
