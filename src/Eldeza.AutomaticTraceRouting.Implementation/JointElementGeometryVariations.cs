/*
 * Builds, for one typed joint element, the set of placement rotations it can take when attached by
 * one of its two connection points, and rotates that set by a quarter turn on request.
 * CreateForFromSide and CreateForToSide choose which point is the attachment point and which is
 * the resulting point. A symmetrical element gets only the identity rotation. Otherwise a base
 * quaternion is taken from the two connection matrices and expanded using the attachment point's
 * available angles, with a separate route when both points are aligned.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.StructLinq;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly partial struct JointElementGeometryVariations
{
    /// <summary>
    /// Computed once. RotatePlacementVariationsOnHalfPi applies this quarter turn around the Z axis
    /// to every stored variation.
    /// </summary>
    private static readonly Vector3 PlacementRotationAxis = Vector3.ZAxis;
    private static readonly UnitQuaternion PlacementRotationOnHalfPi
        = UnitQuaternion.Create(in PlacementRotationAxis, Angle.HalfPi);
    /// <summary>
    /// One shared single-item list used for every symmetrical element, so such elements yield
    /// exactly one placement with no rotation.
    /// </summary>
    private static readonly ConstantList<UnitQuaternion> OnlyIdentityQuaternion =
        ConstantList.Create(UnitQuaternion.Identity);

    /// <summary>
    /// Private, so instances come only from the two factories, which keep the attachment and
    /// resulting points consistent with the side used.
    /// </summary>
    private JointElementGeometryVariations(TypedJointElement typedJointElement, IConnectionPoint attachmentConnectionPoint,
        IConnectionPoint resultingConnectionPoint, ConstantList<UnitQuaternion> placementVariations)
    {
        TypedJointElement = typedJointElement;
        AttachmentConnectionPoint = attachmentConnectionPoint;
        ResultingConnectionPoint = resultingConnectionPoint;
        PlacementVariations = placementVariations;
    }

    public TypedJointElement TypedJointElement { get; }
    public IConnectionPoint AttachmentConnectionPoint { get; }
    public IConnectionPoint ResultingConnectionPoint { get; }
    public ConstantList<UnitQuaternion> PlacementVariations { get; }

    public static JointElementGeometryVariations CreateForFromSide(TypedJointElement typedJointElement)
    {
        Guard.ThrowIf.Argument.IsNull(typedJointElement);

        var jointElement = typedJointElement.JointElement;
        // For a symmetrical element, any rotation variant would be redundant, so only the identity
        // is kept.
        var placementVariations = jointElement.IsSymmetrical()
            ? OnlyIdentityQuaternion : GetPlacementVariationsForFromSide(in jointElement);
        return new JointElementGeometryVariations(typedJointElement, jointElement.From, jointElement.To, placementVariations);
    }

    public static JointElementGeometryVariations CreateForToSide(TypedJointElement typedJointElement)
    {
        Guard.ThrowIf.Argument.IsNull(typedJointElement);

        var jointElement = typedJointElement.JointElement;
        var placementVariations = jointElement.IsSymmetrical()
            ? OnlyIdentityQuaternion : GetPlacementVariationsForToSide(in jointElement);
        // Mirror of CreateForFromSide: To becomes the attachment point and From the resulting
        // point.
        return new JointElementGeometryVariations(typedJointElement, jointElement.To, jointElement.From, placementVariations);
    }

    /// <summary>
    /// Builds a new list in which the quarter turn is multiplied on the left of each quaternion,
    /// leaving PlacementVariations unchanged. Two stored variations give two rotated ones, in the
    /// same order.
    /// </summary>
    public ConstantList<UnitQuaternion> RotatePlacementVariationsOnHalfPi()
        => PlacementVariations.Select(quaternion => PlacementRotationOnHalfPi * quaternion).ToConstantList();

    private static ConstantList<UnitQuaternion> GetPlacementVariationsForToSide(in JointElement jointElement)
    {
        // The attachment point's matrix, with its Z direction reverted around Y, is inverted and
        // multiplied by the other point's matrix, giving the element's rotation relative to where
        // it is attached.
        var placementRotation = jointElement.To.RevertZDirectionAroundY().Matrix.Inverse() * jointElement.From.Matrix;
        var quaternion = UnitQuaternion.Create(in placementRotation);
        var resultingConnectionAngles = jointElement.To.GetAvailableAngles();

        // When the two points are not aligned, the base quaternion is simply expanded by the
        // available angles. Otherwise the routine that also receives the From point is used.
        if (!HaveCoaxialConnections(in jointElement))
            return GetPlacementVariations(in quaternion, resultingConnectionAngles);

        return GetPlacementVariationsIfResultingConnectionRotatesAroundPlacementAxis
            (in quaternion, resultingConnectionAngles, jointElement.From);
    }

    private static ConstantList<UnitQuaternion> GetPlacementVariationsForFromSide(in JointElement jointElement)
    {
        var placementRotation = jointElement.From.RevertZDirectionAroundY().Matrix.Inverse() * jointElement.To.Matrix;
        var quaternion = UnitQuaternion.Create(in placementRotation);
        var resultingConnectionAngles = jointElement.From.GetAvailableAngles();

        if (!HaveCoaxialConnections(in jointElement))
            return GetPlacementVariations(in quaternion, resultingConnectionAngles);

        return GetPlacementVariationsIfResultingConnectionRotatesAroundPlacementAxis
            (in quaternion, resultingConnectionAngles, jointElement.To);
    }

    /// <summary>
    /// Both connection matrices are compared by ArePointsAligned, so the same test serves both
    /// sides.
    /// </summary>
    private static bool HaveCoaxialConnections(in JointElement jointElement)
        => jointElement.From.Matrix.ArePointsAligned(jointElement.To.Matrix);

    /// <summary>
    /// Copies profile, width, height and alignment slot count but replaces the transformation with
    /// identity.
    /// </summary>
    private static ConnectionPointParameters ResetTransformation(in ConnectionPointParameters connection)
        => new(TransformationMatrix.Identity, connection.Profile, connection.Width, connection.Height,
            connection.AlignmentSlotCount);

    /// <summary>
    /// Builds the rotation from an identity matrix, so only the given axis and angle are applied to
    /// the connection's existing transformation.
    /// </summary>
    private static ConnectionPointParameters Rotate(in ConnectionPointParameters connection, in Vector3 axis, Angle angle)
        => connection.Transform(TransformationMatrix.Identity.RotateCoordinateSystem(in axis, angle));
}
