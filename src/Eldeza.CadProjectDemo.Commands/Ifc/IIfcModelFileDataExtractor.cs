/*
 * Asynchronously extracts an IFC project data object from a model file.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.IfcImport.Primitives;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

public interface IIfcModelFileDataExtractor
{
    CadTask<IfcProjectDataTransferObject> ExtractAsync(
        IfcModelFilePath filePath);
}
