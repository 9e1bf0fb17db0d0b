using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder;

/// <summary>
/// A graphical layout of a view template with the name of the instance that carries it.
/// </summary>
public sealed record NamedViewTemplateGraphicalLayout(string Name, IDwgViewTemplateGraphicalLayout Family);
