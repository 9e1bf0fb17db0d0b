/*
 * Describes a joint element together with which of its two connection sides faces the route start.
 * ToFacingStartJointElement covers the case where the element's To side faces the start, so its
 * From side is reported as the end-facing connection. Moving the start-facing connection relocates
 * the To side and returns a new wrapper around the result.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal partial interface ITerminalConnectionsFacingJointElement
{
    TypedJointElement TypedJointElement { get; }

    ConnectionPointParameters EndFacingConnection { get; }

    ITerminalConnectionsFacingJointElement ChangePositionForStartFacingConnection(in Position3D newPosition);
}

internal sealed class ToFacingStartJointElement : ITerminalConnectionsFacingJointElement
{
    private JointElement JointElement => TypedJointElement.JointElement;

    public ToFacingStartJointElement(TypedJointElement typedJointElement)
    {
        Argument.IsNull(typedJointElement, nameof(typedJointElement));

        TypedJointElement = typedJointElement;
    }

    public TypedJointElement TypedJointElement { get; }

    public ConnectionPointParameters EndFacingConnection => JointElement.From;

    /// <summary>
    /// This is the vector from the To position to the From position. For example, From (5, 1, 0)
    /// and To (2, 1, 0) give (3, 0, 0).
    /// </summary>
    public SpaceVector StartToEndConnectionOffset => new(JointElement.From.Position.X - JointElement.To.Position.X,
        JointElement.From.Position.Y - JointElement.To.Position.Y, JointElement.From.Position.Z - JointElement.To.Position.Z);

    public ITerminalConnectionsFacingJointElement ChangePositionForStartFacingConnection(in Position3D newPosition)
    {
        var typedJointElement = TypedJointElement;
        var jointElement = JointElement.ChangePositionForToSide(in newPosition);
        return new ToFacingStartJointElement(typedJointElement.With(in jointElement));
    }
}
