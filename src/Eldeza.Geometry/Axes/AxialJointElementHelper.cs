/*
 * Builds axial variations of a joint element that attaches at a trace's begin connection point,
 * and rotates an existing axial element about its From side. The public overloads check their
 * arguments and call a shared private method, which rejects unusable elements, takes rotation
 * variations on the From side and branches on the axis kind. The by-structure branch checks each
 * variation against the trace geometry and searches the remaining axis kinds for an axis position.
 * The other branch uses one axis position for every variation. Each variation ends in
 * TryCreateAxialJointElement, which derives the To axis position from the From one.
 */
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.ValueObjects.Common;

using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Geometry.Axes;
public static class AxialJointElementHelper
{
  /// <summary>
  /// Product descriptions pass true for toRelocateTraceGeometry, so the by-structure check
  /// relocates their geometry; the instance overload passes false.
  /// </summary>
  public static bool TryCreateJointElementAxialVariationsForTrace(
    JointElement jointElement,
    TraceProductDescription traceProductDescription,
    ConnectionForJointElement connectionForJointElement,
    TraceAxisKind traceAxisKind,
    [MaybeNullWhen(false)] out IEnumerable<AxialJointElement> result)
  {
    Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
    Guard.ThrowIf.Argument.IsNull(traceProductDescription);

    return TryCreateJointElementAxialVariationsForTrace(
      jointElement,
      traceProductDescription.Geometry,
      true,
      connectionForJointElement,
      traceAxisKind,
      out result);
  }

  public static bool TryCreateJointElementAxialVariationsForTrace(
    JointElement jointElement,
    TraceInstanceDescription traceInstanceDescription,
    ConnectionForJointElement connectionForJointElement,
    TraceAxisKind traceAxisKind,
    [MaybeNullWhen(false)] out IEnumerable<AxialJointElement> result)
  {
    Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
    Guard.ThrowIf.Argument.IsNull(traceInstanceDescription);

    return TryCreateJointElementAxialVariationsForTrace(
      jointElement,
      traceInstanceDescription.Geometry,
      false,
      connectionForJointElement,
      traceAxisKind,
      out result);
  }

  public static bool TryCreateAxialVariationsForRelocatedJointElement(
    JointElement relocatedJointElement,
    TraceGeometry traceGeometry,
    ConnectionForJointElement connectionForJointElement,
    TraceAxisKind traceAxisKind,
    [MaybeNullWhen(false)] out IEnumerable<AxialJointElement> result)
  {
    Guard.ThrowIf.Argument.IsNull(traceGeometry);
    Guard.ThrowIf.Argument.IsNull(connectionForJointElement);

    // The relocated element is used as given, with no rotation variations generated, unlike the
    // private overload.
    if (!relocatedJointElement.CanBeUsedFor(
      connectionForJointElement,
      traceGeometry.BeginConnectionPoint))
    {
      result = null;
      return false;
    }

    // Wrapping the single element lets the same variation helpers serve both entry points.
    var variations = new[] { relocatedJointElement };

    if (traceAxisKind == TraceAxisKind.ByStructureAxis)
    {
      result = GetAxialJointElementVariationsForStructureAxisKind(
        connectionForJointElement,
        traceGeometry,
        false,
        variations);
    }
    else
    {
      result = GetAxialJointElementVariationsForOtherAxisKinds(
        connectionForJointElement,
        traceAxisKind,
        variations);
    }

    // True only means CanBeUsedFor passed; the sequence is built lazily and may yield nothing if
    // every variation fails verification or creation.
    return true;
  }

  private static bool TryCreateJointElementAxialVariationsForTrace(
    JointElement jointElement,
    TraceGeometry traceGeometry,
    bool toRelocateTraceGeometry,
    ConnectionForJointElement connectionForJointElement,
    TraceAxisKind traceAxisKind,
    [MaybeNullWhen(false)] out IEnumerable<AxialJointElement> result)
  {
    if (!jointElement.CanBeUsedFor(
      connectionForJointElement,
      traceGeometry.BeginConnectionPoint))
    {
      result = null;
      return false;
    }

    // Each candidate is the element rotated on its From side, and each one is filtered separately
    // below.
    var relocatedJointElements = jointElement.GetRelocatedRotationVariationsForFromSide(connectionForJointElement);

    if (traceAxisKind == TraceAxisKind.ByStructureAxis)
    {
      result = GetAxialJointElementVariationsForStructureAxisKind(
        connectionForJointElement,
        traceGeometry,
        toRelocateTraceGeometry,
        relocatedJointElements);
    }
    else
    {
      result = GetAxialJointElementVariationsForOtherAxisKinds(
        connectionForJointElement,
        traceAxisKind,
        relocatedJointElements);
    }

    return true;
  }

  public static bool TryRotateAxialJointElementWithFixedFromAxisPosition(
    AxialJointElement axialJointElement,
    Angle rotation,
    [MaybeNullWhen(false)] out AxialJointElement result)
  {
    Guard.ThrowIf.Argument.IsNull(axialJointElement);

    result = null;

    // An element whose From orientation is fixed cannot rotate; result stays null.
    if (axialJointElement.JointElement.From.IsOrientationFixed())
      return false;

    var from = axialJointElement.JointElement.From;
    // The From frame turns by rotation about the reversed From direction, and RelocateFromSide
    // moves the whole element so its From matches the new frame.
    var newFromMatrix = from.Matrix.RotateCoordinateSystem(-from.Direction, rotation);
    var relocatedJointElement = axialJointElement.JointElement.RelocateFromSide(newFromMatrix);

    // No connection is passed, and the original From axis position is reused, so only the To axis
    // position is recomputed.
    return TryCreateAxialJointElement(null, relocatedJointElement, axialJointElement.FromTraceAxisPosition, out result);
  }

  private static IEnumerable<AxialJointElement> GetAxialJointElementVariationsForStructureAxisKind(
    ConnectionForJointElement connectionForJointElement,
    TraceGeometry traceGeometry,
    bool toRelocateTraceGeometry,
    IEnumerable<JointElement> relocatedJointElements)
  {
    foreach (var relocatedJointElement in relocatedJointElements)
    {
      if (relocatedJointElement.VerifyTraceDescriptionByStructureAxis(
        connectionForJointElement,
        traceGeometry,
        toRelocateTraceGeometry))
      {
        // The first axis kind for which creation succeeds wins; break keeps the result to one
        // axial element per verified variation, and a variation with no successful kind yields
        // nothing.
        foreach (var traceAxisKind in TraceAxisKindHelper.TraceAxisKindsWithoutByStructure)
        {
          var axialTraceAxisPosition = connectionForJointElement.GetTraceAxisPosition(traceAxisKind);

          if (TryCreateAxialJointElement(
            connectionForJointElement,
            relocatedJointElement,
            axialTraceAxisPosition,
            out var axialJointElement))
          {
            yield return axialJointElement;
            break;
          }
        }
      }
    }
  }

  private static IEnumerable<AxialJointElement> GetAxialJointElementVariationsForOtherAxisKinds(
    ConnectionForJointElement connectionForJointElement,
    TraceAxisKind traceAxisKind,
    IEnumerable<JointElement> relocatedJointElements)
  {
    // By-structure requests must go through the structure-axis method instead.
    Guard.ThrowIf.Precondition.Failed(traceAxisKind != TraceAxisKind.ByStructureAxis);

    // The axis position depends only on the connection and kind, so it is computed once for all
    // variations.
    var axisPositionForFrom = connectionForJointElement.GetTraceAxisPosition(traceAxisKind);

    foreach (var jointElement in relocatedJointElements)
    {
      if (TryCreateAxialJointElement(
        connectionForJointElement,
        jointElement,
        axisPositionForFrom,
        out var axisJointElement))
      {
        yield return axisJointElement;
      }
    }
  }

  private static bool TryCreateAxialJointElement(
    ConnectionForJointElement? connectionForJointElement,
    JointElement jointElement,
    Position3D realAxisPositionForFrom,
    [MaybeNullWhen(false)] out AxialJointElement result)
  {
    var fromPosition = jointElement.From;
    // To has its Z direction reverted around Y before being paired with From to derive the second
    // axis position.
    var toPosition = jointElement.To.RevertZDirectionAroundY();
    var realAxisPositionForTo = TraceAxisKindHelper.GetSecondAxisPosition(
      fromPosition,
      toPosition,
      realAxisPositionForFrom);

    return AxialJointElement.TryCreate(
      jointElement,
      connectionForJointElement,
      realAxisPositionForFrom,
      realAxisPositionForTo,
      out result);
  }
}
