using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds the spatial structure of an exported project in one IFC schema.
/// </summary>
internal interface IIfcProjectBuilder
{
    IIfcSiteBuilder SiteBuilder { get; }

    IIfcBuildingBuilder CreateBuilding(BuildingDto building, StringIfcGuid globalId, in TransformationDataTransferObject transformation);

    IIfcStoreyBuilder CreateStorey(LevelDto level, StringIfcGuid globalId, in TransformationDataTransferObject transformation);

    IIfcSpaceBuilder CreateSpace(RoomDto room, StringIfcGuid globalId, in TransformationDataTransferObject transformation);

    IIfcElementBuilder CreateElement(string ifcClassName, string name, StringIfcGuid globalId, in TransformationDataTransferObject transformation);

    IIfcSystemBuilder CreateSystem(string name);

    /// <summary>
    /// The builder of the type object; equal object types share one.
    /// </summary>
    IIfcTypeBuilder GetOrCreateType(ObjectTypeDataTransferObject objectType);
}
