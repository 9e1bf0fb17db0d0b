using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Поле типа данных, описанное атрибутом поля на свойстве записи.
    /// </summary>
    public sealed class DataField : IDataField
    {
        private DataField(PropertyInfo property, string name, DataFieldKind kind, object? defaultValue)
        {
            this.Property = property;
            this.Name = name;
            this.Kind = kind;
            this.DefaultValue = defaultValue;
        }

        /// <inheritdoc />
        public string Name { get; }

        /// <inheritdoc />
        public PropertyInfo Property { get; }

        /// <summary>
        /// Вид поля
        /// </summary>
        public DataFieldKind Kind { get; }

        /// <summary>
        /// Значение поля у новой записи (для простых полей) или null
        /// </summary>
        public object? DefaultValue { get; }

        /// <summary>
        /// Хранимые поля типа данных: свойства с атрибутом поля, доступные для чтения и записи.
        /// Если поле объявлено несколько раз под одним именем, хранится первое.
        /// </summary>
        public static IReadOnlyList<DataField> Of(Type dataType)
        {
            Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));
            var fields = new List<DataField>();
            foreach (PropertyInfo property in dataType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanRead || !property.CanWrite || property.GetSetMethod() is null || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                DataField? field = Create(property);
                if (field is not null && fields.All(f => f.Name != field.Name))
                {
                    fields.Add(field);
                }
            }
            return fields;
        }

        private static DataField? Create(PropertyInfo property)
        {
            if (property.GetCustomAttribute<DataFieldPrimitiveAttribute>() is { } primitive)
            {
                return new DataField(property, primitive.Name ?? property.Name, DataFieldKind.Primitive, primitive.DefaultValue);
            }
            if (property.GetCustomAttribute<DataFieldParentAttribute>() is { } parent)
            {
                return new DataField(property, parent.Name ?? property.Name, DataFieldKind.Parent, null);
            }
            if (property.GetCustomAttribute<DataFieldListAttribute>() is { } list)
            {
                return new DataField(property, list.Name ?? property.Name, DataFieldKind.List, null);
            }
            return null;
        }
    }
}
