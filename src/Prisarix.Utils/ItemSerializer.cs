/*
 * Saves a tree item and its descendants as an XmlDocument and restores them onto an existing
 * object. Write and Read recurse in step, one element per item. Each element is named after the
 * item's short type name and carries a type attribute that Read uses to recreate children. Only
 * public read-write properties with ItemPropertySerializableAttribute are stored, as attributes in
 * invariant culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Utils
{
    /// <summary>
    /// Сохраняет элемент дерева в документ XML и читает его обратно: простые свойства с
    /// <see cref="ItemPropertySerializableAttribute"/> — атрибутами, дочерние элементы
    /// <see cref="ItemComposite"/> — вложенными элементами с именем типа.
    /// </summary>
    public sealed class ItemSerializer
    {
        /// <summary>
        /// Сохраняет элемент в новый документ.
        /// </summary>
        public XmlDocument Save(object item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            var document = new XmlDocument();
            document.AppendChild(this.Write(document, item));
            return document;
        }

        /// <summary>
        /// Заполняет элемент из документа; дочерние элементы документа заменяют дочерние элементы элемента.
        /// </summary>
        public void Load(XmlDocument document, object target)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            XmlElement root = document.DocumentElement ?? throw new FormatException("Документ не содержит элемента.");
            this.Read(root, target);
        }

        private XmlElement Write(XmlDocument document, object item)
        {
            // The element name is only the short type name. Reading uses the type attribute
            // instead, which holds the full name plus the assembly's simple name.
            XmlElement element = document.CreateElement(item.GetType().Name);
            element.SetAttribute(TypeAttribute, item.GetType().FullName + ", " + item.GetType().Assembly.GetName().Name);
            foreach (PropertyInfo property in SerializedProperties(item.GetType()))
            {
                object? value = property.GetValue(item);
                // A null value writes no attribute, so Load leaves that property at its current
                // value.
                if (value is not null)
                {
                    element.SetAttribute(property.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
            if (item is ItemComposite composite)
            {
                // Only children that are Item instances are written. Other entries in the
                // collection are skipped.
                foreach (Item child in composite.Children.OfType<Item>())
                {
                    element.AppendChild(this.Write(document, child));
                }
            }
            return element;
        }

        private void Read(XmlElement element, object target)
        {
            foreach (PropertyInfo property in SerializedProperties(target.GetType()))
            {
                // Missing attributes are skipped rather than reset, so Load overwrites only the
                // properties that were saved.
                if (!element.HasAttribute(property.Name))
                {
                    continue;
                }
                string text = element.GetAttribute(property.Name);
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Enums are parsed by name, which matches what Convert.ToString wrote. Other types
                // go through Convert.ChangeType, so "2.5" reads back as 2.5 in any culture.
                object value = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                property.SetValue(target, value);
            }
            if (target is ItemComposite composite)
            {
                // Clearing first makes the document's children replace the existing ones rather
                // than being appended to them.
                composite.Children.Clear();
                foreach (XmlElement childElement in element.ChildNodes.OfType<XmlElement>())
                {
                    Type childType = Type.GetType(childElement.GetAttribute(TypeAttribute), throwOnError: true)!;
                    // Each child type needs a public parameterless constructor and must derive
                    // from Item, or the cast throws. The child is filled completely before it is
                    // added.
                    var child = (Item)Activator.CreateInstance(childType)!;
                    this.Read(childElement, child);
                    composite.Children.Add(child);
                }
            }
        }

        private static PropertyInfo[] SerializedProperties(Type type) =>
            type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanRead && p.CanWrite && p.GetCustomAttribute<ItemPropertySerializableAttribute>() is not null)
                .ToArray();

        private const string TypeAttribute = "type";
    }
}
