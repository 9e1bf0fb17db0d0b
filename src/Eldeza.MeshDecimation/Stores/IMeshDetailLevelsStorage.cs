/*
 * Saves detail levels for a mesh and looks them up again; the bool from TryGetDetailLevels tells
 * whether the lookup succeeded.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.MeshDecimation.Stores;

public interface IMeshDetailLevelsStorage
{
    void SetDetailLevels(Eldeza.Mesh.Mesh mesh, ReadOnlyList<DetailLevel> detailLevels);

    bool TryGetDetailLevels(Eldeza.Mesh.Mesh mesh, out ConstantList<DetailLevel> detailLevels);
}
