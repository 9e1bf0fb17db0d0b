using Eldeza.Mesh;
using Guard;
using Primitives;
using VtkDecimation = VtkCLI.Decimation.MeshDecimation;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Provides operations with decimation of meshes.
/// </summary>
public sealed class MeshDecimation
{
	private readonly VtkDecimation _decimation;

	/// <summary>
	/// Initializes a new instance of the <see cref="MeshDecimation"/> class.
	/// </summary>
	/// <param name="maxRelativeAreaChanging">A max permitted value of relative area changing (saving precision).
	/// It is a value from [0, 1] interval.</param>
	/// <exception cref="ArgumentOutOfRangeException">maxRelativeAreaChanging is outside of [0, 1] interval.</exception>
	public MeshDecimation(double maxRelativeAreaChanging)
	{
		ThrowIf.Argument.OutOfRange(maxRelativeAreaChanging, 0d, 1d, nameof(maxRelativeAreaChanging));

		// The accumulation mode tracks the largest area error, so maxRelativeAreaChanging bounds
		// the worst-affected area.
		_decimation = new VtkDecimation(
			1d,
			maxRelativeAreaChanging,
			VtkDecimation.AreaErrorAccumulation.MaxArea);
	}

	/// <summary>
	/// Decimates a specified mesh.
	/// </summary>
	/// <param name="mesh">A mesh to decimate.</param>
	/// <returns>Decimated mesh.</returns>
	public Mesh.Mesh Decimate(Mesh.Mesh mesh)
	{
		ThrowIf.Argument.IsNull(mesh, nameof(mesh));

		var originalMesh = new Primitives.Mesh(mesh.Vertices, mesh.Faces);	
		Primitives.Mesh decimatedMesh = _decimation.Decimate(originalMesh).DecimatedMesh;
		
		// Converts back to this library's mesh type so callers never see the decimation library's
		// type.
		return new Mesh.Mesh(decimatedMesh.Vertices, decimatedMesh.Indices);
	}
}
