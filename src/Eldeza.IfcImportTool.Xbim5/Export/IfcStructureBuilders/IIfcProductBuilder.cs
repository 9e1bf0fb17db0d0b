using Eldeza.CommonValueObjects;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds one product of the exported model: its shapes and its property sets.
/// </summary>
internal interface IIfcProductBuilder
{
    void AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation);

    void AddPropertySet(PropertySetDataTransferObject propertySet);
}
