/*
 * Reflection helpers that classify a Type or pull generic arguments, interfaces and attributes
 * from it, each rejecting null input through Guard. The two getters throw rather than return null
 * when nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace Eldeza.Utils
{
    public static class TypeExtensions
    {
        public static bool IsEnumerableExceptingString(this Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Strings implement IEnumerable over their characters, so they are excluded
            // explicitly.
            return typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string);
        }

        public static bool HasConstructor(this Type type, params Type[] types)
        {
            Guard.ThrowIf.Argument.IsNull(types, nameof(types));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // GetConstructor with a type array matches public instance constructors by exact
            // parameter types; an empty array asks for a parameterless one.
            return type.GetConstructor(types) != null;
        }

        public static bool IsGenericList(this Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Matches only List<> itself, not subclasses or other IList<T> types.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        public static bool TryGetReadOnlyDictionaryGenericTypes(
            this Type type,
            [MaybeNullWhen(false)] out Type keyType,
            [MaybeNullWhen(false)] out Type valueType)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Only the IReadOnlyDictionary<,> type itself matches; a Dictionary<string, int> that
            // merely implements it returns false.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>))
            {
                keyType = type.GetGenericArguments()[0];
                valueType = type.GetGenericArguments()[1];

                return true;
            }

            keyType = null;
            valueType = null;
            return false;
        }

        public static Type GetGenericInterface(this Type type, Type genericInterfaceDefinitionType)
        {
            Guard.ThrowIf.Argument.IsNull(genericInterfaceDefinitionType, nameof(genericInterfaceDefinitionType));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // When several constructions of the interface are implemented, such as
            // IEnumerable<int> and IEnumerable<string>, the first one GetInterfaces reports is
            // returned.
            var interfaceType = type.GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericInterfaceDefinitionType);

            Guard.ThrowIf.Variable.IsNull(interfaceType, nameof(interfaceType));

            return interfaceType;
        }

        public static TAttribute GetAttributeOrThrow<TAttribute>(this Type type)
            where TAttribute : Attribute
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            var attribute = type.GetCustomAttribute<TAttribute>();
            Guard.ThrowIf.Variable.IsNull(attribute, nameof(attribute));

            return attribute;
        }
    }
}
