using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Moves a joint element by one of its sides, as <see cref="JointElement.RelocateFromSide"/> does by From.
/// </summary>
public static class JointElementRelocationExtensions
{
    /// <summary>
    /// The element moved so that its To side lands on <paramref name="transformation"/>.
    /// </summary>
    public static JointElement RelocateToSide(this in JointElement jointElement, TransformationMatrix transformation)
    {
        Guard.ThrowIf.Argument.IsNull(transformation);

        return jointElement.Transform(transformation * jointElement.To.Matrix.Inverse());
    }

    /// <summary>
    /// The element shifted, without turning, so that its From side stands at <paramref name="position"/>.
    /// </summary>
    public static JointElement ChangePositionForFromSide(this in JointElement jointElement, in Position3D position) =>
        jointElement.RelocateFromSide(jointElement.From.ChangeTranslation(in position).Matrix);

    /// <summary>
    /// The element shifted, without turning, so that its To side stands at <paramref name="position"/>.
    /// </summary>
    public static JointElement ChangePositionForToSide(this in JointElement jointElement, in Position3D position) =>
        jointElement.RelocateToSide(jointElement.To.ChangeTranslation(in position).Matrix);
}
