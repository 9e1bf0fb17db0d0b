using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of a simple leader while its two points are picked: the extension line point first,
/// then the leader point; the line between them follows the cursor. Its result is the leader's
/// global position at the extension line point's height. Written from its callers (Eldeza.CadProjectDemo.Commands's leader
/// adding commands).
/// </summary>
public class LeaderJigRepresentation : JigRepresentationBase<LeaderParameters>
{
    private const int ExtensionLinePointIndex = 0;
    private const int LeaderPointIndex = 1;

    private readonly LeaderType _leaderType;

    public LeaderJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : this(dwgViewDataEntry, LeaderType.Simple)
    {
    }

    protected LeaderJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry, LeaderType leaderType)
        : base(dwgViewDataEntry)
    {
        _leaderType = leaderType;
    }

    /// <inheritdoc />
    public override int ExpectedPointsCount => 2;

    /// <inheritdoc />
    public override bool TryGetJigResult([MaybeNullWhen(false)] out LeaderParameters result)
    {
        if (Points.Count < ExpectedPointsCount)
        {
            result = null;
            return false;
        }

        Position3D extensionLinePoint = Points[ExtensionLinePointIndex];
        Position3D leaderPoint = Points[LeaderPointIndex];
        result = new LeaderParameters(
            new LeaderPositionParameters(
                new Position2D(leaderPoint.X, leaderPoint.Y),
                new Position2D(extensionLinePoint.X, extensionLinePoint.Y),
                extensionLinePoint.Z),
            _leaderType);
        return true;
    }

    /// <summary>
    /// Nothing is drawn until the cursor has moved past the first point.
    /// </summary>
    public override void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        if (Points.Count < ExpectedPointsCount)
        {
            return;
        }

        worldDraw.Geometry().Line(Points[ExtensionLinePointIndex], Points[LeaderPointIndex], Vector3.ZAxis);
    }
}
