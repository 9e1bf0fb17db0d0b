using System.Collections.Generic;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Данные шаблона для создания документа.
/// </summary>
public sealed class TemplateData
{
    /// <summary>
    /// Создает данные шаблона.
    /// </summary>
    public TemplateData(string path,
                        Dictionary<string, string> customProperties)
    {
        // The dictionary is stored as given, not copied, so later changes by the caller are seen
        // by anyone using this object.
        Guard.ThrowIf.Argument.IsNull(customProperties);
        Guard.ThrowIf.Argument.IsNull(path);

        Path = path;
        CustomProperties = customProperties;
    }

    /// <summary>
    /// Путь к шаблону.
    /// </summary>
    public string Path { get; }

    /// <summary>
    /// The Custom Properties.
    /// </summary>
    public Dictionary<string, string> CustomProperties { get; }
}
