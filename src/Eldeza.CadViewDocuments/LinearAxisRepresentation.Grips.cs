using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The axis line drawn while one of its end grips is dragged.
/// </summary>
internal sealed partial class LinearAxisRepresentation
{
    /// <summary>
    /// Draws from the dragged grip's moved location to the other end (grip 0 is the first point).
    /// </summary>
    public void Draw(IAxis axis, IGiGeometry geometry, InstanceGrip grip, SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(geometry);
        Guard.ThrowIf.Argument.IsNull(grip);

        Draw(axis.InterpolationPoints, geometry, grip.Location + offset, grip.Index);
    }
}
