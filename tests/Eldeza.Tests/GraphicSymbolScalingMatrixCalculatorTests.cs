using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelRepository.CommonFamilyHelpers's scaling rules the drawn tables and graphic symbols rest on: the document scale's uniform scaling, and a pipe
/// end's extent at an angle folded by the profile's symmetries.
/// </summary>
public sealed class GraphicSymbolScalingMatrixCalculatorTests
{
    [Fact]
    public void A_document_scale_scales_uniformly_and_a_rectangular_end_s_extent_is_folded_by_its_symmetries()
    {
        var projection = new ConcurrentConnectionPointProjectionCalculator();
        var calculator = (IConcurrentGraphicSymbolScalingMatrixCalculator)new ConcurrentGraphicSymbolScalingMatrixCalculator(projection);

        var scaling = calculator.Calculate(100);
        Assert.Equal((new Vector3(100, 0, 0), new Vector3(0, 100, 0), new Vector3(0, 0, 100), Position3D.Zero),
            (scaling.XAxis(), scaling.YAxis(), scaling.ZAxis(), scaling.Translation));

        // Width 3 and height 4: the height at 0°, the width at 90°, and the same at -90° and 270°.
        var end = new ConnectionPointParameters(TransformationMatrix.Identity, PipeProfileType.Rect,
            Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)), Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(4)), 0);
        double ExtentAt(double degrees) => projection.GetProjectionLengthAtAngle(in end, new Angle(degrees * System.Math.PI / 180)).Meter.ValueInMeter();
        Assert.Equal(4, ExtentAt(0), 9);
        Assert.Equal(3, ExtentAt(90), 9);
        Assert.Equal(3, ExtentAt(-90), 9);
        Assert.Equal(3, ExtentAt(270), 9);
        Assert.Equal(ExtentAt(20), ExtentAt(200), 9);
    }

    [Fact]
    public void In_a_front_view_a_symbol_is_turned_to_face_the_view()
    {
        // The front view's projection: the world's X stays, its Z goes up the sheet, so the view looks along the world's Y.
        var front = new TransformationMatrixStruct(Position3D.Zero, Vector3.XAxis, -Vector3.ZAxis, Vector3.YAxis);

        var placed = new Eldeza.ModelRepository.CommonFamilyHelpers.ConcurrentProductInstanceWithGraphicSymbolTransformationProvider()
            .GetProductInstanceWithGraphicSymbolTransformation(TransformationMatrixStruct.Identity, front);

        Assert.True(placed.ZAxis().IsParallel(Vector3.YAxis));
    }
}
