/*
 * Converts objects to XElement trees and back using reflection. Write stamps the root with a type
 * attribute and hands it to WriteValue, which recurses through WriteChild for each dictionary
 * entry, list item or selected property. Every child element carries its own type attribute.
 * ReadValue handles the same three shapes in the same order, creating instances and then filling
 * them. The constructor's predicate is the only state, and it chooses the properties for both
 * directions, so writing and reading need the same predicate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Prisarix.Studio
{
    /// <summary>
    /// Сохраняет объекты в XML и читает их обратно по помеченным свойствам. Простые значения
    /// (числа, строки, логические, перечисления) пишутся текстом в инвариантной культуре; списки
    /// и словари — дочерними элементами; вложенные объекты — элементом с атрибутом типа.
    /// </summary>
    public sealed class XmlPropertySerializer
    {
        /// <summary>
        /// Создаёт сериализатор, сохраняющий свойства, для которых <paramref name="isSerialized"/> истинно.
        /// </summary>
        public XmlPropertySerializer(Func<PropertyInfo, bool> isSerialized)
        {
            Guard.ThrowIf.Argument.IsNull(isSerialized, nameof(isSerialized));
            this._isSerialized = isSerialized;
        }

        /// <summary>
        /// Записывает объект в элемент XML с заданным именем.
        /// </summary>
        public XElement Write(string name, object obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            var element = new XElement(name, new XAttribute(TypeAttribute, TypeName(obj.GetType())));
            this.WriteValue(element, obj);
            return element;
        }

        /// <summary>
        /// Читает объект из элемента XML; тип берётся из атрибута типа элемента или из <paramref name="expectedType"/>.
        /// </summary>
        public object? Read(XElement element, Type? expectedType = null)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            // The type attribute wins over expectedType. expectedType is used only when the
            // attribute is absent, and with neither an InvalidOperationException is thrown.
            string? typeName = (string?)element.Attribute(TypeAttribute);
            Type type = typeName is null
                ? expectedType ?? throw new InvalidOperationException($"Для элемента {element.Name} не указан тип.")
                : Type.GetType(typeName, throwOnError: true)!;
            return this.ReadValue(element, type);
        }

        /// <summary>
        /// Chooses the form by runtime type in this order: text, dictionary, list, properties. A
        /// type that implements both IDictionary and IList is therefore written as pairs.
        /// </summary>
        private void WriteValue(XElement element, object value)
        {
            Type type = value.GetType();
            if (IsSimple(type))
            {
                // With the invariant culture, 1.5 is written as "1.5" in any culture, and an enum
                // as its name, which ReadValue parses back with Enum.Parse.
                element.Value = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
                return;
            }
            if (value is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    var pair = new XElement(PairElement);
                    pair.Add(this.WriteChild(KeyElement, entry.Key));
                    // A null value leaves the pair without a Value element, which ReadValue turns
                    // back into a null entry.
                    if (entry.Value is not null)
                    {
                        pair.Add(this.WriteChild(ValueElement, entry.Value));
                    }
                    element.Add(pair);
                }
                return;
            }
            if (value is IList list)
            {
                foreach (object? item in list)
                {
                    // Null list items are dropped, so a list of three items with one null reads
                    // back with two.
                    if (item is not null)
                    {
                        element.Add(this.WriteChild(ItemElement, item));
                    }
                }
                return;
            }
            foreach (PropertyInfo property in SerializedProperties(type, this._isSerialized))
            {
                object? propertyValue = property.GetValue(value);
                if (propertyValue is not null)
                {
                    element.Add(this.WriteChild(property.Name, propertyValue));
                }
            }
        }

        private XElement WriteChild(string name, object value)
        {
            var child = new XElement(name, new XAttribute(TypeAttribute, TypeName(value.GetType())));
            this.WriteValue(child, value);
            return child;
        }

        private object? ReadValue(XElement element, Type type)
        {
            // A child's own type attribute overrides the declared type passed in, so a property
            // declared as object reads back as the runtime type that was written.
            string? typeName = (string?)element.Attribute(TypeAttribute);
            if (typeName is not null)
            {
                type = Type.GetType(typeName, throwOnError: true)!;
            }
            if (IsSimple(type))
            {
                // Nullable values convert through their underlying type: for int?, "42" gives a
                // boxed int 42.
                Type target = Nullable.GetUnderlyingType(type) ?? type;
                return target.IsEnum
                    ? Enum.Parse(target, element.Value)
                    : Convert.ChangeType(element.Value, target, CultureInfo.InvariantCulture);
            }
            // nonPublic: true also allows types whose parameterless constructor is private.
            object instance = Activator.CreateInstance(type, nonPublic: true)
                              ?? throw new InvalidOperationException($"Не удалось создать объект типа {type}.");
            if (instance is IDictionary dictionary)
            {
                // The dictionary's generic arguments are the fallback key and value types for pair
                // elements that have no type attribute.
                Type[] arguments = type.GetGenericArguments();
                foreach (XElement pair in element.Elements(PairElement))
                {
                    object key = this.ReadValue(pair.Element(KeyElement)!, arguments[0])!;
                    XElement? valueElement = pair.Element(ValueElement);
                    dictionary[key] = valueElement is null ? null : this.ReadValue(valueElement, arguments[1]);
                }
                return instance;
            }
            if (instance is IList list)
            {
                Type itemType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                foreach (XElement item in element.Elements(ItemElement))
                {
                    list.Add(this.ReadValue(item, itemType));
                }
                return instance;
            }
            // Properties with no matching child element keep the values the constructor gave them.
            foreach (PropertyInfo property in SerializedProperties(type, this._isSerialized))
            {
                XElement? child = element.Element(property.Name);
                if (child is null)
                {
                    continue;
                }
                object? value = this.ReadValue(child, property.PropertyType);
                // A property without a setter is still read, but the value is not assigned.
                if (property.CanWrite)
                {
                    property.SetValue(instance, value);
                }
            }
            return instance;
        }

        /// <summary>
        /// Both public and non-public instance properties are included. Indexers are excluded
        /// because GetValue would need index arguments.
        /// </summary>
        private static IEnumerable<PropertyInfo> SerializedProperties(Type type, Func<PropertyInfo, bool> isSerialized) =>
            type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.GetIndexParameters().Length == 0 && isSerialized(p));

        private static bool IsSimple(Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            // decimal and string are not primitive types, so they are listed explicitly. Every
            // other type goes through the dictionary, list or property path.
            return target.IsPrimitive || target.IsEnum || target == typeof(string) || target == typeof(decimal);
        }

        private static string TypeName(Type type) => $"{type.FullName}, {type.Assembly.GetName().Name}";

        private const string TypeAttribute = "type";
        private const string PairElement = "Pair";
        private const string KeyElement = "Key";
        private const string ValueElement = "Value";
        private const string ItemElement = "Item";

        private readonly Func<PropertyInfo, bool> _isSerialized;
    }
}
