/*
 * Fetches the cut detail levels of one instance from a shared concurrent storage, passing the
 * current mesh and cutting parameters along. As a ref struct it cannot be boxed or stored in a
 * heap field, so each provider lives only on the stack of the call that builds it.
 */
using Eldeza.CadViewEntities.MeshDetailLevelsStoring;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public readonly ref struct DetailLevelsProvider
{
    private readonly IConcurrentInstanceDetailLevelsStorage _instanceDetailLevelsStorage;
    private readonly InstanceId _entityId;

    public DetailLevelsProvider(IConcurrentInstanceDetailLevelsStorage instanceDetailLevelsStorage, InstanceId entityId)
    {
        ThrowIf.Argument.IsNull(instanceDetailLevelsStorage);

        _instanceDetailLevelsStorage = instanceDetailLevelsStorage;
        _entityId = entityId;
    }

    public SetOfCutDetailLevels EvaluateDetailLevels(Mesh.Mesh mesh, MeshCuttingParameters cuttingParameters)
    {
        ThrowIf.Argument.IsNull(mesh);
        ThrowIf.Argument.IsNull(cuttingParameters);

        var detailLevelsNotFound =!_instanceDetailLevelsStorage.TryGetDetailLevelsWithNewParameters(_entityId, mesh, cuttingParameters, out var detailLevels);
        if (detailLevelsNotFound)
        {
            // A miss returns the empty set, and the out value is not used in that case.
            return SetOfCutDetailLevels.Empty;
        }
        return detailLevels;
    }
}
