using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of a round connection point placed by its insertion point alone: the connection point stands at the
/// picked point, along the world axes, its size zero (it is given later, on its product's properties). Written
/// from its caller (Eldeza.CadProjectDemo.Commands's ConnectionPointCommandBase).
/// </summary>
public sealed class CircleByPointConnectionPointJigRepresentation : ConnectionPointJigRepresentationBase
{
    public CircleByPointConnectionPointJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry)
    {
    }

    /// <inheritdoc />
    public override int ExpectedPointsCount => 1;

    /// <inheritdoc />
    protected override bool TryBuild(IReadOnlyList<Position3D> points, out ConnectionPointParameters result)
    {
        var matrix = new TransformationMatrix(points[0], Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        result = new ConnectionPointParameters(matrix, PipeProfileType.Ellipse, Length.Default, Length.Default, 0);
        return true;
    }
}
