using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// IFC-свойство с типом его значения; <see cref="TypeDefinitionId.Empty"/>, если тип не задан.
/// </summary>
public sealed record TypedIfcPropertyInfo(IfcPropertyInfo PropertyInfo, TypeDefinitionId ValueTypeDefinitionId);
