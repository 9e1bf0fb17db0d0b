/*
 * Builds and draws a rectangular frame with an error label inside it. Create checks the label and
 * picks a frame box: the content box, or a fixed fallback box when the content box has no positive
 * width or height. The private constructor derives the label placement from the chosen box once.
 * Draw outlines the box's four edges at its minimum Z and then has the label draw itself at that
 * stored placement.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments
{
    public sealed class ViewReferenceErrorFrame
    {
        #region Static properties & constructors

        /// <summary>
        /// Create uses this box in place of a degenerate content box. Its corners are (80 mm, 0, 0)
        /// and (0, -16 mm, 0), an 80 by 16 mm extent that reaches below the origin along Y.
        /// </summary>
        private static readonly BoundingBox3D FallbackFrameBox = new(
            new Position3D(
                ValueObjectsAccess.Meter.FromMillimeter(80.0D),
                Meter.Zero,
                Meter.Zero
            ),
            new Position3D(
                Meter.Zero,
                ValueObjectsAccess.Meter.FromMillimeter(-16.0D),
                Meter.Zero
            )
        );

        #endregion


        #region Static methods

        public static ViewReferenceErrorFrame Create(BoundingBox3D contentBoundBox, ViewReferenceErrorLabel label)
        {
            Guard.ThrowIf.Argument.IsNull(label);

            return new(SelectFrameBox(contentBoundBox), label);
        }

        #endregion


        #region Fields

        private readonly ViewReferenceErrorLabel _label;
        private readonly ViewReferenceLabelPlacement _labelPlacement;

        #endregion


        #region Constructors

        private ViewReferenceErrorFrame(BoundingBox3D frameBox, ViewReferenceErrorLabel label)
        {
            FrameBox = frameBox;
            _label = label;
            // The placement comes from the chosen box, fallback included, so the label is centred
            // in the frame that is actually drawn, at 80% of its X size.
            _labelPlacement = ViewReferenceLabelPlacement.Create(frameBox); ;
        }

        #endregion


        #region Public properties

        public BoundingBox3D FrameBox { get; }

        #endregion


        #region Public methods

        public void Draw(IGiWorldDraw worldDraw)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);

            DrawFrame(worldDraw.Geometry(), FrameBox);
            _label.Draw(worldDraw, _labelPlacement);
        }

        #endregion


        #region Private methods

        private static BoundingBox3D SelectFrameBox(BoundingBox3D contentBoundBox)
        {
            // Both sizes must exceed zero by more than Epsilon. A box 120 mm wide but 0 mm tall
            // fails this check and gets the fallback box, and so does a single point.
            var isValid = contentBoundBox.XSize().GreaterThan(Distance.Zero, Distance.Epsilon) && 
                contentBoundBox.YSize().GreaterThan(Distance.Zero, Distance.Epsilon);

            if (!isValid) 
                return FallbackFrameBox;

            return contentBoundBox;
        }

        private static void DrawFrame(IGiWorldGeometry geometry, BoundingBox3D frameBox)
        {
            var min = frameBox.Min;
            var max = frameBox.Max;
            // All three derived corners take min.Z, so a box with depth is outlined flat in the
            // plane of its lowest Z.
            var bottomRight = new Position3D(max.X, min.Y, min.Z);
            var topRight = new Position3D(max.X, max.Y, min.Z);
            var topLeft = new Position3D(min.X, max.Y, min.Z);

            // The four lines run min, bottomRight, topRight, topLeft and back to min, which closes
            // the rectangle; each line is given the Z axis as its normal.
            geometry.Line(min, bottomRight, Vector3.ZAxis);
            geometry.Line(bottomRight, topRight, Vector3.ZAxis);
            geometry.Line(topRight, topLeft, Vector3.ZAxis);
            geometry.Line(topLeft, min, Vector3.ZAxis);
        }

        #endregion
    }
}
