/*
 * Checks that a move given in a projected view's drawing, once taken into the model by
 * ProjectionTransformationService, moves a point the same way: moving the projected point must
 * equal projecting the point moved in the model. The service's view data comes from FrontView. Its
 * proxy answers two property getters and throws NotSupportedException for any other member, so
 * reading another member fails the test.
 */
using System;
using System.Reflection;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.CadViewEntities's mediator hands a move made on a projected view's drawing to the representation in the model's coordinate system.
/// </summary>
public sealed class ViewRepresentationMediatorTests
{
    [Fact]
    public void A_drawing_move_taken_into_the_model_moves_the_drawn_point_by_the_same_move()
    {
        var service = new ProjectionTransformationService(new FrontView());
        // A translation by (4,5,0) with identity axes, given in drawing coordinates.
        var move = new TransformationMatrixStruct(Point(4, 5, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        var point = Point(1, 2, 3);

        var inModel = service.TransformationInInitialCoordinateSystem(in move);

        // The left side projects the point and then moves it in the drawing; the right side moves
        // it in the model and then projects it.
        Assert.Equal(move.Transform(service.Transform(in point)), service.Transform(inModel.Transform(in point)));
    }

    private static Position3D Point(double x, double y, double z) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(z));

    private sealed class FrontView : IDataCacheEntry<ISpaceDwgViewData>
    {
        public InstanceId Id => default;

        public Type DataIfaceId => typeof(ISpaceDwgViewData);

        public ISpaceDwgViewData GetData() => DispatchProxy.Create<ISpaceDwgViewData, ShownProjection>();
    }

    /// <summary>
    /// A view that shows its projection, its camera looking from the front (the model's Z up the drawing).
    /// </summary>
    public class ShownProjection : DispatchProxy
    {
        /// <summary>
        /// Getters arrive named get_ plus the property name; any other name, or a null method,
        /// falls to the throwing arm.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => targetMethod?.Name switch
        {
            "get_ShowProjection" => true,
            "get_ProjectionTransformationMatrix" => new Eldeza.CommonValueObjects.ProjectionTransformationMatrix(
                new TransformationMatrixStruct(Point(1, 2, 3), new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(0, 1, 0))),
            _ => throw new NotSupportedException(targetMethod?.Name),
        };
    }
}
