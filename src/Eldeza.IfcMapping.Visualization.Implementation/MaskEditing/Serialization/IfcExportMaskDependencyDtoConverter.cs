/*
 * Converts export mask dependencies to DTOs, and tests whether a DTO describes a given dependency,
 * delegating the key conversion in both directions to a key converter. The DependencyType and
 * DtoType properties let a lookup pick this converter by either type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.Guard;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;


[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcExportMaskDependencyDtoConverter: IIfcMaskDependencyDtoConverter {

    private readonly DtoIfcMappingExportMaskDependencyConverter _keyConverter = new();

    public Type DependencyType => typeof(IfcExportMaskDependency);

    public Type DtoType => typeof(IfcExportMaskDependencyDto);

    public IfcMaskDependencyDto ToDto(IfcMaskDependency dependency) {
        ThrowIf.Argument.IsNull(dependency, nameof(dependency));

        // The direct cast throws InvalidCastException when any other dependency type is passed, so
        // callers must pick this converter by DependencyType.
        return new IfcExportMaskDependencyDto {
            Key = _keyConverter.ToDto(((IfcExportMaskDependency)dependency).Key),
        };
    }

    public bool Matches(IfcMaskDependencyDto dto, IfcMaskDependency dependency) {
        ThrowIf.Argument.IsNull(dto, nameof(dto));
        ThrowIf.Argument.IsNull(dependency, nameof(dependency));

        // A mismatch returns false instead of throwing. This covers a wrong dependency or DTO
        // type, or a key missing FamilyFacadeId, FieldId or FieldId.DataName, and it means FromDto
        // only ever receives keys that have those parts.
        if (dependency is not IfcExportMaskDependency exportDependency ||
            dto is not IfcExportMaskDependencyDto concreteDto ||
            concreteDto is not {
                Key: {
                     FamilyFacadeId: not null,
                     FieldId: {
                         DataName: not null,
                     }
                }
            }) {

            return false;
        }

        // The key is rebuilt from the DTO and compared by Equals, so a match depends on the key
        // type's equality, not on reference identity.
        return _keyConverter.FromDto(concreteDto.Key).Equals(exportDependency.Key);
    }

}
