// Stand-in for Xbim.Common.Metadata (Xbim toolkit, not served): EXPRESS type information read
// from the entity classes' attribute marks.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Xbim.Common.Metadata
{
    /// <summary>Marks a property as the EXPRESS attribute at the given 1-based position.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EntityAttributeAttribute : Attribute
    {
        public EntityAttributeAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }

    /// <summary>Gives the number of explicit attributes of an entity class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExpressArityAttribute : Attribute
    {
        public ExpressArityAttribute(int count)
        {
            Count = count;
        }

        public int Count { get; }
    }

    /// <summary>An explicit attribute of an entity class.</summary>
    public sealed class ExpressMetaProperty
    {
        internal ExpressMetaProperty(PropertyInfo propertyInfo, EntityAttributeAttribute entityAttribute)
        {
            PropertyInfo = propertyInfo;
            EntityAttribute = entityAttribute;
        }

        public PropertyInfo PropertyInfo { get; }

        public EntityAttributeAttribute EntityAttribute { get; }

        public string Name => PropertyInfo.Name;
    }

    /// <summary>EXPRESS view of one entity class.</summary>
    public sealed class ExpressType
    {
        internal ExpressType(Type type)
        {
            Type = type;
            ExpressNameUpper = type.Name.ToUpperInvariant();
            var properties = new SortedDictionary<int, ExpressMetaProperty>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = property.GetCustomAttribute<EntityAttributeAttribute>();
                if (attribute is not null)
                {
                    properties[attribute.Order] = new ExpressMetaProperty(property, attribute);
                }
            }
            Properties = properties;
            int declared = properties.Count == 0 ? 0 : properties.Keys.Max();
            AttributeCount = Math.Max(declared, type.GetCustomAttribute<ExpressArityAttribute>()?.Count ?? 0);
        }

        public Type Type { get; }

        public string ExpressNameUpper { get; }

        /// <summary>Explicit attributes by their 1-based position.</summary>
        public IDictionary<int, ExpressMetaProperty> Properties { get; }

        /// <summary>Number of explicit attributes a STEP record of this type holds.</summary>
        public int AttributeCount { get; }
    }

    /// <summary>The entity and value types of one schema, by upper-case EXPRESS name.</summary>
    public sealed class ExpressMetaData
    {
        private static readonly ConcurrentDictionary<Type, ExpressType> TypesByClass = new();
        private static readonly ConcurrentDictionary<string, ExpressMetaData> BySchemaNamespace = new();

        private readonly Dictionary<string, Type> _entityTypes;
        private readonly Dictionary<string, Type> _valueTypes;

        private ExpressMetaData(string schemaNamespace)
        {
            Type[] schemaTypes = typeof(ExpressMetaData).Assembly.GetTypes()
                .Where(t => t.Namespace is not null && t.Namespace.StartsWith(schemaNamespace + ".", StringComparison.Ordinal))
                .ToArray();
            _entityTypes = schemaTypes
                .Where(t => t.IsClass && typeof(PersistEntity).IsAssignableFrom(t))
                .ToDictionary(t => t.Name.ToUpperInvariant());
            _valueTypes = schemaTypes
                .Where(t => t.IsValueType && typeof(IExpressValueType).IsAssignableFrom(t))
                .ToDictionary(t => t.Name.ToUpperInvariant());
        }

        /// <summary>Metadata of the schema whose classes live under the namespace (e.g. Xbim.Ifc4).</summary>
        public static ExpressMetaData GetMetadata(string schemaNamespace)
            => BySchemaNamespace.GetOrAdd(schemaNamespace, ns => new ExpressMetaData(ns));

        public static ExpressType ExpressTypeOf(Type type) => TypesByClass.GetOrAdd(type, t => new ExpressType(t));

        /// <summary>The entity type of the upper-case name, or null when the schema has none.</summary>
        public ExpressType? ExpressType(string nameUpper)
            => _entityTypes.TryGetValue(nameUpper, out var type) ? ExpressTypeOf(type) : null;

        /// <summary>The defined value type (IFCLABEL, IFCLENGTHMEASURE, ...) of the upper-case name.</summary>
        public Type? ValueType(string nameUpper) => _valueTypes.TryGetValue(nameUpper, out var type) ? type : null;
    }
}
