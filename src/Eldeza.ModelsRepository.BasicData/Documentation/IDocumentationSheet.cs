using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Facade of a family that makes its product a sheet or document of a documentation set.
/// </summary>
public interface IDocumentationSheet : IPredefinedFamilyFacade;
