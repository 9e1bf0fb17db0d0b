using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает тип (например, фабрику), который создает реализации указанного типа и ссылается на них.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ReferringTypeAttribute : Attribute
{
    /// <summary>
    /// Создает пометку.
    /// </summary>
    /// <param name="type">Тип, на реализации которого ссылается помеченный тип.</param>
    public ReferringTypeAttribute(Type type)
    {
        Type = type;
    }

    /// <summary>
    /// Тип, на реализации которого ссылается помеченный тип.
    /// </summary>
    public Type Type { get; }
}
