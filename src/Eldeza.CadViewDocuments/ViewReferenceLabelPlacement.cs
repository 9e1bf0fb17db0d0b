/*
 * Computes where a label goes and how wide it should be: centred on a region and 80% as wide as
 * the region's X extent. TryCreate works from a contour and sets Z to half a given height above
 * the contour's lowest point. Create uses a box's centre directly.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using System.Runtime.CompilerServices;

namespace Eldeza.CadViewDocuments
{
    public sealed record ViewReferenceLabelPlacement
    {
        /// <summary>
        /// A region 100 mm wide gives an 80 mm target width.
        /// </summary>
        private const double WidthToBoundsWidthRatio = 0.8d;

        public static ViewReferenceLabelPlacement? TryCreate(ReadOnlyList<Position3D> contour, Length height)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
            Guard.ThrowIf.Argument.IsNull(height);

            // An empty contour has no bounds, so it yields null instead of a placement.
            if (contour.IsEmpty)
                return null;

            var bounds = ClipContourGeometry.GetContourBounds(contour);
            var center = bounds.Center();
            var bottomZ = ClipContourGeometry.GetBottomZ(contour);
            // Z is taken from the contour's bottom plus half the height, not from the bounds'
            // centre. With a bottom at 0 and a height of 10 mm, Z is 5 mm.
            var position = new Position3D(center.X, center.Y, bottomZ + (height / 2.0d));

            var targetWidth = Distance.CreateOrThrow(
                bounds.XSize() * WidthToBoundsWidthRatio);

            return new(targetWidth, position);
        }

        public static ViewReferenceLabelPlacement Create(BoundingBox3D box)
        {
            var targetWidth = Distance.CreateOrThrow(
                box.XSize().Meter * WidthToBoundsWidthRatio);

            var position = box.Center();

            return new(targetWidth, position);
        }

        private ViewReferenceLabelPlacement(Distance targetWidth, Position3D center)
        {
            TargetWidth = targetWidth;
            Center = center;
        }

        public Distance TargetWidth { get; }
        public Position3D Center { get; }
    }
}
