using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Facade of a documentation register template product.
/// </summary>
[PredefinedFamily("1C6480FA-800E-4CEF-A6F8-5E0DC5B7CA0C", "DocumentationRegisterTemplate")]
public interface IDocumentationRegisterTemplate : ITemplateProduct;
