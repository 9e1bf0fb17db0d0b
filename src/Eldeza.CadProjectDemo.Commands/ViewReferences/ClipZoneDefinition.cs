using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

/// <summary>
/// The complete definition of a newly added clip zone from the picked contour and the clip zone
/// height values.
/// </summary>
internal sealed record ClipZoneDefinition
{
    /// <param name="contour">The clip zone contour lying on the bottom plane of the clip zone.</param>
    /// <param name="height">The clip zone height along its vertical axis.</param>
    public ClipZoneDefinition(
        ConstantList<Position3D> contour,
        Length height)
    {
        // The contour must be an initialized list and the height non-null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(height);

        Contour = contour;
        Height = height;
    }

    /// <summary>
    /// The jig passes these points already seated on the clip zone bottom plane.
    /// </summary>
    public ConstantList<Position3D> Contour { get; }

    public Length Height { get; }
}
