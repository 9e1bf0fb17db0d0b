using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Facade of a family whose product is a table placed on a view, such as a documentation register.
/// </summary>
public interface IPlacedTable : IPredefinedFamilyFacade;
