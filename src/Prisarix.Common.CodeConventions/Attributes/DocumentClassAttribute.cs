using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Документирует класс, структуру, интерфейс или перечисление публичного API: краткое назначение и,
/// при необходимости, подробности.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum, Inherited = false)]
public sealed class DocumentClassAttribute : Attribute
{
    /// <summary>
    /// Создаёт описание из краткого назначения и необязательных подробностей.
    /// </summary>
    public DocumentClassAttribute(string summary, string? details = null)
    {
        Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
        Summary = summary;
        Details = details;
    }

    /// <summary>
    /// Краткое назначение типа.
    /// </summary>
    public string Summary { get; }

    /// <summary>
    /// Подробности, если они заданы.
    /// </summary>
    public string? Details { get; }
}
