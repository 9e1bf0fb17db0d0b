using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// A joint element placed on the axes of the traces it joins: the trace axis position on its From side and the one on
/// its To side. The element is axial when the trace axis through the From position (along From's direction) and the one
/// through the To position (along To's direction) meet in one point or coincide, so the fitting's passing axis joins
/// the two trace axes. Written from its callers (Eldeza.Geometry's `AxialJointElementHelper`, Eldeza.RouteTrace's joint element product
/// provider, Eldeza.ServerUtils's trace inserters, Eldeza.CadManualTraceRouting.Commands's jig); no file of the first commit holds it.
/// </summary>
public sealed class AxialJointElement
{
    private AxialJointElement(
        JointElement jointElement,
        ConnectionForJointElement? connection,
        Position3D fromTraceAxisPosition,
        Position3D toTraceAxisPosition)
    {
        JointElement = jointElement;
        Connection = connection;
        FromTraceAxisPosition = fromTraceAxisPosition;
        ToTraceAxisPosition = toTraceAxisPosition;
    }

    public JointElement JointElement { get; }

    /// <summary>
    /// The connection the element was placed on; null when it was placed from an axis position already known.
    /// </summary>
    public ConnectionForJointElement? Connection { get; }

    public Position3D FromTraceAxisPosition { get; }

    public Position3D ToTraceAxisPosition { get; }

    /// <summary>
    /// False, and no element, when the trace axes through the two positions are skew or parallel apart.
    /// </summary>
    public static bool TryCreate(
        JointElement jointElement,
        ConnectionForJointElement? connection,
        Position3D fromTraceAxisPosition,
        Position3D toTraceAxisPosition,
        [MaybeNullWhen(false)] out AxialJointElement result)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(jointElement.From.IsInitialized);
        Guard.ThrowIf.Argument.IsStructNotInitialized(jointElement.To.IsInitialized);

        result = null;
        if (!LineIntersectionHelper.AreLinesIntersectOrCoincide(
                fromTraceAxisPosition, jointElement.From.Direction, toTraceAxisPosition, jointElement.To.Direction))
        {
            return false;
        }

        result = new AxialJointElement(jointElement, connection, fromTraceAxisPosition, toTraceAxisPosition);
        return true;
    }
}
