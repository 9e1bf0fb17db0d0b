using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family that filters what a view document shows.
/// </summary>
public interface IViewDocumentFilter : IPredefinedFamilyFacade;
