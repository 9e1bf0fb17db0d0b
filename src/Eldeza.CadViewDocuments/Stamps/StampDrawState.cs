/*
 * Holds what is needed to draw one stamp: the frame block with its placement, the table blocks
 * with theirs, the frames for templates that were not found, and a bounding box. Draw renders them
 * in that order, each inside its own model transform.
 */
using Eldeza.CadViewEntities;

using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed record StampDrawState(ObjectId FrameBlockId,
                                      TransformationMatrixStruct FramePlacement,
                                      ConstantList<StampTableDrawState> Tables,
                                      ConstantList<StampTemplateNotFoundFrameDrawState> TemplateNotFoundFrames,
                                      BoundingBox3D BoundBox)
{
    public void Draw(IGiWorldDraw worldDraw, OpenCadObjectService openCadObjectService)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        IGiWorldGeometry geometry = worldDraw.Geometry();

        // Each using block pops its transform before the next item is drawn. Placements therefore
        // do not stack, and each one applies alone.
        using(geometry.UsingModelTransform(FramePlacement))
        {
            worldDraw.TryDrawBlockTableRecord(openCadObjectService, FrameBlockId);
        }

        foreach(StampTableDrawState table in Tables)
        {
            using(geometry.UsingModelTransform(table.Placement))
            {
                worldDraw.TryDrawBlockTableRecord(openCadObjectService, table.BlockId);
            }
        }

        foreach(StampTemplateNotFoundFrameDrawState frame in TemplateNotFoundFrames)
        {
            using(geometry.UsingModelTransform(frame.Placement))
            {
                // These frames draw their own geometry through their Draw method instead of
                // referencing a block table record.
                frame.Frame.Draw(worldDraw);
            }
        }
    }
}
