namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Represents a possible value of the <see cref="IProductHelper.Mode"/> property.
/// </summary>
public enum GripMode
{
	/// <summary>
	/// Use default transformation of the help object.
	/// </summary>
	Translation = 1,

	/// <summary>
	/// Helper object is handled by the server side and may be transformed in more complicated way.
	/// </summary>
	ServerSideGrip = 2
}
