using Eldeza.CommonValueObjects;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ParametricModeling;

/// <summary>
/// Reads the host's parametric parts (a parametric graphic's bytes and its variables' values); thread-safe.
/// </summary>
public interface IConcurrentParametricModelExtractor
{
	/// <summary>
	/// The part's meshes in the given colour; none when the part cannot be restored or converted.
	/// </summary>
	IReadOnlyList<ShellEntity> ConvertToMeshes(CancellationToken cancellationToken, byte[] byteArray, Color color,
		IReadOnlyDictionary<string, string> variablesValues);

	/// <summary>
	/// The names of the part's planar sketches; none when the part cannot be restored.
	/// </summary>
	IReadOnlyList<string> ExtractPlanarSketchesNames(CancellationToken cancellationToken, byte[] byteArray,
		IReadOnlyDictionary<string, string> variablesValues);

	/// <summary>
	/// The part's connection points by their sketch names.
	/// </summary>
	IReadOnlyDictionary<string, ConnectionPointInfo> ExtractConnectionPoints(CancellationToken cancellationToken, byte[] byteArray,
		IReadOnlyDictionary<string, string> variablesValues);

	/// <summary>
	/// The part's surface area.
	/// </summary>
	Area ExtractSurfaceArea(CancellationToken cancellationToken, byte[] byteArray,
		IReadOnlyDictionary<string, string> variablesValues);
}
