using Prisarix.Common.Guard;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Provides a variety of methods for classifying excludable IFC objects.
/// </summary>
public static class IfcExcludableObjects
{
    private const string IfcProjectClassName = "IfcProject";

    /// <summary>
    /// Gets a value indicating whether object represents an element that can be excluded from the project.
    /// </summary>
    /// <param name="instanceDto"> IFC data transfer object that represent an object instance. </param>
    /// <returns> True when object is neither of spatial element kind nor an IfcProject. </returns>
    public static bool IsExcludable(ObjectInstanceDataTransferObject instanceDto)
    {
        ThrowIf.Argument.IsNull(instanceDto);

        return !IfcSpatialElements.IsSpatialElement(instanceDto) &&
               !instanceDto.IfcObjectClass.Name.Equals(IfcProjectClassName, StringComparison.Ordinal);
    }
}
