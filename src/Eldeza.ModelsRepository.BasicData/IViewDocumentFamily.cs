using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family that belongs to a view document.
/// </summary>
public interface IViewDocumentFamily : IPredefinedFamilyFacade;
