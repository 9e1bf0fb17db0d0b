using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Projection;

/// <summary>
/// Builds the projection of one isolated mesh onto the Z plane.
/// </summary>
public interface IConcurrentIsolatedProjectionBuilder
{
    /// <summary>
    /// The outline (contouring) of the mesh, flattened onto the Z plane.
    /// </summary>
    ConstantList<Polyline3D> BuildWithContouring(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices);
}
