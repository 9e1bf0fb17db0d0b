/*
 * Draws a multiline leader: one MText per line of the leader's text, stacked in cells above a
 * horizontal dividing line centred on the leader position, with an optional frame and extension
 * line. InvalidateGraphicPartsInner rebuilds the cached texts and then, depending on the
 * HideBackground setting, either per-line wipeouts or one frame-sized wipeout. The bounding box
 * and drawing methods read these cached fields. Every layout starts from CalculateDividingLine,
 * whose width follows the widest cached text. CalculateText turns that line into the text block,
 * and CalculateFrame expands the block into the frame.
 */
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives.MText;

using Eldeza.CommonValueObjects;

using Prisarix.Common.Extensions;
using Prisarix.Common.Logging;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using MTextCreator = Eldeza.CadViewEntities.MTextCreator;
using MTextData = Eldeza.CadViewEntities.MTextData;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments.Leaders
{
    internal sealed partial class MultilineLeaderViewRepresentation :
        LeaderViewRepresentationBase<IMultilineLeader>
    {
        /// <summary>
        /// One text per line of the leader text, in order. An entry can be null when creation
        /// failed. The list starts empty, so layout before the first rebuild gives a zero-width
        /// dividing line and no text.
        /// </summary>
        private IReadOnlyList<IMText> _mTexts = new List<IMText>();
        /// <summary>
        /// Background masks index-aligned with _mTexts, built only in the TextOnly wipeout mode. An
        /// entry is null where its text is null or its mask could not be created.
        /// </summary>
        private List<IMText>? _mTextWipeouts;
        /// <summary>
        /// Single background mask sized to the whole frame, built only in the WholeLeader wipeout
        /// mode.
        /// </summary>
        private IMText? _frameWipeout;

        internal MultilineLeaderViewRepresentation(
            IConcurrentEventPublisher eventPublisher,
            IConcurrentLeaderGlobalPositionProvider leaderGlobalPositionProvider,
            IDataCacheEntry<ILeaderGraphicData<IMultilineLeader>> dataCache,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
            : base(eventPublisher, leaderGlobalPositionProvider, dataCache, dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(
                leaderGlobalPositionProvider, nameof(leaderGlobalPositionProvider));

            Guard.ThrowIf.Argument.IsNull(
                eventPublisher, nameof(eventPublisher));

            Guard.ThrowIf.Argument.IsNull(
                dataCache, nameof(dataCache));

            Guard.ThrowIf.Argument.IsNull(
                dwgViewData, nameof(dwgViewData));
        }

        protected override void InvalidateGraphicPartsInner(GraphicController graphicController)
        {
            var leader = GetFamilyOrThrow();
            MTextCreator mTextFactory = graphicController.MTextCreator;
            var lines = leader.Text.ToListString();

            // A Left leader anchors its text at the middle right, and a Right leader at the middle
            // left. Any other display mode throws.
            AttachmentPoint attachmentPoint = leader.DisplayMode switch
            {
                LeaderDisplayMode.Left => AttachmentPoint.MiddleRight,
                LeaderDisplayMode.Right => AttachmentPoint.MiddleLeft,
                _ => throw new ArgumentOutOfRangeException(
                    nameof(leader.DisplayMode), leader.DisplayMode, null)
            };

            // The texts are rebuilt first because both wipeout builders below measure _mTexts.
            _mTexts = TryCreateMTexts(mTextFactory, leader, attachmentPoint, lines);
            var hideBackground = leader.HideBackground;
            switch (hideBackground)
            {
                case Wipeout.TextOnly:
                    _mTextWipeouts = TryCreateMTextWipeouts(mTextFactory, attachmentPoint);
                    break;
                case Wipeout.WholeLeader:
                    _frameWipeout = TryCreateFrameWipeout(mTextFactory, leader);
                    break;
                case Wipeout.None:
                    // nothing to do
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(hideBackground), hideBackground, null);
            }
        }

        protected override BoundingBox3D GetBoundBoxImpl()
        {
            var leader = GetFamilyOrThrow();

            var leaderPosition = leader.Position;
            var displayMode = leader.DisplayMode;
            var hasFrame = leader.HasFrame;
            var hasExtensionLine = leader.HasExtensionLine;
            var extensionLinePosition = leader.ExtensionLinePosition;

            var hideLine = leader.HideBackground == Wipeout.TextOnly;

            LeaderElementBoundingPoints dividingLinePoints = CalculateDividingLine(leaderPosition);

            // CalculateText reads only the number of entries from the list it is given. The width
            // comes from the dividing line, which always measures _mTexts.
            LeaderElementBoundingPoints textPoints = CalculateText(
                hideLine && _mTextWipeouts != null ? _mTextWipeouts : _mTexts,
                dividingLinePoints,
                GetScaledIndent(),
                GetScaledTextHeight()).Item1;

            if (hasFrame)
            {
                textPoints = CalculateFrame(textPoints);
            }

            if (hasExtensionLine)
            {
                // The extension line end point is merged into the bounds, so the box stretches to
                // include it.
                textPoints += new LeaderElementBoundingPoints(new[] { extensionLinePosition });
            }

            var boundingBoxBuilder = new BoundingBox3D.Builder();

            // The corners are lifted to 3D at zero elevation, because the whole layout lies in the
            // XY plane.
            boundingBoxBuilder.AddPoints(new[] { textPoints.BottomLeft.ToPosition3D(Meter.Zero) });
            boundingBoxBuilder.AddPoints(new[] { textPoints.BottomRight.ToPosition3D(Meter.Zero) });
            boundingBoxBuilder.AddPoints(new[] { textPoints.TopLeft.ToPosition3D(Meter.Zero) });
            boundingBoxBuilder.AddPoints(new[] { textPoints.TopRight.ToPosition3D(Meter.Zero) });

            return boundingBoxBuilder.Build();
        }

        /// <summary>
        /// Lays out the dividing line, text block and frame around the given position, then draws
        /// them. The frame wipeout is drawn before every other element. Always returns true.
        /// </summary>
        protected override bool DrawRepresentationByTwoPoint(IGiWorldDraw worldDraw, Position2D leaderPosition,
            Position2D extensionLinePosition)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
            IGiWorldGeometry geometry = worldDraw.Geometry();

            LeaderElementBoundingPoints dividingLinePoints = CalculateDividingLine(leaderPosition);

            (var textPoints, Meter cellHeight) =
                CalculateText(_mTexts, dividingLinePoints, GetScaledIndent(), GetScaledTextHeight());

            var framePoints = CalculateFrame(textPoints);

            // _frameWipeout holds a value only after a rebuild in WholeLeader mode.
            DrawFrameWipeout(worldDraw, _frameWipeout, framePoints.BottomLeft);
            DrawText(worldDraw, dividingLinePoints, cellHeight);
            DrawDividingLine(geometry, dividingLinePoints);
            DrawFrame(geometry, framePoints);
            DrawExtensionLine(worldDraw, geometry, framePoints, extensionLinePosition);

            return true;
        }

        private static void DrawDividingLine(IGiGeometry geometry, LeaderElementBoundingPoints dividingLinePoints)
        {
            geometry.Line(dividingLinePoints.BottomLeft.ToPosition3D(Meter.Zero),
                dividingLinePoints.BottomRight.ToPosition3D(Meter.Zero),
                Prisarix.Common.ValueObjects.Common.Vector3.ZAxis);
        }

        /// <summary>
        /// Returns a horizontal segment at the Y of position, centred on its X. Its width is the
        /// widest non-null text plus one indent on each side. Example: widest text 10 and indent 1
        /// give width 12, so the segment runs from X-6 to X+6.
        /// </summary>
        private LeaderElementBoundingPoints CalculateDividingLine(Position2D position)
        {
            // A width is never negative, so starting from zero Max yields the widest text.
            var maxLength = Meter.Zero;
            foreach (IMText mText in _mTexts)
            {
                if (mText != null)
                {
                    maxLength = Meter.Max(maxLength, mText.ActualWidth().Meter);
                }
            }

            Meter width = maxLength + GetScaledIndent() * 2;
            var bottomLeftPoint = new Position2D(position.X - width / 2, position.Y);
            var bottomRightPoint = new Position2D(position.X + width / 2, position.Y);
            return new LeaderElementBoundingPoints(new[] { bottomLeftPoint, bottomRightPoint });
        }

        /// <summary>
        /// Draws a polyline for the line at index. It runs down at position.X from the top of that
        /// line's cell to the cell bottom, then across at the cell bottom. It ends at the dividing
        /// line points' top-left X for a Left leader or top-right X for a Right leader. Other modes
        /// throw.
        /// </summary>
        private static void DrawLedges(IGiWorldDraw worldDraw, LeaderDisplayMode leaderDisplayMode,
            LeaderElementBoundingPoints dividingLinePoints, Meter cellHeight, Position2D position, int index)
        {
            Position3D bottomPoint = leaderDisplayMode switch
            {
                LeaderDisplayMode.Left => new Position3D(dividingLinePoints.TopLeft.X,
                    position.Y + cellHeight * index,
                    Meter.Zero),
                LeaderDisplayMode.Right => new Position3D(dividingLinePoints.TopRight.X,
                    position.Y + cellHeight * index,
                    Meter.Zero),
                _ => throw new ArgumentOutOfRangeException(nameof(leaderDisplayMode), leaderDisplayMode, null)
            };

            Span<Position3D> polyPoints = stackalloc Position3D[]
            {
                new Position3D(position.X, position.Y + cellHeight * (index + 1), Meter.Zero),
                new Position3D(position.X, position.Y + cellHeight * index, Meter.Zero),
                bottomPoint
            };

            IGiWorldGeometry worldGeometry = worldDraw.Geometry();
            worldGeometry.Polyline(polyPoints, Prisarix.Common.ValueObjects.Common.Vector3.ZAxis);
        }

        /// <summary>
        /// Returns the text block and the cell height, where each cell is the text height plus one
        /// indent above and below. The block is inset one indent from both ends of the dividing
        /// line and starts one indent above it. Its top is the line count times the cell height,
        /// minus one indent, above the dividing line. Example: indent 1, text height 2.5, three
        /// lines: cell 4.5, bottom at Y+1, top at Y+12.5.
        /// </summary>
        private static (LeaderElementBoundingPoints, Meter) CalculateText(IReadOnlyList<IMText> mTexts,
            LeaderElementBoundingPoints dividingLinePoints, Meter scaledIndent, Meter scaledTextHeight)
        {
            Meter cellHeight = scaledTextHeight + scaledIndent * 2;
            Meter height = scaledIndent;
            Meter textHeight = mTexts.Count * cellHeight - height;
            return (new LeaderElementBoundingPoints(
                    new Position2D(dividingLinePoints.BottomLeft.X + height,
                        dividingLinePoints.BottomLeft.Y + height),
                    new Position2D(dividingLinePoints.BottomRight.X - height,
                        dividingLinePoints.BottomRight.Y + height),
                    new Position2D(dividingLinePoints.TopLeft.X + height,
                        dividingLinePoints.BottomLeft.Y + textHeight),
                    new Position2D(dividingLinePoints.TopRight.X - height,
                        dividingLinePoints.BottomLeft.Y + textHeight)),
                cellHeight);
        }

        /// <summary>
        /// Creates one text per line with the leader's text height and the chosen attachment point.
        /// A failed creation adds null, so the list keeps one entry per line and the block height
        /// still counts every line.
        /// </summary>
        private static List<IMText> TryCreateMTexts(MTextCreator textCreator, IMultilineLeader leader,
            AttachmentPoint attachmentPoint, IReadOnlyList<string> lines)
        {
            var result = new List<IMText>(lines.Count);
            foreach (string line in lines)
            {
                MTextData textData = new(line)
                {
                    TextHeight = leader.TextHeight,
                    AttachmentPoint = attachmentPoint
                };
                result.Add((textCreator.TryCreate(textData))!);
            }

            return result;
        }

        private List<IMText> TryCreateMTextWipeouts(MTextCreator textCreator, AttachmentPoint attachmentPoint)
        {
            var result = new List<IMText>(_mTexts.Count);
            foreach (IMText? mText in _mTexts)
            {
                // A null text gets a null mask, so indexes stay aligned with _mTexts.
                IMText? wipeout = mText is null ? null : textCreator.TryCreate(CreateTextWipeoutData(mText, attachmentPoint));
                result.Add(wipeout!);
            }

            return result;
        }

        /// <summary>
        /// Repeats the drawing layout (dividing line, text block, frame) at the leader position to
        /// size the mask to the frame. It reads _mTexts, so it must run after they are rebuilt.
        /// </summary>
        private IMText TryCreateFrameWipeout(MTextCreator textCreator, IMultilineLeader leader)
        {
            LeaderElementBoundingPoints dividingLinePoints = CalculateDividingLine(leader.Position);

            LeaderElementBoundingPoints textBoundingPoints = CalculateText(_mTexts,
                dividingLinePoints, GetScaledIndent(), GetScaledTextHeight()).Item1;

            LeaderElementBoundingPoints boundingPoints = CalculateFrame(textBoundingPoints);
            return textCreator.TryCreate(CreateFrameWipeoutData(boundingPoints))!;
        }
    }
}
