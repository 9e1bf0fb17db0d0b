/*
 * Writes a DataSource to an XML file and reads it back, working on each record's stored value
 * dictionary rather than on materialized objects. Save emits a root carrying the branch version,
 * one Table element per table with its next id, and one Row per record. WriteValues and WriteField
 * turn values into typed Field elements and nested List/Item elements. Load rebuilds the
 * dictionaries with ReadValues and ReadField and hands them to each table through AddLoaded.
 * Values whose type tag ReadField does not parse, such as enums, are read back as their text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Prisarix.Data
{
    /// <summary>
    /// Файл базы данных (XML): таблицы, их записи и значения полей записей. Перечисления хранятся
    /// по имени, массивы байтов — в Base64, ссылки на записи — строкой «таблица:идентификатор».
    /// </summary>
    public static class DataSourceFile
    {
        /// <summary>
        /// Сохраняет базу в файл.
        /// </summary>
        public static void Save(DataSource dataSource, string path)
        {
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
            // Load treats a missing BranchVersion attribute as 0.
            var root = new XElement(RootElement, new XAttribute(BranchVersionAttribute, dataSource.BranchVersion));
            // The cast to DataTypedSource gives access to NextId.
            foreach (DataTypedSource table in dataSource.DataTypedSources.Cast<DataTypedSource>())
            {
                var tableElement = new XElement(TableElement,
                    new XAttribute(NameAttribute, table.Name),
                    new XAttribute(NextIdAttribute, table.NextId));
                foreach (DataObject row in table.DataObjects.Cast<DataObject>())
                {
                    var rowElement = new XElement(RowElement, new XAttribute(IdAttribute, row.Id));
                    // Null values are skipped by WriteValues, so a null field and a missing field
                    // load the same way: as an absent key, which Materialize leaves at its
                    // default.
                    WriteValues(rowElement, row.Values);
                    tableElement.Add(rowElement);
                }
                root.Add(tableElement);
            }
            root.Save(path);
        }

        /// <summary>
        /// Читает базу из файла; таблицы создаются для заданных типов данных, таблицы файла без типа пропускаются.
        /// </summary>
        public static DataSource Load(string path, IEnumerable<Type> dataTypes)
        {
            XElement root = XElement.Load(path);
            // Files without the attribute load with branch version 0.
            int branchVersion = (int?)root.Attribute(BranchVersionAttribute) ?? 0;
            var dataSource = new DataSource(dataTypes, branchVersion);
            // Table names must be unique, since ToDictionary throws on a duplicate key.
            Dictionary<string, DataTypedSource> tables = dataSource.DataTypedSources.Cast<DataTypedSource>().ToDictionary(t => t.Name);
            foreach (XElement tableElement in root.Elements(TableElement))
            {
                // Tables in the file with no matching data type are not loaded.
                if (!tables.TryGetValue((string)tableElement.Attribute(NameAttribute)!, out DataTypedSource? table))
                {
                    continue;
                }
                foreach (XElement rowElement in tableElement.Elements(RowElement))
                {
                    table.AddLoaded((int)rowElement.Attribute(IdAttribute)!, ReadValues(rowElement));
                }
                // The larger of the table's current NextId and the stored value is kept, with 1
                // used when the attribute is absent. For example, current 5 and stored 3 leave 5.
                table.NextId = Math.Max(table.NextId, (int?)tableElement.Attribute(NextIdAttribute) ?? 1);
            }
            return dataSource;
        }

        /// <summary>
        /// Пишет значения полей в элемент: простые — элементами поля, списки строк — элементами
        /// списка (строки списка пишутся так же, поэтому списки могут быть вложенными).
        /// </summary>
        private static void WriteValues(XElement element, IEnumerable<KeyValuePair<string, object?>> values)
        {
            foreach (KeyValuePair<string, object?> value in values.Where(v => v.Value is not null))
            {
                // A list of rows becomes a List element with one Item per row. Each Item is
                // written by the same method, so kit child trees nest to any depth.
                if (value.Value is List<Dictionary<string, object?>> rows)
                {
                    var list = new XElement(ListElement, new XAttribute(NameAttribute, value.Key));
                    foreach (Dictionary<string, object?> row in rows)
                    {
                        var item = new XElement(ItemElement);
                        WriteValues(item, row);
                        list.Add(item);
                    }
                    element.Add(list);
                }
                else
                {
                    element.Add(WriteField(value.Key, value.Value!));
                }
            }
        }

        /// <summary>
        /// Читает значения полей, записанные <see cref="WriteValues"/>.
        /// </summary>
        private static Dictionary<string, object?> ReadValues(XElement element)
        {
            // Fields are read before lists, so when both use the same name the list value wins.
            var values = new Dictionary<string, object?>();
            foreach (XElement field in element.Elements(FieldElement))
            {
                values[(string)field.Attribute(NameAttribute)!] = ReadField(field);
            }
            foreach (XElement list in element.Elements(ListElement))
            {
                // Each Item becomes a dictionary, giving the List<Dictionary<string, object?>>
                // shape that DataObject expects for rows and children.
                values[(string)list.Attribute(NameAttribute)!] = list.Elements(ItemElement).Select(ReadValues).ToList();
            }
            return values;
        }

        /// <summary>
        /// Byte arrays are matched before the general cases. Enums are written by name, and doubles
        /// use "R" so they parse back to the same value. Other types, such as decimal or float, are
        /// written as invariant text tagged "string" and are read back as strings.
        /// </summary>
        private static XElement WriteField(string name, object value)
        {
            (string type, string text) = value switch
            {
                byte[] bytes => ("bytes", Convert.ToBase64String(bytes)),
                Enum e => ("enum", e.ToString()),
                string s => ("string", s),
                bool b => ("bool", b ? "true" : "false"),
                int i => ("int", i.ToString(CultureInfo.InvariantCulture)),
                long l => ("long", l.ToString(CultureInfo.InvariantCulture)),
                double d => ("double", d.ToString("R", CultureInfo.InvariantCulture)),
                _ => ("string", Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty)
            };
            return new XElement(FieldElement, new XAttribute(NameAttribute, name), new XAttribute(TypeAttribute, type), text);
        }

        private static object? ReadField(XElement field)
        {
            string text = field.Value;
            // The "enum" and "string" tags, and a missing tag, all return the raw text. For
            // example, an enum value Red comes back as "Red".
            return (string?)field.Attribute(TypeAttribute) switch
            {
                "bytes" => Convert.FromBase64String(text),
                "bool" => bool.Parse(text),
                "int" => int.Parse(text, CultureInfo.InvariantCulture),
                "long" => long.Parse(text, CultureInfo.InvariantCulture),
                "double" => double.Parse(text, CultureInfo.InvariantCulture),
                _ => text
            };
        }

        /// <summary>
        /// These element and attribute names form the file format; changing any of them stops
        /// existing files from loading.
        /// </summary>
        private const string RootElement = "DataBase";
        private const string TableElement = "Table";
        private const string RowElement = "Row";
        private const string FieldElement = "Field";
        private const string ListElement = "List";
        private const string ItemElement = "Item";
        private const string NameAttribute = "Name";
        private const string TypeAttribute = "Type";
        private const string IdAttribute = "Id";
        private const string NextIdAttribute = "NextId";
        private const string BranchVersionAttribute = "BranchVersion";
    }
}
