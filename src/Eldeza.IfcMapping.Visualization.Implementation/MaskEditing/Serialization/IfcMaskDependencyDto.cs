/*
 * Abstract serializable base for dependency DTOs; the protected constructor allows only subclasses
 * to create instances.
 */
using System;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

[Serializable]
internal abstract class IfcMaskDependencyDto {

    protected IfcMaskDependencyDto() { }

}
