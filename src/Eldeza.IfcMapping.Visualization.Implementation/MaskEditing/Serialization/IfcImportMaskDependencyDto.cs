/*
 * Serializable DTO for an import mask dependency that carries only the converted key.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

[Serializable]
internal sealed class IfcImportMaskDependencyDto: IfcMaskDependencyDto {
    public DtoIfcMappingImportMaskDependency Key { get; init; } = default!;
}
