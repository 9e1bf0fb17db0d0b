/*
 * Draws a stamp that holds one table into a recording through the world draw wrapper, and checks
 * that two block primitives are recorded.
 */
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments: a stamp drawn into a drawing on the host stand-in.
/// </summary>
public sealed class StampDrawingTests
{
    [Fact]
    public void A_stamp_draws_its_frame_block_and_then_each_table_block_into_the_host()
    {
        var host = new RecordingWorldDraw();
        // The wrapper and its geometry both write into the same recording.
        var draw = new GiWorldDraw(host, new GiWorldGeometry(host, new PositiveScalar(1000)), DummyLineTypeToObjectIdConverter.Instance);
        var stamp = new StampDrawState(new ObjectId(null, 1), TransformationMatrixStruct.Identity,
            ConstantList.Create(new StampTableDrawState(new ObjectId(null, 2), TransformationMatrixStruct.Identity)),
            ConstantList<StampTemplateNotFoundFrameDrawState>.Empty, default);

        stamp.Draw(draw, null!);

        // Only the primitive kinds are compared, so exactly two primitives, both blocks, must be
        // recorded.
        Assert.Equal(new[] { "Block", "Block" }, host.Primitives.ConvertAll(primitive => primitive.Kind));
    }
}
