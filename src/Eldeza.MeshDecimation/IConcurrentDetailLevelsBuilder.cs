/*
 * Turns one mesh into a constant list of detail levels.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.MeshDecimation;

public interface IConcurrentDetailLevelsBuilder
{
    ConstantList<DetailLevel> GenerateDetailLevels(Eldeza.Mesh.Mesh mesh);
}
