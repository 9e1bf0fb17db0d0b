/*
 * Temporary preview drawn while AddRoomJig collects room points. The jig mutates Points directly,
 * and SubWorldDraw draws whatever the list holds at that moment.
 */
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Utils;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadRoom.Commands;

internal sealed class RoomJigRepresentation : ITemporaryViewRepresentation
{
    public RoomJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));

        DwgViewDataEntry = dwgViewDataEntry;
    }

    public List<Position3D> Points { get; } = new();

    public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

    public void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

        // Two points are drawn as a single open segment.
        if (Points.Count == 2)
        {
            worldDraw.Geometry().Polyline(Points, Vector3.ZAxis);
            return;
        }

        // Zero or one point draws nothing.
        if (Points.Count <= 2)
            return;

        // Three or more points are drawn through a CyclicCollection instead of the plain list used
        // for two points.
        var cyclicCollection = new CyclicCollection<Position3D>(Points);

        worldDraw.Geometry().Polyline(cyclicCollection, Vector3.ZAxis);
    }
}
