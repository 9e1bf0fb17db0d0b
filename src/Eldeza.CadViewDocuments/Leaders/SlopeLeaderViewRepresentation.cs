/*
 * Draws a slope leader in a CAD view: a polyline through the leader point, text held in a frame,
 * an optional divider and extension line, and an optional background mask.
 * InvalidateGraphicPartsInner builds the text object, and the mask chosen by the leader's
 * HideBackground setting, into the three fields. GetBoundBoxImpl and DrawRepresentationByTwoPoint
 * read those fields, so they rely on it having run first. Both chain the same helpers,
 * CalculateSlope, then CalculateText and then CalculateFrame, so the measured box matches the
 * drawn geometry.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using System;
using MTextCreator = Eldeza.CadViewEntities.MTextCreator;
using MTextData = Eldeza.CadViewEntities.MTextData;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CadViewDocuments.Leaders;

internal sealed partial class SlopeLeaderViewRepresentation : LeaderViewRepresentationBase<ISlopeLeader>
{
    /// <summary>
    /// Text built from the leader's text; stays null when TryCreate fails.
    /// </summary>
    private IMText? _mText;
    /// <summary>
    /// Mask behind the text only, built only in TextOnly mode.
    /// </summary>
    private IMText? _mTextWipeout;
    /// <summary>
    /// Mask covering the whole frame, built only in WholeLeader mode and drawn at the frame's
    /// bottom-left corner.
    /// </summary>
    private IMText? _frameWipeout;

    internal SlopeLeaderViewRepresentation(IConcurrentEventPublisher eventPublisher,
        IConcurrentLeaderGlobalPositionProvider globalPositionProvider,
        IDataCacheEntry<ILeaderGraphicData<ISlopeLeader>> dataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataCacheEntry)
        : base(eventPublisher, globalPositionProvider, dataCache, dwgViewDataCacheEntry)
    {
        // The arguments have already been passed to the base constructor when these checks run.
        dataCache.ThrowIfNull();
        dwgViewDataCacheEntry.ThrowIfNull();
        eventPublisher.ThrowIfNull();
        globalPositionProvider.ThrowIfNull();
    }

    protected override void InvalidateGraphicPartsInner(GraphicController graphicController)
    {
        var leader = GetFamilyOrThrow();
        var textCreator = graphicController!.MTextCreator;
        // Left display anchors the text at its bottom-left and Right at its bottom-right. Any
        // other value throws, so a new display mode also needs a case in DrawExtensionLine.
        var attachmentPoint = leader.DisplayMode switch
        {
            LeaderDisplayMode.Left => AttachmentPoint.BottomLeft,
            LeaderDisplayMode.Right => AttachmentPoint.BottomRight,
            _ => throw new ArgumentOutOfRangeException(nameof(leader.DisplayMode), leader.DisplayMode, null)
        };
        var textData = new MTextData(leader.Text)
        {
            TextHeight = leader.TextHeight, AttachmentPoint = attachmentPoint
        };
        // Must run before the wipeout cases below, because both wipeout builders read _mText.
        _mText = textCreator.TryCreate(textData);
        var hideBackground = leader.HideBackground;
        switch (hideBackground)
        {
            case Wipeout.TextOnly:
                _mTextWipeout = TryCreateTextWipeout(textCreator, attachmentPoint);
                break;
            case Wipeout.WholeLeader:
                _frameWipeout = TryCreateFrameWipeout(leader, textCreator);
                break;
            case Wipeout.None:
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(hideBackground), hideBackground, null);
        }
    }

    /// <summary>
    /// Encloses the slope at the leader's stored position, the text, the frame and, if present, the
    /// extension line end, all flat at zero elevation.
    /// </summary>
    protected override BoundingBox3D GetBoundBoxImpl()
    {
        var leader = GetFamilyOrThrow();
        var isTextWipeout = leader.HideBackground == Wipeout.TextOnly;
        (var elementBoundingPoints, _, _) = CalculateSlope(leader, leader.Position);
        // In TextOnly mode the wipeout text is measured if it exists, otherwise the plain text is.
        var mText = isTextWipeout && _mTextWipeout is not null ? _mTextWipeout : _mText;
        (var textBoundingPoints, _) = CalculateText(mText!, leader, elementBoundingPoints);
        var leaderBoundingPoints = CalculateFrame(textBoundingPoints);
        if (leader.HasExtensionLine)
        {
            // Combines the extension line position with the frame bounds so the box reaches the
            // line's far end.
            leaderBoundingPoints += new LeaderElementBoundingPoints(new[] { leader.ExtensionLinePosition });
        }
        var builder = new BoundingBox3D.Builder();
        builder.AddPoints(new[] { leaderBoundingPoints.BottomLeft.ToPosition3D(Meter.Zero) });
        builder.AddPoints(new[] { leaderBoundingPoints.BottomRight.ToPosition3D(Meter.Zero) });
        builder.AddPoints(new[] { leaderBoundingPoints.TopLeft.ToPosition3D(Meter.Zero) });
        builder.AddPoints(new[] { leaderBoundingPoints.TopRight.ToPosition3D(Meter.Zero) });
        return builder.Build();
    }

    /// <summary>
    /// Uses the given leader and extension positions rather than the stored ones, and always
    /// reports success.
    /// </summary>
    protected override bool DrawRepresentationByTwoPoint(IGiWorldDraw worldDraw, Position2D leaderPosition,
        Position2D extensionLinePosition)
    {
        worldDraw.ThrowIfNull();
        var leader = GetFamilyOrThrow();

        var geometry = worldDraw.Geometry();

        (var leaderBoundingPoints, var secondPoint, var topPoint) = CalculateSlope(leader, leaderPosition);
        (var textBoundingPoints, var textPosition) = CalculateText(_mText!, leader, leaderBoundingPoints);
        var frameBoundingPoints = CalculateFrame(textBoundingPoints);
        // The frame mask is drawn before the text and lines so that they are emitted after it.
        DrawFrameWipeout(worldDraw, _frameWipeout, frameBoundingPoints.BottomLeft);
        DrawText(worldDraw, textPosition);
        DrawSlope(geometry, leaderPosition, secondPoint, topPoint);
        DrawFrame(geometry, frameBoundingPoints);
        if (leader.HasExtensionLine)
        {
            var dividingLinePoints = CalculateDividingLine(textBoundingPoints);
            DrawDividingLine(geometry, dividingLinePoints);
            DrawExtensionLine(worldDraw, geometry, dividingLinePoints, extensionLinePosition);
        }
        return true;
    }

    /// <summary>
    /// The leader point is the middle vertex, so the polyline bends there between the second point
    /// and the top point.
    /// </summary>
    private static void DrawSlope(IGiGeometry geometry, Position2D leaderPosition, Position2D secondPoint,
        Position2D topPoint)
    {
        geometry.Polyline(
            stackalloc[]
            {
                secondPoint.ToPosition3D(Meter.Zero),
                leaderPosition.ToPosition3D(Meter.Zero),
                topPoint.ToPosition3D(Meter.Zero)
            },
            Vector3.ZAxis);
    }

    private void DrawText(IGiWorldDraw worldDraw, Position2D textPosition)
    {
        var leader = GetFamilyOrThrow();
        // Nothing is drawn for blank text or when text creation failed.
        if (string.IsNullOrWhiteSpace(leader.Text) || _mText is null)
        {
            return;
        }
        var geometry = worldDraw.Geometry();
        // The transform moves the origin to textPosition with unchanged axes, placing the text
        // there. It is removed when the method returns.
        using var _ = geometry.UsingModelTransform(new TransformationMatrix(
            textPosition.ToPosition3D(Meter.Zero),
            Vector3.XAxis,
            Vector3.YAxis,
            Vector3.ZAxis));
        // The mask is drawn before the text so the text is emitted after it.
        if (leader.HideBackground == Wipeout.TextOnly && _mTextWipeout is not null)
        {
            worldDraw.DrawMText(_mTextWipeout);
        }
        worldDraw.DrawMText(_mText);
    }

    /// <summary>
    /// Only the bottom edge of the box from CalculateDividingLine is drawn.
    /// </summary>
    private static void DrawDividingLine(IGiGeometry geometry, LeaderElementBoundingPoints dividingLinePoints)
    {
        geometry.Polyline(
            stackalloc[]
            {
                dividingLinePoints.BottomLeft.ToPosition3D(Meter.Zero),
                dividingLinePoints.BottomRight.ToPosition3D(Meter.Zero)
            },
            Vector3.ZAxis);
    }

    private void DrawExtensionLine(IGiWorldDraw worldDraw, IGiGeometry geometry,
        LeaderElementBoundingPoints leaderBoundingPoints, Position2D extensionLinePoint)
    {
        var leader = GetFamilyOrThrow();
        // The extension line starts at the divider end on the leader's display side: bottom-left
        // for Left, bottom-right for Right.
        var connectionPoint = leader.DisplayMode switch
        {
            LeaderDisplayMode.Left => leaderBoundingPoints.BottomLeft,
            LeaderDisplayMode.Right => leaderBoundingPoints.BottomRight,
            _ => throw new ArgumentOutOfRangeException(nameof(leader.DisplayMode), leader.DisplayMode, null)
        };
        DrawExtensionLineWithType(worldDraw, geometry, connectionPoint, extensionLinePoint);
    }

    /// <summary>
    /// Sizes the mask from the stored leader position, the same way GetBoundBoxImpl measures, not
    /// from a draw-time position.
    /// </summary>
    private IMText? TryCreateFrameWipeout(ISlopeLeader leader, MTextCreator textCreator)
    {
        (var slopeBoundingPoints, _, _) =
            CalculateSlope(leader, leader.Position);
        (var textBoundingPoints, _) = CalculateText(_mText!, leader, slopeBoundingPoints);
        var frameBoundingPoints = CalculateFrame(textBoundingPoints);
        return textCreator.TryCreate(CreateFrameWipeoutData(frameBoundingPoints));
    }

    /// <summary>
    /// Returns null when there is no text to mask.
    /// </summary>
    private IMText? TryCreateTextWipeout(MTextCreator textCreator, AttachmentPoint attachmentPoint) =>
        _mText is not null
            ? textCreator.TryCreate(CreateTextWipeoutData(_mText, attachmentPoint))
            : null;
}
