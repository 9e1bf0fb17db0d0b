/*
 * Holds a label's text and, when the MText creator produced one, a measured MText object laid out
 * at the origin. Draw scales that object uniformly so its measured width matches the placement's
 * target width. When there is no object, or its width is not above zero, Draw writes plain text
 * and sizes it from the character count instead.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using AttachmentPoint = Prisarix.CadInterop.Objects.Primitives.MText.AttachmentPoint;

namespace Eldeza.CadViewDocuments
{
    public sealed record ViewReferenceErrorLabel
    {
        public static ViewReferenceErrorLabel Create(MTextCreator creator, string text)
        {
            Guard.ThrowIf.Argument.IsNull(text);

            // The text is laid out at the origin with a middle-left attachment. Scaling about the
            // origin therefore leaves the anchor in place, and the translation in Draw moves it to
            // the left point on the centre line.
            var data = new MTextData(text)
            {
                TextHeight = Length.Default,
                AttachmentPoint = AttachmentPoint.MiddleLeft,
                Location = Position3D.Zero,
                Normal = Vector3.ZAxis,
                Direction = Vector3.XAxis
            };

            // TryCreate may return null. The constructor then records a zero width, which sends
            // Draw to the plain-text path.
            var measured = creator.TryCreate(data);
            return new ViewReferenceErrorLabel(text, measured);
        }

        /// <summary>
        /// Draws the label centred on <paramref name="placement"/>, as wide as its target width: the
        /// measured text scaled to that width, or, when no text was measured, plain text of the
        /// estimated height.
        /// </summary>
        public void Draw(IGiWorldDraw worldDraw, ViewReferenceLabelPlacement placement)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);
            Guard.ThrowIf.Argument.IsNull(placement);

            var center = placement.Center;
            // The left edge lies half the target width left of the centre. For example, a centre X
            // of 50 mm and a target width of 40 mm give a left X of 30 mm.
            var left = new Position3D(center.X - placement.TargetWidth / 2.0d, center.Y, center.Z);

            // This path also keeps the scale factor below from dividing by a zero width.
            if (_measured is null || !_measuredWidth.GreaterThan(Distance.Zero, Distance.Epsilon))
            {
                var height = EstimateTextHeight(placement.TargetWidth);
                // The insertion point is lowered by half the estimated height, so text of that
                // height is placed around the centre line rather than entirely above it.
                worldDraw.Geometry().Text(
                    new Position3D(left.X, center.Y - height / 2.0d, center.Z),
                    Vector3.ZAxis, Vector3.XAxis, height, Distance.Zero, 0, _text);
                return;
            }

            var geometry = worldDraw.Geometry();
            // The scale factor is target width over measured width: 40 mm over 20 mm scales by 2.
            // The pop below must pair with this push, so that later drawing does not inherit the
            // scale.
            geometry.PushModelTransform(TransformationMatrixStruct.Identity.Scale(placement.TargetWidth / _measuredWidth).WithTranslation(left));
            worldDraw.DrawMText(_measured);
            geometry.PopModelTransform();
        }

        private Length EstimateTextHeight(Distance targetWidth)
        {
            // Each character is given roughly as much height as width: a 40 mm target and 8
            // characters give 5 mm. Empty text returns Length.MinValue and skips the division, and
            // any smaller result is raised to that minimum.
            var length = _text.Length;
            if (length == 0)
                return Length.MinValue;
            var height = targetWidth / length;


            var correctHeight = Length.CreateOrThrow(
                Meter.Max(height, Length.MinValue.Meter));

            return correctHeight;
        }

        private readonly string _text;
        private readonly IMText _measured;
        private readonly Distance _measuredWidth;

        private ViewReferenceErrorLabel(string text, IMText measured)
        {
            _text = text;
            _measured = measured;
            _measuredWidth = measured is not null ? measured.ActualWidth() : Distance.Zero;
        }
    }
}
