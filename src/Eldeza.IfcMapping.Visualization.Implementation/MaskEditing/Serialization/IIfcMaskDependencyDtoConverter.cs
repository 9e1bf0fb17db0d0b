using System;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

/// <summary>
/// Converts a mask dependency of one kind to its clipboard form and tells whether a clipboard form
/// stands for a given dependency.
/// </summary>
internal interface IIfcMaskDependencyDtoConverter
{
    /// <summary>
    /// The kind of dependency this converter takes.
    /// </summary>
    Type DependencyType { get; }

    /// <summary>
    /// The kind of clipboard form this converter gives.
    /// </summary>
    Type DtoType { get; }

    /// <summary>
    /// The clipboard form of <paramref name="dependency"/>.
    /// </summary>
    IfcMaskDependencyDto ToDto(IfcMaskDependency dependency);

    /// <summary>
    /// True when <paramref name="dto"/> is the clipboard form of a dependency with the key of <paramref name="dependency"/>.
    /// </summary>
    bool Matches(IfcMaskDependencyDto dto, IfcMaskDependency dependency);
}
