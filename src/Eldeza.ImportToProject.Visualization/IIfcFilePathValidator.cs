/*
 * Contract that checks an IFC model file path and reports the result as an IfcFileStatus.
 */
using Eldeza.IfcImport.Primitives;

namespace Eldeza.ImportToProject.Visualization;

public interface IIfcFilePathValidator
{
	IfcFileStatus Validate(IfcModelFilePath path);
}
