using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает реализацию, на которую ссылаются через указанный тип (интерфейс).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ReferredTypeAttribute : Attribute
{
    /// <summary>
    /// Создает пометку.
    /// </summary>
    /// <param name="type">Тип, через который ссылаются на реализацию.</param>
    public ReferredTypeAttribute(Type type)
    {
        Type = type;
    }

    /// <summary>
    /// Тип, через который ссылаются на реализацию.
    /// </summary>
    public Type Type { get; }
}
