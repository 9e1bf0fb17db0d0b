using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed partial class StampLayout
{
    /// <summary>
    /// Lays the stamp out from its frame block: the frame at the frame placement, and each table's block at its frame
    /// marker (the attribute definition tagged with the table's marker tag), turned by the marker's rotation and shifted so
    /// that the table's anchor corner lies on the marker. A table whose template is missing gets the template-not-found
    /// frame at its marker instead; a table whose marker the frame lacks is not drawn. Block geometry is in drawing units,
    /// turned into the model's by the drawing scale.
    /// </summary>
    private StampDrawState CreateDrawState(
        GraphicController graphicController,
        StampParts parts,
        ConstantSet<StampTableKind> tablesWithMissingTemplate,
        IDbBlockTableRecord frameBlock,
        TransformationMatrixStruct framePlacement,
        PositiveScalar dwgScale)
    {
        double dwgToModel = 1d / (double)dwgScale;
        TransformationMatrixStruct blockScale = TransformationMatrixStruct.Identity.Scale(dwgToModel);
        ConstantDictionary<string, StampFrameMarker> markers = StampFrameMarkers.Read(graphicController.OpenCadObjectService, frameBlock);
        BoundingBox3D boundBox = graphicController.BoundBoxCalculator.Calculate(frameBlock).TransformBy(framePlacement);

        ConstantList<StampTableDrawState>.Builder tables = ConstantList.CreateBuilder<StampTableDrawState>(parts.Tables.Count);
        ConstantList<StampTemplateNotFoundFrameDrawState>.Builder templateNotFoundFrames = ConstantList.CreateBuilder<StampTemplateNotFoundFrameDrawState>();
        foreach (StampTablePart part in parts.Tables)
        {
            if (!markers.TryGetValue(part.Table.FrameMarkerTag, out StampFrameMarker marker))
                continue;

            TransformationMatrixStruct markerPlacement = (TransformationMatrixStruct)((TransformationMatrix)framePlacement *
                TransformationMatrixStruct.Identity.WithTranslation(marker.Position.ToPoint(dwgToModel))
                    .RotateCoordinateSystem(Vector3.ZAxis, new Angle(marker.Rotation)));

            if (tablesWithMissingTemplate.Contains(part.Table))
            {
                ViewReferenceErrorFrame frame = ViewReferenceErrorFrame.Create(BoundingBox3D.None, GetOrCreateTemplateNotFoundLabel(graphicController.MTextCreator));
                templateNotFoundFrames.Add(new StampTemplateNotFoundFrameDrawState(markerPlacement, frame));
                continue;
            }

            BoundingBox3D tableBoundBox = CalculateBlockBoundBox(graphicController, part.BlockId);
            if (tableBoundBox.IsNone())
                continue;

            TransformationMatrixStruct tablePlacement = (TransformationMatrixStruct)((TransformationMatrix)markerPlacement * part.Table.AnchorCorner.GetShift(tableBoundBox));
            tables.Add(new StampTableDrawState(part.BlockId, (TransformationMatrixStruct)((TransformationMatrix)tablePlacement * blockScale)));
            boundBox = boundBox.AddBoundingBox(tableBoundBox.TransformBy(tablePlacement));
        }

        return new StampDrawState(parts.FrameBlockId, (TransformationMatrixStruct)((TransformationMatrix)framePlacement * blockScale),
            tables.MoveToConstant(), templateNotFoundFrames.MoveToConstant(), boundBox);
    }
}
