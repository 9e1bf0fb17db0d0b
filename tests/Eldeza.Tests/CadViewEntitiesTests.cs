using System;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.Tests;

/// <summary>
/// 115's detail level rules: a viewport's geometry for scaled content, the clip reference paths that key
/// the viewports gathered for underlayers.
/// </summary>
public sealed class CadViewEntitiesTests
{
    [Fact]
    public void Content_drawn_at_scale_two_gets_half_the_pixel_size_and_a_frame_scaled_by_two()
    {
        var frame = new ViewportFrame(TransformationMatrixStruct.Identity, default, default);

        var scaled = new ViewportGeometry(frame, ValueObjectsAccess.Meter.FromMeter(0.004)).ForScaledContent(new PositiveScalar(2));

        Assert.Equal(ValueObjectsAccess.Meter.FromMeter(0.002), scaled.PixelSize);
        Assert.Equal(new Vector3(2, 0, 0), scaled.Frame.WorldToEyeTransformation.XAxis());
    }

    [Fact]
    public void Clip_reference_paths_are_equal_only_with_the_same_families_in_the_same_order()
    {
        var model = new ModelId(Guid.NewGuid());
        var a = new FamilyId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid())));
        var b = new FamilyId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid())));

        Assert.Equal(new ClipReferencePath(ConstantList.Create(a, b)), new ClipReferencePath(ConstantList.Create(a, b)));
        Assert.NotEqual(new ClipReferencePath(ConstantList.Create(a, b)), new ClipReferencePath(ConstantList.Create(b, a)));
    }
}
