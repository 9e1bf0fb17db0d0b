namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Вид кода, к которому относится тип.
/// </summary>
public enum CodeKind
{
    /// <summary>
    /// Код ядра.
    /// </summary>
    Core,
}
