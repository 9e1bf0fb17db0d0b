/*
 * Maps xBIM IFC4 single-value and list-value property interfaces to the importer's property DTOs.
 */
using Eldeza.IfcImport.Primitives;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5;

internal interface IPropertyDataTransferObjectProvider
{
    PropertyDataTransferObject GetSingleValueProperty(IIfcPropertySingleValue property);
    PropertyDataTransferObject GetListValueProperty(IIfcPropertyListValue property);
}
