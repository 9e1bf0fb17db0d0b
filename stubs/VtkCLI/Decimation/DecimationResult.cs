// Stand-in for the VTK decimation wrapper's (VtkCLI) decimation result.
using Guard;

namespace VtkCLI.Decimation;

/// <summary>
/// The outcome of one <see cref="MeshDecimation.Decimate"/> call.
/// </summary>
public sealed class DecimationResult
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DecimationResult"/> class.
	/// </summary>
	/// <param name="decimatedMesh">The decimated mesh.</param>
	/// <exception cref="System.ArgumentNullException">decimatedMesh is null.</exception>
	public DecimationResult(Primitives.Mesh decimatedMesh)
	{
		ThrowIf.Argument.IsNull(decimatedMesh, nameof(decimatedMesh));

		DecimatedMesh = decimatedMesh;
	}

	/// <summary>
	/// Gets the decimated mesh.
	/// </summary>
	public Primitives.Mesh DecimatedMesh { get; }
}
