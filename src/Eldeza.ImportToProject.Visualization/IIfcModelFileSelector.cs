/*
 * Contract for picking an IFC model file; the path is set only when TrySelectFile returns true.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.IfcImport.Primitives;

namespace Eldeza.ImportToProject.Visualization;

public interface IIfcModelFileSelector
{
	bool TrySelectFile([MaybeNullWhen(false)] out IfcModelFilePath filePath);
}
