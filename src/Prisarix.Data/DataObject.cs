/*
 * Keeps one table row as a dictionary of field values keyed by field name, and builds the typed
 * object from those values on first access to Object. SaveObject reads every field of the table
 * from an object back into the dictionary: parent references become "table:id" strings and list
 * fields become lists of property dictionaries. Materialize runs the reverse conversion. Kits also
 * store their tree of child items under a reserved key, written by ChildrenOf and rebuilt
 * recursively by MaterializeChildren. References are looked up through the owning data source, so
 * a referenced record must be in one of its tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Запись таблицы базы в памяти. Хранит значения полей по именам: простые значения как есть,
    /// ссылку на запись — строкой «таблица:идентификатор», список строк — списком словарей значений
    /// свойств строк. Объект записи собирается из значений при первом обращении.
    /// </summary>
    internal sealed class DataObject : IDataObject
    {
        /// <summary>
        /// The given dictionary is kept as is rather than copied, so later changes by the caller
        /// show through; a null argument gives an empty row.
        /// </summary>
        public DataObject(DataTypedSource table, int id, Dictionary<string, object?>? values = null)
        {
            this._table = table;
            this.Id = id;
            this._values = values ?? new Dictionary<string, object?>();
        }

        public int Id { get; }

        public IDataTypedSource TypedSource => this._table;

        /// <summary>
        /// Reading Text forces materialization of the object.
        /// </summary>
        public string Text => this.Object is IDbObject record ? record.Text : this.Object.ToString() ?? string.Empty;

        /// <summary>
        /// The built object is cached, so Materialize runs at most once until SaveObject replaces
        /// the cached instance.
        /// </summary>
        public object Object => this._object ??= this.Materialize();

        /// <summary>
        /// Хранимые значения полей
        /// </summary>
        public IReadOnlyDictionary<string, object?> Values => this._values;

        /// <summary>
        /// Запись изменена сохранением объекта
        /// </summary>
        public event EventHandler? Changed;

        public void SaveObject(object obj) => this.SaveObject(obj, true);

        /// <summary>
        /// With notify false the values and cached object are still updated, but Changed is not
        /// raised.
        /// </summary>
        public void SaveObject(object obj, bool notify)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            // Rejecting objects of another type keeps the stored dictionary consistent with the
            // table's field list.
            if (!this._table.DataType.IsInstanceOfType(obj))
            {
                throw new ArgumentException($"Объект типа {obj.GetType()} не является записью таблицы {this._table.Name}.", nameof(obj));
            }
            // Byte arrays are copied so later edits to the object's array do not alter the stored
            // value. Parent fields become reference strings. Any other kind is treated as a row
            // list, and a value that is not an IList is stored as null.
            foreach (DataField field in this._table.Fields)
            {
                object? value = field.Property.GetValue(obj);
                this._values[field.Name] = field.Kind switch
                {
                    DataFieldKind.Primitive => value is byte[] bytes ? bytes.ToArray() : value,
                    DataFieldKind.Parent => this.ReferenceOf(value),
                    _ => RowsOf(value as IList)
                };
            }
            // Kit children are not table fields, so they are stored under the reserved children
            // key.
            if (obj is DbKit kit)
            {
                this._values[ChildrenKey] = this.ChildrenOf(kit);
            }
            // Writing the id back lets ReferenceOf later find this record by DbId even when
            // another instance is passed.
            if (obj is IDbIdProvider idProvider)
            {
                idProvider.DbId = this.Id;
            }
            // The saved instance becomes the cached Object, so the next read returns it instead of
            // rebuilding from values.
            this._object = obj;
            if (notify)
            {
                this.Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A missing column and a stored null both give null.
        /// </summary>
        public object? GetSqlValue(string columnName) =>
            this._values.TryGetValue(columnName, out object? value) ? value : null;

        /// <summary>
        /// Casts the record wrapper itself, not the materialized Object.
        /// </summary>
        public T As<T>() where T : class =>
            this as T ?? throw new InvalidCastException($"Запись не реализует {typeof(T).Name}.");

        /// <summary>
        /// Only the stored value is dropped; an already cached object keeps its property value.
        /// </summary>
        internal void RemoveValue(string columnName) => this._values.Remove(columnName);

        /// <summary>
        /// Builds a new instance from the stored values. The flag is set while properties are
        /// assigned and is cleared only after the children have been rebuilt. Fields with no stored
        /// value keep whatever CreateInstance gave them.
        /// </summary>
        private object Materialize()
        {
            object obj = this._table.CreateInstance();
            if (obj is DbKit kit)
            {
                // The data source is assigned before the fields are filled.
                kit.DataSource = this._table.DataSource;
            }
            if (obj is DbObject record)
            {
                record.IsDbSerialization = true;
            }
            foreach (DataField field in this._table.Fields)
            {
                if (!this._values.TryGetValue(field.Name, out object? value))
                {
                    continue;
                }
                // Primitive values pass through ConvertValue; parent strings are resolved to other
                // records' objects, which may materialize those records in turn.
                object? fieldValue = field.Kind switch
                {
                    DataFieldKind.Primitive => DataTypedSource.ConvertValue(value, field.Property.PropertyType),
                    DataFieldKind.Parent => this.ResolveReference(value as string),
                    _ => MaterializeRows(value as List<Dictionary<string, object?>>, field.Property.PropertyType)
                };
                field.Property.SetValue(obj, fieldValue);
            }
            // The id is set before the children are rebuilt.
            if (obj is IDbIdProvider idProvider)
            {
                idProvider.DbId = this.Id;
            }
            if (obj is DbKit readKit && this._values.TryGetValue(ChildrenKey, out object? children) && children is List<Dictionary<string, object?>> rows)
            {
                this.MaterializeChildren(readKit, rows);
            }
            if (obj is DbObject read)
            {
                read.IsDbSerialization = false;
            }
            return obj;
        }

        /// <summary>
        /// Элементы комплекта для хранения: тип, идентификатор, свойства с
        /// <see cref="DatabaseSerializableAttribute"/> (простые — значением, ссылки на записи — строкой
        /// «таблица:идентификатор» под именем с «@») и вложенные элементы.
        /// </summary>
        private List<Dictionary<string, object?>> ChildrenOf(Studio.Tree.ItemComposite parent)
        {
            // Each DbKitItem child becomes one dictionary holding its type, DbId, serializable
            // properties and, recursively, its own children. Children of other types are not
            // stored.
            var rows = new List<Dictionary<string, object?>>();
            foreach (DbKitItem child in parent.Children.OfType<DbKitItem>())
            {
                // The type is written as "FullName, AssemblyName" so that Type.GetType in
                // MaterializeChildren can load it from that assembly.
                var row = new Dictionary<string, object?>
                {
                    [TypeKey] = child.GetType().FullName + ", " + child.GetType().Assembly.GetName().Name,
                    [DbIdKey] = child.DbId
                };
                foreach (PropertyInfo property in KitItemProperties(child.GetType()))
                {
                    object? value = property.GetValue(child);
                    if (IsSimple(property.PropertyType))
                    {
                        row[property.Name] = value;
                    }
                    else if (value is IList records)
                    {
                        // A list of records is joined with "|". For example, ids 3 and 7 in table
                        // "Bolt" give "Bolt:3|Bolt:7". A null element yields an empty entry, as in
                        // "Bolt:3||Bolt:7", which is dropped on load.
                        row[ReferenceListPrefix + property.Name] = string.Join(ReferenceSeparator, records.Cast<object>().Select(this.ReferenceOf));
                    }
                    else if (value is not null)
                    {
                        // A null non-simple value is not written at all, so on load the property
                        // keeps its constructor default.
                        row[ReferencePrefix + property.Name] = this.ReferenceOf(value);
                    }
                }
                // The children key is added only when there are children, so leaf items have no
                // nested list.
                if (child.Children.Count > 0)
                {
                    row[ChildrenKey] = this.ChildrenOf(child);
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Восстанавливает элементы комплекта, сохранённые <see cref="ChildrenOf"/>.
        /// </summary>
        private void MaterializeChildren(Studio.Tree.ItemComposite parent, List<Dictionary<string, object?>> rows)
        {
            // Existing children are cleared first so that building again does not duplicate items.
            parent.Children.Clear();
            foreach (Dictionary<string, object?> row in rows)
            {
                // An unknown type name throws rather than silently dropping the item.
                Type type = Type.GetType((string)row[TypeKey]!, throwOnError: true)!;
                // nonPublic allows item types whose parameterless constructor is not public.
                var child = (DbKitItem)Activator.CreateInstance(type, nonPublic: true)!;
                child.IsDbSerialization = true;
                // Convert.ToInt32 accepts the stored value whether it is an int or numeric text.
                child.DbId = Convert.ToInt32(row[DbIdKey], System.Globalization.CultureInfo.InvariantCulture);
                parent.Children.Add(child);
                foreach (PropertyInfo property in KitItemProperties(type))
                {
                    // Lookups are tried in order: plain name, then "@" plus name for a single
                    // reference, then "@@" plus name for a reference list.
                    if (IsSimple(property.PropertyType) && row.TryGetValue(property.Name, out object? value))
                    {
                        property.SetValue(child, DataTypedSource.ConvertValue(value, property.PropertyType));
                    }
                    else if (row.TryGetValue(ReferencePrefix + property.Name, out object? reference))
                    {
                        property.SetValue(child, this.ResolveReference(reference as string));
                    }
                    else if (row.TryGetValue(ReferenceListPrefix + property.Name, out object? references)
                             && Activator.CreateInstance(property.PropertyType) is IList list)
                    {
                        // A null stored string is treated as empty, which gives an empty list.
                        // Empty entries between separators are skipped.
                        foreach (string item in ((string?)references ?? string.Empty).Split(ReferenceSeparator, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // A reference whose record is not found adds null to the list.
                            list.Add(this.ResolveReference(item));
                        }
                        property.SetValue(child, list);
                    }
                }
                if (row.TryGetValue(ChildrenKey, out object? nested) && nested is List<Dictionary<string, object?>> nestedRows)
                {
                    this.MaterializeChildren(child, nestedRows);
                }
                // The flag is cleared only after the nested children are built.
                child.IsDbSerialization = false;
            }
        }

        /// <summary>
        /// Only public properties with a public setter, no index parameters and
        /// DatabaseSerializableAttribute are stored for kit items.
        /// </summary>
        private static IEnumerable<PropertyInfo> KitItemProperties(Type type) =>
            type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() is not null && p.GetIndexParameters().Length == 0
                            && p.GetCustomAttribute<DatabaseSerializableAttribute>() is not null);

        /// <summary>
        /// The reserved keys start with "__" and share the row dictionary with property names.
        /// </summary>
        private const string ChildrenKey = "__Children";
        private const string TypeKey = "__Type";
        private const string DbIdKey = "__DbId";
        private const string ReferencePrefix = "@";
        /// <summary>
        /// The list prefix "@@" differs from "@" plus a name, so single and list references never
        /// collide. Lookups use exact keys.
        /// </summary>
        private const string ReferenceListPrefix = "@@";
        private const string ReferenceSeparator = "|";

        /// <summary>
        /// Every table whose type accepts the value is searched. A row is matched first by identity
        /// with its cached object, reading the field directly so that no row gets materialized, and
        /// then by DbId. The first match wins. Null gives null; no match throws.
        /// </summary>
        private string? ReferenceOf(object? value)
        {
            if (value is null)
            {
                return null;
            }
            foreach (IDataTypedSource table in this._table.DataSource.DataTypedSources)
            {
                if (!table.DataType.IsInstanceOfType(value))
                {
                    continue;
                }
                IDataObject? row = table.DataObjects.FirstOrDefault(o => ReferenceEquals(((DataObject)o)._object, value))
                                   ?? (value is IDbIdProvider p ? table.DataObjects.FirstOrDefault(o => o.Id == p.DbId) : null);
                if (row is not null)
                {
                    return $"{table.Name}:{row.Id}";
                }
            }
            throw new InvalidOperationException("Ссылка указывает на запись, которой нет в базе.");
        }

        /// <summary>
        /// The part after the last ':' is the id, so "Bolt:12" gives table "Bolt" and id 12. A name
        /// containing ':' still splits correctly. A missing table or record yields null.
        /// </summary>
        private object? ResolveReference(string? reference)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return null;
            }
            int separator = reference.LastIndexOf(':');
            string tableName = reference[..separator];
            int id = int.Parse(reference[(separator + 1)..], System.Globalization.CultureInfo.InvariantCulture);
            return ((DataSource)this._table.DataSource).Find(tableName, id)?.Object;
        }

        /// <summary>
        /// A null list is stored as null, not as an empty list. Null items are skipped, and each
        /// other item becomes a dictionary of its RowProperties values.
        /// </summary>
        private static List<Dictionary<string, object?>>? RowsOf(IList? list)
        {
            if (list is null)
            {
                return null;
            }
            var rows = new List<Dictionary<string, object?>>();
            foreach (object? item in list)
            {
                if (item is null)
                {
                    continue;
                }
                rows.Add(RowProperties(item.GetType()).ToDictionary(p => p.Name, p => p.GetValue(item)));
            }
            return rows;
        }

        /// <summary>
        /// The row type is the first generic argument of the list type, or object otherwise, which
        /// has no simple properties and so yields empty rows. Properties absent from a dictionary
        /// keep their defaults.
        /// </summary>
        private static object? MaterializeRows(List<Dictionary<string, object?>>? rows, Type listType)
        {
            if (rows is null)
            {
                return null;
            }
            var list = (IList)Activator.CreateInstance(listType)!;
            Type rowType = listType.IsGenericType ? listType.GetGenericArguments()[0] : typeof(object);
            foreach (Dictionary<string, object?> values in rows)
            {
                object row = Activator.CreateInstance(rowType)!;
                foreach (PropertyInfo property in RowProperties(rowType))
                {
                    if (values.TryGetValue(property.Name, out object? value))
                    {
                        property.SetValue(row, DataTypedSource.ConvertValue(value, property.PropertyType));
                    }
                }
                list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// Сохраняемые свойства строки списка: открытые простые свойства для чтения и записи.
        /// </summary>
        internal static IEnumerable<PropertyInfo> RowProperties(Type rowType) =>
            rowType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType));

        /// <summary>
        /// Nullable wrappers are unwrapped, so int? counts as simple. DateTime is not a primitive
        /// and is therefore not simple.
        /// </summary>
        internal static bool IsSimple(Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            return target.IsPrimitive || target.IsEnum || target == typeof(string) || target == typeof(decimal);
        }

        private readonly DataTypedSource _table;
        private readonly Dictionary<string, object?> _values;
        /// <summary>
        /// Null until the first Object read or SaveObject call.
        /// </summary>
        private object? _object;
    }
}
