namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// What <see cref="IIfcFilePathValidator"/> finds at a chosen IFC file path.
/// </summary>
public enum IfcFileStatus
{
	Ok,
	FileNotFound,
	AccessDenied,
	PathTooLong,
}
