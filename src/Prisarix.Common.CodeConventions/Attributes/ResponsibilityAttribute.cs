using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Описывает ответственность класса: за что он отвечает.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = false)]
public sealed class ResponsibilityAttribute : Attribute
{
    /// <summary>
    /// Создаёт описание ответственности.
    /// </summary>
    public ResponsibilityAttribute(string description)
    {
        Guard.ThrowIf.Argument.IsNull(description, nameof(description));
        Description = description;
    }

    /// <summary>
    /// Ответственность класса.
    /// </summary>
    public string Description { get; }
}
