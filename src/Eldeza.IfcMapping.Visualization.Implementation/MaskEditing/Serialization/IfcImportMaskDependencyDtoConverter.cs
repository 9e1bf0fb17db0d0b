/*
 * Converts import mask dependencies to DTOs and tests whether a DTO describes a given dependency.
 * A key converter rebuilds and compares keys, and the two type properties let a lookup pick this
 * converter by dependency type or by DTO type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.Guard;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;


[SuppressMessage(
    "Major Code Smell",
    "S3604: Member initializer values should not be redundant",
    Justification = """
Analyzer bug: Inherited members are considered redundant.
https://github.com/SonarSource/sonar-dotnet/issues/5656
""")]
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcImportMaskDependencyDtoConverter: IIfcMaskDependencyDtoConverter {

    private readonly DtoIfcMappingImportMaskDependencyConverter _keyConverter = new();

    public Type DependencyType => typeof(IfcImportMaskDependency);

    public Type DtoType => typeof(IfcImportMaskDependencyDto);

    public IfcMaskDependencyDto ToDto(IfcMaskDependency dependency) {
        ThrowIf.Argument.IsNull(dependency, nameof(dependency));

        // The direct cast throws InvalidCastException for any other dependency type, so callers
        // must choose this converter by DependencyType.
        return new IfcImportMaskDependencyDto {
            Key = _keyConverter.ToDto(((IfcImportMaskDependency)dependency).Key),
        };
    }

    public bool Matches(IfcMaskDependencyDto dto, IfcMaskDependency dependency) {
        ThrowIf.Argument.IsNull(dto, nameof(dto));
        ThrowIf.Argument.IsNull(dependency, nameof(dependency));

        // False is returned without calling FromDto when either type differs, or when the key
        // lacks a property set name, a property name, or a type id with at least one Guid. For
        // example, a DTO whose Guids list is empty does not match.
        if (dependency is not IfcImportMaskDependency importDependency ||
            dto is not IfcImportMaskDependencyDto concreteDto ||
            concreteDto is not {
                Key: {
                    IfcPropertySetName: not null,
                    IfcPropertyName: not null,
                    IfcPropertyTypeId: {
                        Guids: { Count: > 0 },
                    }
                }
            }) {

            return false;
        }

        // Only a complete key reaches this point. It is rebuilt and compared by the key type's
        // Equals.
        return _keyConverter.FromDto(concreteDto.Key).Equals(importDependency.Key);
    }

}
