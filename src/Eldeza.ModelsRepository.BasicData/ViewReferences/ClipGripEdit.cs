/*
 * Maps each grip index onto four blocks of per-vertex grips plus one final pan-content grip, then
 * dispatches that index to a visitor. GetPositions walks every index in order to build the grip
 * list, Apply sends one dragged index to the edit visitor, and IsTopGripIndex probes it with the
 * top visitor. All three share the index arithmetic in TryVisit and Visit, so positions and edits
 * agree on what each index means.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Renders clip grips and resolves grip drags back into clip-zone geometry.
/// </summary>
/// <remarks>
/// Grip order is stable: base vertices, top vertices, base edges, top edges, then the pan-content grip.
/// </remarks>
public static class ClipGripEdit
{
    /// <summary>
    /// Four while the enum has four members; the pan grip index and every block offset scale with
    /// it, so adding or reordering members renumbers all grips.
    /// </summary>
    private static readonly int ContourBlockCount = Enum.GetValues<ClipGripBlock>().Length;

    public static ConstantList<Position3D> GetPositions(
        ConstantList<Position3D> contour, Length height)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        Guard.ThrowIf.Precondition.Failed(!contour.IsEmpty, "Contour must not be empty.");

        // For a four-vertex contour this is 16, so the list holds 17 grips, indices 0 to 16.
        int panGripIndex = GetPanGripIndex(contour.Count);
        ClipGripPositionVisitor visitor = new(contour, height);
        ConstantList<Position3D>.Builder gripPositions =
            ConstantList.CreateBuilder<Position3D>(panGripIndex + 1);

        // The inclusive bound makes the pan grip the last entry, after all block grips.
        for (int gripIndex = 0; gripIndex <= panGripIndex; gripIndex++)
        {
            gripPositions.Add(Visit<ClipGripPositionVisitor, Position3D>(gripIndex, contour.Count, visitor));
        }

        return gripPositions.MoveToConstant();
    }

    public static ClipGripEditResult Apply(
        ConstantList<Position3D> contour,
        Length height,
        TransformationMatrix contentTransformation,
        int gripIndex,
        SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        Guard.ThrowIf.Argument.IsNull(contentTransformation, nameof(contentTransformation));
        Guard.ThrowIf.Precondition.Failed(!contour.IsEmpty, "Contour must not be empty.");

        ClipGripEditVisitor visitor = new(contour, height, contentTransformation, shift);
        // The non-empty guard already makes the vertex count positive, so a false result here
        // means only that the index is outside the grip range.
        if (!TryVisit(gripIndex, contour.Count, visitor, out ClipGripEditResult result))
        {
            throw new ArgumentOutOfRangeException(
                nameof(gripIndex),
                gripIndex,
                $"Grip index must be in [0..{GetPanGripIndex(contour.Count)}].");
        }

        return result;
    }

    private static int GetPanGripIndex(int vertexCount) =>
        ContourBlockCount * vertexCount;

    /// <summary>
    /// Out-of-range indices and the pan grip both yield false.
    /// </summary>
    public static bool IsTopGripIndex(int gripIndex, int vertexCount) =>
        TryVisit(gripIndex, vertexCount, new ClipGripTopVisitor(), out bool isTop) && isTop;

    /// <summary>
    /// Attempts to visit the provided grip kind.
    /// </summary>
    /// <remarks>
    /// Invalid inputs return <see langword="false"/> rather than throwing, so callers can probe the grip
    /// space without introducing exception-driven control flow.
    /// </remarks>
    public static bool TryVisit<TVisitor, TResult>(
        int gripIndex, int vertexCount, TVisitor visitor, [MaybeNullWhen(false)] out TResult result)
        where TVisitor : IClipGripVisitor<TResult>
    {
        Guard.ThrowIf.Argument.IsNull(visitor, nameof(visitor));

        // Valid indices run from 0 to the pan index inclusive; a non-positive count leaves no
        // valid grip at all.
        if (vertexCount <= 0 || gripIndex < 0 || gripIndex > GetPanGripIndex(vertexCount))
        {
            result = default!;
            return false;
        }

        result = Visit<TVisitor, TResult>(gripIndex, vertexCount, visitor);
        return true;
    }

    private static TResult Visit<TVisitor, TResult>(
        int gripIndex, int vertexCount, TVisitor visitor)
        where TVisitor : IClipGripVisitor<TResult>
    {
        // The pan grip is tested before the division below, because its index equals the block
        // count times the vertex count and would map to a block past the last one.
        if (gripIndex == GetPanGripIndex(vertexCount))
        {
            return visitor.VisitPanContent();
        }

        // Example with four vertices: grip 11 gives block 11 / 4 = 2, bottom edges, and vertex 3;
        // the next vertex wraps to 0, so this is the closing edge from 3 to 0.
        int vertexIndex = gripIndex % vertexCount;
        int nextVertexIndex = (vertexIndex + 1) % vertexCount;

        return (ClipGripBlock)(gripIndex / vertexCount) switch
        {
            ClipGripBlock.BottomVertices => visitor.VisitVertex(vertexIndex, false),
            ClipGripBlock.TopVertices => visitor.VisitVertex(vertexIndex, true),
            ClipGripBlock.BottomEdges => visitor.VisitEdge(vertexIndex, nextVertexIndex, false),
            ClipGripBlock.TopEdges => visitor.VisitEdge(vertexIndex, nextVertexIndex, true),
            _ => throw new ArgumentOutOfRangeException(nameof(gripIndex), gripIndex, null)
        };
    }

    /// <summary>
    /// Each member is one block of vertexCount consecutive grips, and its numeric value is the
    /// block number found by dividing the grip index by the vertex count.
    /// </summary>
    private enum ClipGripBlock
    {
        BottomVertices,
        TopVertices,
        BottomEdges,
        TopEdges
    }
}

/// <summary>
/// Resulting contour, height, and content placement produced by applying a grip drag.
/// </summary>
public readonly record struct ClipGripEditResult(
    ClipGripEditKind Kind,
    ConstantList<Position3D> Contour,
    Length Height,
    TransformationMatrix ContentTransformation);
