using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает класс, построенный по шаблону «строитель».
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class BuilderTemplateAttribute : Attribute
{
    /// <summary>
    /// Автор класса.
    /// </summary>
    public string? Author { get; set; }
}
