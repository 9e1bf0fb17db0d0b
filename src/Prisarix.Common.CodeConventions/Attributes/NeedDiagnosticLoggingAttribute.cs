using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a type whose calls are to be logged for diagnostics.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class NeedDiagnosticLoggingAttribute : Attribute
{
    /// <summary>
    /// Whether the logging also inspects the contents of the parameters.
    /// </summary>
    public bool DeepParameterInspection { get; set; }
}
