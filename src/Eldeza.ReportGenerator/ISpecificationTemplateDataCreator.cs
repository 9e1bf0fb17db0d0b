namespace Eldeza.ReportGenerator;

/// <summary>
/// Создает данные шаблона для спецификации.
/// </summary>
public interface ISpecificationTemplateDataCreator
{
    /// <summary>
    /// Создает данные шаблона: путь к шаблону и его свойства с пустыми значениями.
    /// </summary>
    TemplateData Create();
}
