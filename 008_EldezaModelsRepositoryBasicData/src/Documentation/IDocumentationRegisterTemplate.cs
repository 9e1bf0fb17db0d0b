namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Facade of the family that makes its product a documentation register template.
/// </summary>
public interface IDocumentationRegisterTemplate : ITemplateProduct;
