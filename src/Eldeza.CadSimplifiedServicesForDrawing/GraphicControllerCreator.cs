using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.MeshDetailLevelsStoring;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Mesh;

namespace Eldeza.CadSimplifiedServicesForDrawing;

/// <summary>
/// Makes the graphic controllers representations draw their graphic parts with outside a host's draw call.
/// </summary>
public static class GraphicControllerCreator
{
    /// <summary>
    /// A controller on the host services of the command's environment, making texts with the given creator, that draws
    /// every mesh at its full precision: no simplified meshes (detail levels) are made for it.
    /// </summary>
    public static GraphicController CreateForDrawingWithMaxPrecision(CadEnvironment cadEnvironment, MTextCreatorBase mTextCreator,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(mTextCreator);
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);

        var hostController = new Prisarix.CadInterop.Objects.CustomObjects.GraphicController(cadEnvironment.OpenCadObjectService,
            cadEnvironment.DocManager, cadEnvironment.Mc3DPartsManipulator, cadEnvironment.CadDatabaseProvider, cadEnvironment.McFlattenService);
        return new GraphicController(hostController, mTextCreator, dwgViewDataEntry,
            new DetailLevelsProvider(FullPrecision.Instance, dwgViewDataEntry.Id));
    }

    /// <summary>
    /// Keeps no simplified meshes, so every mesh is drawn as it is.
    /// </summary>
    private sealed class FullPrecision : IConcurrentInstanceDetailLevelsStorage
    {
        public static readonly FullPrecision Instance = new();

        public bool TryGetDetailLevelsWithNewParameters(InstanceId entityId, Eldeza.Mesh.Mesh mesh, MeshCuttingParameters meshCuttingParameters,
            [MaybeNullWhen(false)] out SetOfCutDetailLevels setOfCutDetailLevels)
        {
            setOfCutDetailLevels = null;
            return false;
        }
    }
}
