using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a drawn graphic symbol, placed in space by its transformation (Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate, Eldeza.ExportViewToDwg.ExportDataBuilding, Eldeza.Bim.CacheControllers and Eldeza.Editor.Basic.Reactors read it).
/// </summary>
public interface IGraphicSymbol : ISpaceDrawable, IBlanketObject, IMultipleFamilyFacade;
