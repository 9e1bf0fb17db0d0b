using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над типами (отражение).
/// </summary>
public static class TypeExtensions
{
    /// <summary>
    /// Является ли тип построенным из открытого обобщённого типа <paramref name="openGenericType"/>
    /// (например, <c>IRequire&lt;Foo&gt;</c> для <c>typeof(IRequire&lt;&gt;)</c>).
    /// </summary>
    public static bool IsEqualsToOpenGeneric(this Type type, Type openGenericType)
    {
        ThrowIf.Argument.IsNull(type, nameof(type));
        ThrowIf.Argument.IsNull(openGenericType, nameof(openGenericType));

        return type.IsGenericType && type.GetGenericTypeDefinition() == openGenericType;
    }

    /// <summary>
    /// Перечислим ли тип: это <see cref="IEnumerable{T}"/> или тип, реализующий его (массивы, списки, строка).
    /// </summary>
    public static bool IsIEnumerable(this Type type) =>
        FindEnumerableInterface(type) is not null;

    /// <summary>
    /// Тип элементов перечислимого типа (<c>T</c> для <see cref="IEnumerable{T}"/>).
    /// </summary>
    /// <exception cref="ArgumentException">Тип не реализует <see cref="IEnumerable{T}"/>.</exception>
    public static Type GetCollectionSubType(this Type type)
    {
        var enumerableInterface = FindEnumerableInterface(type)
            ?? throw new ArgumentException($"Type {type} is not an IEnumerable<T>.", nameof(type));

        return enumerableInterface.GetGenericArguments()[0];
    }

    private static Type? FindEnumerableInterface(Type type)
    {
        ThrowIf.Argument.IsNull(type, nameof(type));

        if (type.IsEqualsToOpenGeneric(typeof(IEnumerable<>)))
            return type;

        return type.GetInterfaces().FirstOrDefault(i => i.IsEqualsToOpenGeneric(typeof(IEnumerable<>)));
    }
}
