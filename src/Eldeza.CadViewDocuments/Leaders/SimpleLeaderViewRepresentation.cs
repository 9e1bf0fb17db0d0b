/*
 * Draws a simple leader as a fraction-style label: numerator text above a dividing line,
 * denominator below, prefix and suffix texts to the sides, with an optional frame, extension line
 * and background masking. InvalidateGraphicPartsInner rebuilds the cached MText objects from the
 * leader data and, depending on the background mode, also builds per-text or whole-frame wipeout
 * texts. GetBoundBoxImpl and DrawRepresentationByTwoPoint then use those cached objects. Both lay
 * out the parts around the dividing line computed from the leader position, so the invalidation
 * step must run before the cached texts are current.
 */
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.EventBroker;
using Eldeza.MeshGeometry;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using AttachmentPoint = Prisarix.CadInterop.Objects.Primitives.MText.AttachmentPoint;
using Position2D = Prisarix.Common.ValueObjects.Common.Position2D;
using Position3D = Prisarix.Common.ValueObjects.Common.Position3D;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;

namespace Eldeza.CadViewDocuments.Leaders;

public sealed partial class SimpleLeaderViewRepresentation :
  LeaderViewRepresentationBase<ISimpleLeader>
{
  /// <summary>
  /// Text objects built from the leader's numerator, denominator, suffix (back) and prefix (front)
  /// strings; each is null when the creator could not build it.
  /// </summary>
  private IMText? _backText;
  private IMText? _numeratorText;
  private IMText? _denominatorText;
  private IMText? _frontText;
  /// <summary>
  /// Per-text background masks, set only when the leader hides the background behind text only.
  /// </summary>
  private IMText? _backTextWipeout;
  private IMText? _numeratorTextWipeout;
  private IMText? _denominatorTextWipeout;
  private IMText? _frontTextWipeout;
  /// <summary>
  /// Single mask covering the framed area, set only when the leader hides the background of the
  /// whole leader.
  /// </summary>
  private IMText? _frameWipeout;

  /// <summary>
  /// The argument checks run after the base constructor has already received the same arguments.
  /// </summary>
  internal SimpleLeaderViewRepresentation(
    IConcurrentEventPublisher eventPublisher,
    IConcurrentLeaderGlobalPositionProvider leaderGlobalPositionProvider,
    IDataCacheEntry<ILeaderGraphicData<ISimpleLeader>> dataCache,
    IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
    : base(
         eventPublisher,
         leaderGlobalPositionProvider,
         dataCache,
         dwgViewData)
  {
    Guard.ThrowIf.Argument.IsNull(eventPublisher,
                                  nameof(eventPublisher));
    Guard.ThrowIf.Argument.IsNull(leaderGlobalPositionProvider,
                                  nameof(leaderGlobalPositionProvider));
    Guard.ThrowIf.Argument.IsNull(dataCache,
                                  nameof(dataCache));
    Guard.ThrowIf.Argument.IsNull(dwgViewData,
                                  nameof(dwgViewData));
  }

  protected override void InvalidateGraphicPartsInner(
    GraphicController graphicController)
  {
    // Texts are rebuilt first because both wipeout branches below measure or copy them.
    var mTextCreator = graphicController.MTextCreator;
    var simpleLeader = GetFamilyOrThrow();
    SetMTextsFromLeader(mTextCreator,
                        simpleLeader);

    // ReSharper disable once SwitchStatementMissingSomeEnumCasesNoDefault
    switch (simpleLeader.HideBackground)
    {
      case Wipeout.TextOnly:
        SetTextWipeouts(mTextCreator);
        break;
      case Wipeout.WholeLeader:
        SetFrameWipeout(mTextCreator,
                        simpleLeader);
        break;
      case Wipeout.None:
        break;
      default:
        // Any value outside the three known wipeout modes stops the rebuild with an exception.
        throw new ArgumentOutOfRangeException(
          "hideBackground",
          simpleLeader.HideBackground,
          null);
    }
  }

  protected override BoundingBox3D GetBoundBoxImpl()
  {
    var simpleLeader = GetFamilyOrThrow();
    var position = simpleLeader.Position;
    var hideBackground = simpleLeader.HideBackground == Wipeout.TextOnly;
    var dividingLineElementPoints = CalculateDividingLine(position);

    // With text-only masking, the wipeout text is measured in place of the plain text when it
    // exists, so the box also covers the mask.
    var mTextNumerator = hideBackground && _numeratorTextWipeout != null
                           ? _numeratorTextWipeout
                           : _numeratorText;
    var numeratorElementPoints = CalculateNumeratorText(mTextNumerator,
                                                        dividingLineElementPoints,
                                                        position)
                                .Item1;

    var mTextDenominator = hideBackground && _denominatorTextWipeout != null
                             ? _denominatorTextWipeout
                             : _denominatorText;
    var denominatorElementPoints = CalculateDenominatorText(mTextDenominator,
                                                            dividingLineElementPoints,
                                                            position)
                                  .Item1;

    var mTextFront = hideBackground && _frontTextWipeout != null
                       ? _frontTextWipeout
                       : _frontText;
    var frontElementPoints = CalculateFrontText(mTextFront,
                                                dividingLineElementPoints,
                                                position)
                            .Item1;

    var mTextBack = hideBackground && _backTextWipeout != null
                      ? _backTextWipeout
                      : _backText;
    var backElementPoints = CalculateBackText(mTextBack,
                                              dividingLineElementPoints,
                                              position)
                           .Item1;

    // Adding bounding points merges the element extents into one enclosing set.
    var totalPoints = numeratorElementPoints + denominatorElementPoints + frontElementPoints + backElementPoints;

    if (simpleLeader.HasFrame)
    {
      // Without a frame the box stays at the text extents; with one it grows to the frame.
      totalPoints = CalculateFrame(totalPoints);
    }

    if (simpleLeader.HasExtensionLine)
    {
      // The extension line end point is merged in so the box also reaches the far end of that
      // line.
      totalPoints +=
        new LeaderElementBoundingPoints(new Position2D[] { simpleLeader.ExtensionLinePosition });
    }

    // The box is flat at zero elevation, built from the four corners of the merged extents.
    var bbox3DBuilder = new BoundingBox3D.Builder();
    bbox3DBuilder.AddPoints(new[] { totalPoints.BottomLeft
                                      .ToPosition3D(Meter.Zero) });
    bbox3DBuilder.AddPoints(new[] { totalPoints.BottomRight
                                      .ToPosition3D(Meter.Zero) });
    bbox3DBuilder.AddPoints(new[] { totalPoints.TopLeft
                                      .ToPosition3D(Meter.Zero) });
    bbox3DBuilder.AddPoints(new[] { totalPoints.TopRight
                                      .ToPosition3D(Meter.Zero) });
    return bbox3DBuilder.Build();
  }

  protected override bool DrawRepresentationByTwoPoint(
    IGiWorldDraw worldDraw,
    Position2D leaderPosition,
    Position2D extensionLinePosition)
  {
    Guard.ThrowIf.Argument.IsNull(
      worldDraw,
      nameof(worldDraw));
    var worldGeometry = worldDraw.Geometry();
    // Every text position is derived from the dividing line, so it is computed first, even when
    // the line itself is not drawn.
    var dividingLineElementPoints = CalculateDividingLine(leaderPosition);

    var (numeratorElementPoints, numeratorTextPoint) =
      CalculateNumeratorText(_numeratorText,
                             dividingLineElementPoints,
                             leaderPosition);

    var (denominatorElementPoints, denominatorTextPoint) =
      CalculateDenominatorText(_denominatorText,
                               dividingLineElementPoints,
                               leaderPosition);

    var (frontElementPoints, frontTextPoint) = CalculateFrontText(_frontText,
                                                                  dividingLineElementPoints,
                                                                  leaderPosition);
    var (backElementPoints, backTextPoint) = CalculateBackText(_backText,
                                                               dividingLineElementPoints,
                                                               leaderPosition);

    var totalPoints = numeratorElementPoints + denominatorElementPoints + frontElementPoints + backElementPoints;

    // The frame bounds are always computed here because the frame wipeout and the extension line
    // start are both placed from them.
    var boundingPoints = CalculateFrame(totalPoints);

    // The frame wipeout is drawn before the texts and lines so it comes first in the draw order.
    DrawFrameWipeout(worldDraw,
                     _frameWipeout,
                     boundingPoints.BottomLeft);
    DrawNumeratorText(worldDraw, numeratorTextPoint);
    DrawDenominatorText(worldDraw, denominatorTextPoint);
    DrawFrontText(worldDraw, frontTextPoint);
    DrawBackText(worldDraw, backTextPoint);
    DrawDividingLine(worldGeometry, dividingLineElementPoints);
    DrawFrame(worldGeometry, boundingPoints);
    // The extension line is drawn last; it starts at an edge of the frame bounds on the side given
    // by the display mode.
    DrawExtensionLine(
      worldDraw,
      worldGeometry,
      boundingPoints,
      leaderPosition,
      extensionLinePosition);

    return true;
  }

  private void DrawDividingLine(
    IGiWorldGeometry geometry,
    LeaderElementBoundingPoints dividingLinePoints)
  {
    var simpleLeader = GetFamilyOrThrow();

    // The line's extent is still used for layout when it is hidden; only drawing is skipped.
    if (!simpleLeader.HasDividingLine)
    {
      return;
    }

    // Two points on the stack make a single segment along the bottom edge of the computed line
    // extent, at zero elevation.
    Span<Position3D> dividingLinePoses =
       stackalloc Position3D[2]
       {
         dividingLinePoints.BottomLeft.ToPosition3D(Meter.Zero),
         dividingLinePoints.BottomRight.ToPosition3D(Meter.Zero)
       };
    geometry.Polyline(dividingLinePoses,
                      Vector3.ZAxis);
  }

  private LeaderElementBoundingPoints CalculateDividingLine(Position2D position)
  {
    // The line width follows the wider of numerator and denominator plus a scaled indent on each
    // side; for example widths 10 and 6 with indent 1 give 12, spanning from X-6 to X+6 at the
    // leader's Y.
    var simpleLeader = GetFamilyOrThrow();
    // Координаты выноски -- координаты середины 
    // горизонтальной линии сносок нижней строки

    var maxWidth =
       string.IsNullOrEmpty(simpleLeader.NumeratorText)
       || _numeratorText == null
         ? Distance.Zero
         : _numeratorText.ActualWidth();

    // A text counts as zero width when its source string is empty or it was not created, so an
    // empty leader gives a line only twice the indent wide.
    var maxWidth1 =
       string.IsNullOrEmpty(simpleLeader.DenominatorText)
       || _denominatorText == null
         ? Distance.Zero
         : _denominatorText.ActualWidth();
    Meter rowUnitsWidth =
      Meter.Max(maxWidth.Meter, maxWidth1.Meter) + GetScaledIndent() * 2;

    var bottomRightPoint = new Position2D(position.X + rowUnitsWidth / 2,
                                          position.Y);
    var bottomLeftPoint = new Position2D(position.X - rowUnitsWidth / 2,
                                         position.Y);

    var dividingLinePoints = new LeaderElementBoundingPoints(
      new[] { bottomRightPoint, bottomLeftPoint });

    return dividingLinePoints;
  }

  private void DrawNumeratorText(
    IGiWorldDraw worldDraw,
    Position2D textPoint)
  {
    // Each of the four text drawers reads the current wipeout mode from the leader and passes its
    // own cached text and mask to DrawText.
    var simpleLeader = GetFamilyOrThrow();
    DrawText(
      worldDraw,
      simpleLeader.HideBackground,
      _numeratorTextWipeout,
      _numeratorText,
      textPoint);
  }

  private void DrawDenominatorText(
    IGiWorldDraw worldDraw,
    Position2D textPoint)
  {
    var simpleLeader = GetFamilyOrThrow();
    DrawText(
      worldDraw,
      simpleLeader.HideBackground,
      _denominatorTextWipeout,
      _denominatorText,
      textPoint);
  }

  private void DrawFrontText(
    IGiWorldDraw worldDraw,
    Position2D textPoint)
  {
    var simpleLeader = GetFamilyOrThrow();
    DrawText(
      worldDraw,
      simpleLeader.HideBackground,
      _frontTextWipeout,
      _frontText,
      textPoint);
  }

  private void DrawBackText(
    IGiWorldDraw worldDraw,
    Position2D textPoint)
  {
    var simpleLeader = GetFamilyOrThrow();
    DrawText(
      worldDraw,
      simpleLeader.HideBackground,
      _backTextWipeout,
      _backText,
      textPoint);
  }

  // ReSharper disable once TooManyArguments
  private static void DrawText(
    IGiWorldDraw worldDraw,
    Wipeout hideBackground,
    IMText? mTextWipeout,
    IMText? mText,
    Position2D textPoint)
  {
    // Чтобы не возникло NullReference
    if (mText == null)
      return;
    // The text is drawn at the origin under a transform that only translates to the text point;
    // the axes stay unrotated.
    var worldGeometry = worldDraw.Geometry();

    var transformationMatrix = new TransformationMatrix(textPoint.ToPosition3D(Meter.Zero),
                                                        Vector3.XAxis,
                                                        Vector3.YAxis,
                                                        Vector3.ZAxis);
    // The transform stays pushed until the cookie is disposed at the end of the method, so both
    // the mask and the text are moved by it.
    using var pushCookie = worldGeometry.UsingModelTransform(transformationMatrix);
    // Если фон скрыт и что-то нужно скрыть, рисуется фон
    if (hideBackground == Wipeout.TextOnly && mTextWipeout != null)
    {
      worldDraw.DrawMText(mTextWipeout);
    }

    // The mask is drawn before its text so the text comes after it in the draw order.
    worldDraw.DrawMText(mText);
  }

  private static LeaderElementBoundingPoints CalculateText(
    IMText mText,
    Position2D textPoint,
    Meter scaledTextHeight)
  {
    // The gap is how much the rendered height exceeds the nominal scaled height; the box bottom is
    // raised by it. For example an actual height of 5 and a scaled height of 3 give a gap of 2, so
    // the box runs from Y+2 to Y+5.
    var gap = mText.ActualHeight().Meter - scaledTextHeight;

    return new LeaderElementBoundingPoints(
      new Position2D(textPoint.X, textPoint.Y + gap),
      new Position2D(
        textPoint.X + mText.ActualWidth(),
        textPoint.Y + gap),
      new Position2D(textPoint.X, textPoint.Y + mText.ActualHeight()),
      new Position2D(
        textPoint.X + mText.ActualWidth(),
        textPoint.Y + mText.ActualHeight()));
  }

  // ReSharper disable once TooManyArguments
  private void DrawExtensionLine(
    IGiWorldDraw worldDraw,
    IGiGeometry geometry,
    LeaderElementBoundingPoints totalPoints,
    Position2D leaderPoint,
    Position2D extensionLinePoint)
  {
    // Nothing is drawn when the leader has no extension line.
    var simpleLeader = GetFamilyOrThrow();
    if (!simpleLeader.HasExtensionLine)
    {
      return;
    }

    Position2D extensionLineEdgePoint;

    // ReSharper disable once ConvertIfStatementToSwitchStatement
    if (simpleLeader.HasFrame)
    {
      // With a frame, the line starts at the frame's bottom corner on the display side.
      extensionLineEdgePoint =
        simpleLeader.DisplayMode switch
        {
          LeaderDisplayMode.Left => totalPoints.BottomLeft,
          LeaderDisplayMode.Right => totalPoints.BottomRight,
          _ => throw new ArgumentOutOfRangeException(nameof(simpleLeader.DisplayMode),
                                                     simpleLeader.DisplayMode,
                                                     null)
        };
    }
    else
    {
      // Without a frame, the line starts at the leader's height, the dividing line level, at the
      // left or right edge of the bounds.
      extensionLineEdgePoint =
        simpleLeader.DisplayMode switch
        {
          LeaderDisplayMode.Left => new Position2D(totalPoints.BottomLeft.X, leaderPoint.Y),
          LeaderDisplayMode.Right => new Position2D(totalPoints.BottomRight.X, leaderPoint.Y),
          _ => throw new ArgumentOutOfRangeException(nameof(simpleLeader.DisplayMode),
                                                     simpleLeader.DisplayMode,
                                                     null)
        };
    }

    DrawExtensionLineWithType(
      worldDraw,
      geometry,
      extensionLineEdgePoint,
      extensionLinePoint);
  }

  private void SetMTextsFromLeader(
    MTextCreator creator,
    ISimpleLeader simpleLeader)
  {
    // All four texts use the leader's single text height; TryCreate may return null, which the
    // rest of the class checks for.
    _numeratorText = creator.TryCreate(new MTextData(simpleLeader.NumeratorText)
    {
      TextHeight = simpleLeader.TextHeight
    });
    _denominatorText = creator.TryCreate(new MTextData(simpleLeader.DenominatorText)
    {
      TextHeight = simpleLeader.TextHeight
    });
    _backText = creator.TryCreate(new MTextData(simpleLeader.SuffixText)
    {
      TextHeight = simpleLeader.TextHeight
    });
    _frontText = creator.TryCreate(new MTextData(simpleLeader.PrefixText)
    {
      TextHeight = simpleLeader.TextHeight
    });
  }

  private IMText? TryCreateTextWipeout(
    MTextCreator creator,
    IMText? mText)
  {
    // No mask is built for a text that does not exist; the mask data is anchored middle right.
    return mText != null
             ? creator.TryCreate(
                CreateTextWipeoutData(mText,
                                      AttachmentPoint.MiddleRight))
             : null;
  }

  private void SetTextWipeouts(MTextCreator creator)
  {
    // Each mask is built from the text just created in SetMTextsFromLeader, so that method must
    // run first.
    _numeratorTextWipeout = TryCreateTextWipeout(creator, _numeratorText);
    _denominatorTextWipeout = TryCreateTextWipeout(creator, _denominatorText);
    _backTextWipeout = TryCreateTextWipeout(creator, _backText);
    _frontTextWipeout = TryCreateTextWipeout(creator, _frontText);
  }

  #pragma warning disable CA1502
  private void SetFrameWipeout(
    MTextCreator textCreator,
    ISimpleLeader simpleLeader)
  {
    var position = simpleLeader.Position;
    // Bounds start empty and only texts that exist are merged in, so missing texts do not widen
    // the masked area.
    var totalElementBoundingPoints = new LeaderElementBoundingPoints();
    var dividingLinePoints = CalculateDividingLine(position);

    if (_numeratorText != null)
    {
      var (numeratorElementPoints, _) = CalculateNumeratorText(_numeratorText,
                                                                dividingLinePoints,
                                                                position);
      totalElementBoundingPoints += numeratorElementPoints;
    }

    if (_denominatorText != null)
    {
      var (denominatorElementPoints, _) = CalculateDenominatorText(_denominatorText,
                                                                   dividingLinePoints,
                                                                   position);
      totalElementBoundingPoints += denominatorElementPoints;
    }

    if (_frontText != null)
    {
      var (frontElementPoints, _) = CalculateFrontText(_frontText,
                                                       dividingLinePoints,
                                                       position);
      totalElementBoundingPoints += frontElementPoints;
    }

    if (_backText != null)
    {
      var (backElementPoints, _) = CalculateBackText(_backText,
                                                     dividingLinePoints,
                                                     position);
      totalElementBoundingPoints += backElementPoints;
    }

    // The mask covers the frame extents around the texts, matching the bounds used when drawing
    // the frame.
    var boundingPoints = CalculateFrame(totalElementBoundingPoints);
    var mTextData = CreateFrameWipeoutData(boundingPoints);

    _frameWipeout = textCreator.TryCreate(mTextData);
  }
}
