/*
 * An immutable clip region: a 2D outline with a plane normal, an elevation and front and back clip
 * distances in meters. Only the contour is validated; the normal and the three distances are
 * stored as given.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;
internal readonly struct ClipFilterBlockSpaceDefinition {
    public ClipFilterBlockSpaceDefinition(
        ConstantList<Position2D> contour,
        Vector3 normal,
        Meter elevation,
        Meter frontClip,
        Meter backClip) {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));

        Contour = contour;
        Normal = normal;
        Elevation = elevation;
        FrontClip = frontClip;
        BackClip = backClip;
    }

    public ConstantList<Position2D> Contour { get; }

    public Vector3 Normal { get; }

    public Meter Elevation { get; }

    public Meter FrontClip { get; }

    public Meter BackClip { get; }
}
