using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает интерфейс, для которого выводится описание интерфейса TypeScript.
/// </summary>
[AttributeUsage(AttributeTargets.Interface, Inherited = false)]
public sealed class TsInterfaceAttribute : Attribute
{
    /// <summary>
    /// Вид выводимого интерфейса.
    /// </summary>
    public TsInterfaceKind Kind { get; set; }
}
