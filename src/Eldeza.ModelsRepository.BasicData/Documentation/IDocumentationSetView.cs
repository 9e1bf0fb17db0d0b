using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Facade of a family whose product is a view placed in a documentation set.
/// </summary>
public interface IDocumentationSetView : IPredefinedFamilyFacade;
