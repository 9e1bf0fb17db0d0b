using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает тип видом кода, к которому он относится.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CodeKindAttribute(CodeKind kind) : Attribute
{
    /// <summary>
    /// Вид кода.
    /// </summary>
    public CodeKind Kind { get; } = kind;
}
