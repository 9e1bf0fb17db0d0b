using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Facade of a table template's root family: the family the template's columns, rows, cells and
/// stamp marker cells name as their template.
/// </summary>
public interface ITableTemplate : IPredefinedFamilyFacade;
