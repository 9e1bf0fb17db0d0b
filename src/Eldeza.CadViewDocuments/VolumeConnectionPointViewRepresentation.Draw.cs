using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments
{
    internal sealed partial class VolumeConnectionPointViewRepresentation
    {
        /// <summary>
        /// Draws the connection of <paramref name="parameters"/> in the current model transform:
        /// its outline (cut by its slots, each slot's half circle), its out vector from the origin
        /// along the normal and, in grey, a triangle over the outline's top (+X) that shows which
        /// way is up.
        /// </summary>
        private bool DrawByConnectionParameters(IGiWorldDraw worldDraw, ConnectionPointParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

            var connectionViewGeometry = GetOrCreateConnectionViewGeometry(parameters);
            var geometry = worldDraw.Geometry();

            foreach (var verticesGroup in connectionViewGeometry.VerticesGroups)
            {
                geometry.Polyline(verticesGroup, ConnectionViewGeometry.UnitNormal);
            }

            foreach (var slot in connectionViewGeometry.Slots)
            {
                geometry.Polyline((IReadOnlyList<Position3D>)slot.PolylineVertices.ToArray(), ConnectionViewGeometry.UnitNormal);
            }

            geometry.Line(Position3D.Zero, connectionViewGeometry.OutVector, Vector3.XAxis);

            var top = parameters.Height.Meter / 2;
            var glyphSize = Meter.Max(parameters.Width.Meter, parameters.Height.Meter) * UpDirectionGlyphScale;
            Position3D[] upGlyph =
            [
                new(top, glyphSize, Meter.Zero),
                new(top + glyphSize, Meter.Zero, Meter.Zero),
                new(top, -glyphSize, Meter.Zero),
            ];

            using var traits = worldDraw.SubEntityTraits().NewTraits();
            traits.SetColor(UpGlyphColor);
            geometry.Polygon((IReadOnlyList<Position3D>)upGlyph);

            return true;
        }
    }
}
