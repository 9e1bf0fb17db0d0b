namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Facade of a documentation register template product.
/// </summary>
public interface IDocumentationRegisterTemplate : ITemplateProduct;
