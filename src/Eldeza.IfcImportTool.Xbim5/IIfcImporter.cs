/*
 * Contract for reading an IFC source into a project structure DTO and a transformed graphic view
 * of its shell entities.
 */
using Eldeza.IfcImport.Primitives;
using Eldeza.GraphicPrimitives.DTO;

namespace Eldeza.IfcImportTool.Xbim5;

public interface IIfcImporter
{
    IfcProjectDataTransferObject StructureEntities();
    TransformedGraphicViewDataTransferObject GetShellEntities();
}
