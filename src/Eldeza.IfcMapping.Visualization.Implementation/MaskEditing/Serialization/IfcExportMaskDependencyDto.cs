/*
 * Serializable DTO for an export mask dependency that carries only the converted key.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

[Serializable]
internal sealed class IfcExportMaskDependencyDto: IfcMaskDependencyDto {
    public DtoIfcMappingExportMaskDependency Key { get; init; } = default!;
}
