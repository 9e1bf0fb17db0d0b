namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Атрибут определения класса <see cref="IGraphicImporter"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class GraphicImporterAttribute : Attribute
{
}
