using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

/// <summary>
/// Идентификатор для доступа к семейству.
/// </summary>
/// <param name="Product">
/// Экземпляр, на который создан доступ к информации о семействах.
/// </param>
/// <param name="FamilyId">
/// Идентификатор семейства.
/// </param>
public sealed record ProductFamilyId(IReadOnlyProduct Product, RepositoryObjectId FamilyId);
