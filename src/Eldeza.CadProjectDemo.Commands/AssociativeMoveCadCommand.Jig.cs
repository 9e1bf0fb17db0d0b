namespace Eldeza.CadProjectDemo.Commands;

using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// The move's two picks and its plain fallback, which the command calls and no file of the first
/// commit holds; written from the command's calls and the pick methods beside them.
/// </summary>
internal sealed partial class AssociativeMoveCadCommand
{
    /// <summary>
    /// Asks for the base point (or the move keyword) and then the destination point on one jig; the
    /// translation runs from the base point to the destination. A cancel at either pick ends it.
    /// </summary>
    private bool TryJigAssociativeMove(
        CadCommandEnvironmentProvider provider,
        IReadOnlyDictionary<ObjectId, ObjectId> selectionSet,
        PositiveScalar dwgScale,
        CadDocumentCookie documentCookie,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
        out Position3D basePoint,
        out SpaceVector translation)
    {
        translation = SpaceVector.Zero;
        using var jig = provider.CadEnvironment.JigFactory.Create<JigSpaceViewEntity>();

        if (!TryAcquireBasePoint(jig, dwgScale, documentCookie, out basePoint) ||
            !TryAcquireMovePoint(jig, provider, selectionSet, dwgScale, basePoint, documentCookie, dwgViewDataEntry, out var movePoint))
        {
            return false;
        }

        translation = new SpaceVector(movePoint.X - basePoint.X, movePoint.Y - basePoint.Y, movePoint.Z - basePoint.Z);
        return true;
    }

    /// <summary>
    /// Moves each selected view entity by the translation, in the view's coordinates, without its
    /// associated objects.
    /// </summary>
    private static void MoveRealObjects(
        OpenCadObjectService openService,
        SpaceVector translation,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
        IEnumerable<ObjectId> selectedIds)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));

        var matrix = new TransformationMatrixStruct(new Position3D(translation.X, translation.Y, translation.Z), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        foreach (var id in selectedIds)
        {
            using var entityCookie = openService.OpenOrThrow<SpaceRigidViewEntity>(id, OpenMode.ForWrite);
            entityCookie.Object.TransformBy(matrix);
        }
    }
}
