// Stand-in for the VTK decimation wrapper's (VtkCLI) mesh primitive: a triangle mesh as vertices and a
// flat index list, three indices per triangle.
using System.Collections.Generic;
using Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Primitives;

/// <summary>
/// A triangle mesh: vertices and a flat list of indices into them, three per triangle.
/// </summary>
public sealed class Mesh
{
	/// <summary>
	/// Initializes a new instance of the <see cref="Mesh"/> class.
	/// </summary>
	/// <param name="vertices">The vertices.</param>
	/// <param name="indices">The indices into <paramref name="vertices"/>, three per triangle.</param>
	/// <exception cref="System.ArgumentNullException">At least one argument is null.</exception>
	public Mesh(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
	{
		ThrowIf.Argument.IsNull(vertices, nameof(vertices));
		ThrowIf.Argument.IsNull(indices, nameof(indices));

		Vertices = vertices;
		Indices = indices;
	}

	/// <summary>
	/// Gets the vertices.
	/// </summary>
	public IReadOnlyList<Position3D> Vertices { get; }

	/// <summary>
	/// Gets the indices into <see cref="Vertices"/>, three per triangle.
	/// </summary>
	public IReadOnlyList<int> Indices { get; }
}
