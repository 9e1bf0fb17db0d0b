/*
 * Keeps the in-memory rows of one record type as DataObject entries in insertion order, handing
 * out ids from NextId. A new row is built in steps: create an instance, apply the primitive field
 * defaults, give it its id and data source, run a public parameterless OnCreateInDb if the type
 * has one, then add the row and pass it the prepared instance. Rows read from a file arrive with
 * their own ids and push NextId past them, so later new rows never reuse a loaded id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Таблица базы в памяти для одного типа данных.
    /// </summary>
    internal sealed class DataTypedSource : IDataTypedSource, IDataObjectCollection
    {
        public DataTypedSource(DataSource dataSource, Type dataType)
        {
            Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));
            this._dataSource = dataSource;
            this.DataType = dataType;
            // Takes the Name of DataTypeAttribute when set, else the type's simple name; DbImages,
            // for example, gets "Images".
            this.Name = dataType.GetCustomAttribute<DataTypeAttribute>()?.Name ?? dataType.Name;
            this.Fields = DataField.Of(dataType);
        }

        public string Name { get; }

        public Type DataType { get; }

        public IDataSource DataSource => this._dataSource;

        public IDataObjectCollection DataObjects => this;

        public int Count => this._rows.Count;

        /// <summary>
        /// Хранимые поля типа
        /// </summary>
        public IReadOnlyList<DataField> Fields { get; }

        /// <summary>
        /// Следующий свободный идентификатор записи
        /// </summary>
        public int NextId { get; set; } = 1;

        public IDataObject AddNewDataObject()
        {
            // Uses the current NextId and then advances it, so the first new row of an empty table
            // gets 1 and the next gets 2.
            var row = new DataObject(this, this.NextId++);
            object obj = this.CreateInstance();
            // Only primitive fields with a non-null default are set; each default goes through
            // ConvertValue to match the property type.
            foreach (DataField field in this.Fields.Where(f => f.Kind == DataFieldKind.Primitive && f.DefaultValue is not null))
            {
                field.Property.SetValue(obj, ConvertValue(field.DefaultValue, field.Property.PropertyType));
            }
            // The instance learns its row id before OnCreateInDb runs, so that method can already
            // read DbId.
            if (obj is IDbIdProvider idProvider)
            {
                idProvider.DbId = row.Id;
            }
            // A kit needs its data source so its tree items can resolve FindDataSource through it.
            if (obj is DbKit kit)
            {
                kit.DataSource = this._dataSource;
            }
            // Запись может заполнить значения новой записи своим открытым методом OnCreateInDb().
            this.DataType.GetMethod("OnCreateInDb", BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes)?.Invoke(obj, null);
            // The row joins the table only after setup is done, and SaveObject gets the instance
            // with the values OnCreateInDb set.
            this._rows.Add(row);
            row.SaveObject(obj);
            return row;
        }

        /// <summary>
        /// Добавляет прочитанную из файла запись со значениями полей.
        /// </summary>
        internal DataObject AddLoaded(int id, Dictionary<string, object?> values)
        {
            var row = new DataObject(this, id, values);
            this._rows.Add(row);
            // Loading ids 3 and then 7 leaves NextId at 8; a later load of 2 does not lower it.
            this.NextId = Math.Max(this.NextId, id + 1);
            return row;
        }

        /// <summary>
        /// Linear search: a missing id gives null, and if two rows share an id the one added first
        /// is returned.
        /// </summary>
        public IDataObject? GetDataObject(int id) => this._rows.FirstOrDefault(r => r.Id == id);

        public void RemoveSqlColumn(string columnName)
        {
            foreach (DataObject row in this._rows)
            {
                row.RemoveValue(columnName);
            }
        }

        /// <summary>
        /// Удаляет запись из таблицы.
        /// </summary>
        public bool Remove(IDataObject dataObject) => dataObject is DataObject row && this._rows.Remove(row);

        /// <summary>
        /// nonPublic: true lets record types keep a non-public parameterless constructor.
        /// </summary>
        internal object CreateInstance() =>
            Activator.CreateInstance(this.DataType, nonPublic: true)
            ?? throw new InvalidOperationException($"Не удалось создать запись типа {this.DataType}.");

        /// <summary>
        /// Null stays null, and a Nullable target is unwrapped to its underlying type first. A
        /// value already of that type is returned unchanged. Enums are parsed by name from strings
        /// or built from numbers, and anything else goes through Convert.ChangeType with the
        /// invariant culture, so "1.5" becomes 1.5 as a double whatever the current locale.
        /// </summary>
        internal static object? ConvertValue(object? value, Type type)
        {
            if (value is null)
            {
                return null;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return value is string text ? Enum.Parse(target, text) : Enum.ToObject(target, value);
            }
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Enumerates a copy of the rows, so Remove can be called inside a foreach over the table.
        /// </summary>
        public IEnumerator<IDataObject> GetEnumerator() => this._rows.Cast<IDataObject>().ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        private readonly DataSource _dataSource;
        private readonly List<DataObject> _rows = new();
    }
}
