/*
 * Wraps a typed joint element whose From side faces the start connection and whose To side faces
 * the end. The offset from start to end is the To position minus the From position. Moving the
 * start side returns a new wrapper instead of altering this one.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed class FromFacingStartJointElement : ITerminalConnectionsFacingJointElement
{
    public FromFacingStartJointElement(TypedJointElement typedJointElement)
    {
        Guard.ThrowIf.Argument.IsNull(typedJointElement);

        TypedJointElement = typedJointElement;
    }

    public TypedJointElement TypedJointElement { get; }
    public ConnectionPointParameters EndFacingConnection => JointElement.To;
    /// <summary>
    /// Computes each axis as To minus From: From (1, 2, 3) and To (4, 2, 3) give (3, 0, 0).
    /// </summary>
    public SpaceVector StartToEndConnectionOffset => new(JointElement.To.Position.X - JointElement.From.Position.X,
        JointElement.To.Position.Y - JointElement.From.Position.Y, JointElement.To.Position.Z - JointElement.From.Position.Z);
    private JointElement JointElement => TypedJointElement.JointElement;

    public ITerminalConnectionsFacingJointElement ChangePositionForStartFacingConnection(
        in Position3D newPosition)
    {
        TypedJointElement typedJointElement = TypedJointElement;
        JointElement jointElement = JointElement;
        // The start-facing connection is the From side, so the From side is the one moved.
        JointElement modifiedJointElement = jointElement.ChangePositionForFromSide(in newPosition);
        // The modified element is passed by ref to With to build the new typed element.
        return new FromFacingStartJointElement(typedJointElement.With(ref modifiedJointElement));
    }

    ITerminalConnectionsFacingJointElement ITerminalConnectionsFacingJointElement.
        ChangePositionForStartFacingConnection(in Position3D newPosition)
        => ChangePositionForStartFacingConnection(in newPosition);
}
