using Prisarix.Common.Guard;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Provides a variety of methods for spatial elements.
/// </summary>
public static class IfcSpatialElements
{
    private const string IfcSiteClassName = "IfcSite";

    /// <summary>
    /// Tries to get a spatial kind of the IFC object.
    /// </summary>
    /// <param name="instanceDto"> IFC data transfer object that represents an object instance. </param>
    /// <param name="spatialKind">
    /// When this method returns, contains the spatial kind of the IFC object if the method returns <see langword="true" />;
    /// Otherwise, <see cref="IfcSpatialKind.Project" />.
    /// </param>
    /// <returns> True when the IFC object is spatial. </returns>
    /// <remarks> Currently, only the <see cref="IfcSpatialKind.Project" /> does not classified as spatial. </remarks>
    public static bool TryGetSpatialKind(ObjectInstanceDataTransferObject instanceDto, out IfcSpatialKind spatialKind)
    {
        ThrowIf.Argument.IsNull(instanceDto);

        if (instanceDto.Level != null)
        {
            spatialKind = IfcSpatialKind.Storey;
            return true;
        }

        if (instanceDto.Building != null)
        {
            spatialKind = IfcSpatialKind.Building;
            return true;
        }

        if (instanceDto.IfcObjectClass.Name.Equals(IfcSiteClassName, StringComparison.Ordinal))
        {
            spatialKind = IfcSpatialKind.Site;
            return true;
        }

        spatialKind = IfcSpatialKind.Project;
        return false;
    }

    /// <summary>
    /// Tries to identify whether the IFC object is a spatial element.
    /// </summary>
    /// <param name="instanceDto"> IFC data transfer object that represents an object instance. </param>
    /// <returns> True when the IFC object is spatial. </returns>
    public static bool IsSpatialElement(ObjectInstanceDataTransferObject instanceDto)
    {
        ThrowIf.Argument.IsNull(instanceDto);

        return TryGetSpatialKind(instanceDto, out _);
    }
}
