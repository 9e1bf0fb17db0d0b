using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of a round connection point drawn by three points on its circle: its centre is the circle's, its
/// width and height the circle's diameter, its X axis towards the first point. Written from its caller (Eldeza.CadProjectDemo.Commands's
/// ConnectionPointCommandBase).
/// </summary>
public sealed class CircleConnectionPointJigRepresentation : ConnectionPointJigRepresentationBase
{
    public CircleConnectionPointJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry)
    {
    }

    /// <inheritdoc />
    public override int ExpectedPointsCount => 3;

    /// <inheritdoc />
    protected override bool TryBuild(IReadOnlyList<Position3D> points, out ConnectionPointParameters result)
    {
        if (!CircleBy3PointsFinder.TryFind(points[0], points[1], points[2], out CircleBy3PointsResult? circle))
        {
            result = default;
            return false;
        }

        TransformationMatrixStruct matrix = circle.TransformationMatrix;
        double diameter = 2 * circle.Radius.Meter.ValueInMeter();
        return TryCreate(PipeProfileType.Ellipse, matrix.Translation, matrix.XAxis(), matrix.YAxis(), diameter, diameter,
            out result);
    }
}
