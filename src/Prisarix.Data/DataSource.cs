using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// База данных в памяти: по таблице на каждый тип данных (класс с <see cref="DataTypeAttribute"/>).
    /// Запись хранит значения своих полей по именам; объект записи собирается из них и сохраняется
    /// обратно методом SaveObject. Файл базы читает и пишет <see cref="DataSourceFile"/>.
    /// </summary>
    public sealed class DataSource : IDataSource
    {
        /// <summary>
        /// Создаёт пустую базу с таблицами заданных типов данных.
        /// </summary>
        public DataSource(IEnumerable<Type> dataTypes, int branchVersion)
        {
            Guard.ThrowIf.Argument.IsNull(dataTypes, nameof(dataTypes));
            this._tables = new DataTypedSourceCollection(dataTypes.Select(t => new DataTypedSource(this, t)));
            this.BranchVersion = branchVersion;
        }

        /// <inheritdoc />
        public IDataTypedSourceCollection DataTypedSources => this._tables;

        /// <inheritdoc />
        public int BranchVersion { get; set; }

        /// <summary>
        /// Идёт ли пакетное изменение таблиц
        /// </summary>
        public bool IsUpdating => this._updateLevel > 0;

        /// <summary>
        /// Пакетное изменение таблиц завершено
        /// </summary>
        public event EventHandler? Updated;

        /// <inheritdoc />
        public void BeginUpdateTypedSources()
        {
            this._updateLevel++;
        }

        /// <inheritdoc />
        public void EndUpdateTypedSources()
        {
            if (this._updateLevel == 0)
            {
                throw new InvalidOperationException("Завершение изменения таблиц без его начала.");
            }
            this._updateLevel--;
            if (this._updateLevel == 0)
            {
                this.Updated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Окно выбора записи пользователем: получает записи таблиц, из которых можно выбрать, и
        /// возвращает выбранную запись или null. Без окна (нет пользователя) выбор не делается.
        /// </summary>
        public Func<IReadOnlyList<IDataObject>, IDataObject?>? UserSelectHandler { get; set; }

        /// <inheritdoc />
        public IDataObject? UserSelect(params Type[] dataTypes)
        {
            Guard.ThrowIf.Argument.IsNull(dataTypes, nameof(dataTypes));
            List<IDataObject> candidates = dataTypes.SelectMany(t => this._tables[t].DataObjects).ToList();
            IDataObject? chosen = this.UserSelectHandler?.Invoke(candidates);
            if (chosen is not null && !candidates.Contains(chosen))
            {
                throw new InvalidOperationException("Выбрана запись не из предложенных таблиц.");
            }
            return chosen;
        }

        /// <inheritdoc />
        public IDataObject? UserSelect(Type dataType, Func<object, bool> filter, int selectedId)
        {
            Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));
            List<IDataObject> candidates = this._tables[dataType].DataObjects.Where(o => filter(o.Object)).ToList();
            List<IDataObject> ordered = candidates.Where(o => o.Id == selectedId).Concat(candidates.Where(o => o.Id != selectedId)).ToList();
            IDataObject? chosen = this.UserSelectHandler?.Invoke(ordered);
            if (chosen is not null && !candidates.Contains(chosen))
            {
                throw new InvalidOperationException("Выбрана запись не из предложенных.");
            }
            return chosen;
        }

        /// <summary>
        /// Выполняет конвертеры таблиц (<see cref="DbConverterAttribute"/> на типах данных) в порядке
        /// их уровня приоритета.
        /// </summary>
        public void RunConverters()
        {
            var converters = new List<(IDbConverter Converter, IDataTypedSource Table)>();
            foreach (IDataTypedSource table in this._tables)
            {
                foreach (DbConverterAttribute attribute in table.DataType.GetCustomAttributes<DbConverterAttribute>())
                {
                    var converter = (IDbConverter)Activator.CreateInstance(attribute.ConverterType)!;
                    converters.Add((converter, table));
                }
            }
            foreach ((IDbConverter converter, IDataTypedSource table) in converters.OrderBy(c => c.Converter.PriorityLevel))
            {
                converter.Convert(table);
            }
        }

        /// <summary>
        /// Находит запись по имени таблицы и идентификатору или null.
        /// </summary>
        public IDataObject? Find(string tableName, int id)
        {
            return this._tables.FirstOrDefault(t => t.Name == tableName)?.DataObjects.FirstOrDefault(o => o.Id == id);
        }

        private readonly DataTypedSourceCollection _tables;
        private int _updateLevel;
    }
}
