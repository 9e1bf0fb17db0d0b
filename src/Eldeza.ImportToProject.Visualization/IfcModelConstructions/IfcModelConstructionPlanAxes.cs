using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

using Geometry = System.Windows.Media.Geometry;

/// <summary>
/// The axes of the plan projection, in canvas pixels: the axis lines, the arrow heads, and
/// the ticks with their numbers, roughly one every <see cref="MinTickSpacing"/> pixels.
/// </summary>
internal sealed class IfcModelConstructionPlanAxes
{
    /// <summary>Smallest left margin, in pixels.</summary>
    public const double MinLeftMargin = 14;

    /// <summary>Greatest left margin, in pixels.</summary>
    public const double MaxLeftMargin = 54;

    /// <summary>Right margin, in pixels.</summary>
    public const double RightMargin = 22;

    /// <summary>Top margin, in pixels.</summary>
    public const double TopMargin = 14;

    /// <summary>Bottom margin, in pixels: the X axis lies this far above the bottom of the canvas.</summary>
    public const double BottomMargin = 18;

    /// <summary>Length, in pixels, of the arrow heads.</summary>
    private const double ArrowLength = 7;

    /// <summary>Half of the width, in pixels, of the arrow heads.</summary>
    private const double ArrowHalfWidth = 3.5;

    /// <summary>Indent, in pixels, of the tip of the X arrow from the right edge of the canvas.</summary>
    private const double XArrowTipInset = 2;

    /// <summary>Depth, in pixels, to which an axis line goes under its arrow head.</summary>
    private const double AxisUnderArrow = 1;

    /// <summary>Length, in pixels, of a tick off its axis.</summary>
    private const double TickLength = 3;

    /// <summary>Smallest distance between two next ticks, in pixels.</summary>
    private const double MinTickSpacing = 52;

    /// <summary>First tick is at least this far, in pixels, from the origin.</summary>
    private const double FirstTickIndent = 6;

    /// <summary>Width, in pixels, of the tick numbers next to the X axis.</summary>
    private const double XTickLabelWidth = 48;

    /// <summary>Greatest width, in pixels, of the tick numbers next to the Y axis.</summary>
    private const double MaxYTickLabelWidth = 48;

    /// <summary>Extra width, in pixels, reserved for a tick number of the Y axis.</summary>
    private const double YTickLabelWidthReserve = 2;

    /// <summary>Gap, in pixels, between a tick number and the Y axis.</summary>
    private const double YTickLabelGap = 6;

    /// <summary>Width, in pixels, of a character in a tick number.</summary>
    private const double TickCharWidth = 6;

    /// <summary>Half of the height, in pixels, of a label centered on the line it marks.</summary>
    private const double LabelHalfHeight = 7;

    /// <summary>Width, in pixels, of the label of an axis next to its arrow head.</summary>
    private const double AxisNameWidth = 48;

    /// <summary>Distance, in pixels, from the right edge of the canvas beyond which no X tick is placed.</summary>
    private const double LastXTickGap = 46;

    /// <summary>Distance, in pixels, from the top of the canvas beyond which no Y tick is placed.</summary>
    private const double LastYTickGap = 18;

    /// <summary>How a tick is written on an axis, with no fraction digits.</summary>
    private const string TickFormat = "0";

    /// <summary>Tick steps are these numbers times a power of ten.</summary>
    private static readonly double[] TickMantissas = new double[] { 1, 2, 5 };

    private IfcModelConstructionPlanAxes(
        Geometry lines,
        Geometry arrows,
        IReadOnlyList<IfcModelConstructionCanvasLabelViewModel> labels,
        Geometry buildingsClip,
        double requiredLeftMargin)
    {
        Lines = lines;
        Arrows = arrows;
        Labels = labels;
        BuildingsClip = buildingsClip;
        RequiredLeftMargin = requiredLeftMargin;
    }

    /// <summary>The lines of the axes themselves and the ticks.</summary>
    public Geometry Lines { get; }

    /// <summary>The heads of the arrows of the axes.</summary>
    public Geometry Arrows { get; }

    /// <summary>The numbers of the ticks, and the name of each axis by its arrow head.</summary>
    public IReadOnlyList<IfcModelConstructionCanvasLabelViewModel> Labels { get; }

    /// <summary>Clip that keeps the buildings inside the area between the axes.</summary>
    public Geometry BuildingsClip { get; }

    /// <summary>Width of the left margin that fits the tick numbers of the Y axis, in pixels.</summary>
    public double RequiredLeftMargin { get; }

    public static IfcModelConstructionPlanAxes Build(
        IfcModelConstructionPlanProjection projection,
        double width,
        double height,
        double leftMargin)
    {
        // The origin sits at the left margin, BottomMargin pixels above the bottom; Y in pixels
        // grows downwards.
        double originTop = height - BottomMargin;
        double xTipLeft = width - XArrowTipInset;

        GeometryGroup lines = new();
        // The X axis line stops AxisUnderArrow pixels inside its arrow head so no gap shows
        // between them.
        lines.Children.Add(new LineGeometry(new Point(leftMargin, originTop), new Point(xTipLeft - ArrowLength + AxisUnderArrow, originTop)));
        lines.Children.Add(new LineGeometry(new Point(leftMargin, originTop), new Point(leftMargin, ArrowLength - AxisUnderArrow)));

        List<IfcModelConstructionCanvasLabelViewModel> labels = new()
        {
            new(xTipLeft - AxisNameWidth, originTop + TickLength, AxisNameWidth, Resources.Strings.IfcModelConstructionPlanAxisX, TextAlignment.Right),
            new(leftMargin + ArrowLength, 0, AxisNameWidth, Resources.Strings.IfcModelConstructionPlanAxisY, TextAlignment.Left)
        };

        int longestYTickLabelLength = 0;
        // Infinity when no step is wide enough, for instance at a zero or negative scale; then no
        // ticks are drawn.
        double step = ChooseTickStep(projection.Scale);
        if (double.IsFinite(step))
        {
            // Caps the tick loops, so a projection that maps steps to tiny pixel distances cannot
            // spin on for ever. For a 520 by 300 canvas the cap is 520 / 52 + 2 = 12.
            double ticksLimit = (Math.Max(width, height) / MinTickSpacing) + 2;
            AddXTicks(lines, labels, projection, originTop, leftMargin, width - LastXTickGap, step, ticksLimit);
            // The longest Y tick number feeds RequiredLeftMargin, which the caller may use as
            // leftMargin in the next build.
            AddYTicks(lines, labels, projection, originTop, leftMargin, LastYTickGap, step, ticksLimit, out longestYTickLabelLength);
        }

        lines.Freeze();
        return new(
            lines,
            CreateArrows(originTop, xTipLeft, leftMargin),
            labels,
            CreateBuildingsClip(width, originTop, leftMargin),
            GetRequiredLeftMargin(longestYTickLabelLength));
    }

    private static double GetRequiredLeftMargin(int longestYTickLabelLength)
    {
        // The longest tick number of the Y axis, with the reserve and the gap to the axis.
        double longestTickLabelWidth = Math.Max(longestYTickLabelLength, 1) * TickCharWidth;
        // E.g. a four-character number gives 2 + 24 + 6 = 32 pixels; the result never exceeds
        // MaxLeftMargin.
        return Math.Min(YTickLabelWidthReserve + longestTickLabelWidth + YTickLabelGap, MaxLeftMargin);
    }

    private static Geometry CreateBuildingsClip(double width, double originTop, double leftMargin)
    {
        // The clip runs from the Y axis to the right edge and from the top down to the X axis.
        RectangleGeometry clip = new(new Rect(leftMargin, 0, width - leftMargin, originTop));
        clip.Freeze();
        return clip;
    }

    private static void AddXTicks(
        GeometryGroup lines,
        List<IfcModelConstructionCanvasLabelViewModel> labels,
        IfcModelConstructionPlanProjection projection,
        double originTop,
        double leftMargin,
        double lastLeft,
        double step,
        double ticksLimit)
    {
        // The first tick is the first multiple of the step at least FirstTickIndent pixels right
        // of the origin, so it never sits on the Y axis.
        double first = RoundUpToStep(projection.ToX(leftMargin + FirstTickIndent), step);
        // Ticks stop LastXTickGap pixels before the right edge, which leaves room for the axis
        // name by the arrow.
        for (int c = 0; c < ticksLimit && projection.ToLeft(first + (c * step)) <= lastLeft; c++)
        {
            double tick = first + (c * step);
            double left = projection.ToLeft(tick);
            lines.Children.Add(new LineGeometry(new Point(left, originTop), new Point(left, originTop + TickLength)));
            labels.Add(new(left - (XTickLabelWidth / 2), originTop + TickLength, XTickLabelWidth, FormatTick(tick), TextAlignment.Center));
        }
    }

    private static void AddYTicks(
        GeometryGroup lines,
        List<IfcModelConstructionCanvasLabelViewModel> labels,
        IfcModelConstructionPlanProjection projection,
        double originTop,
        double leftMargin,
        double lastTop,
        double step,
        double ticksLimit,
        out int longestLabelLength)
    {
        longestLabelLength = 0;
        // The first tick is the first multiple of the step at least FirstTickIndent pixels above
        // the origin, assuming Y values grow upwards on the plan.
        double first = RoundUpToStep(projection.ToY(originTop - FirstTickIndent), step);
        // Ticks stop LastYTickGap pixels below the top of the canvas, clear of the arrow head and
        // the axis name.
        for (int c = 0; c < ticksLimit && projection.ToTop(first + (c * step)) >= lastTop; c++)
        {
            double tick = first + (c * step);
            double top = projection.ToTop(tick);
            string text = FormatTick(tick);
            lines.Children.Add(new LineGeometry(new Point(leftMargin - TickLength, top), new Point(leftMargin, top)));
            // The number is right-aligned in the margin, ending YTickLabelGap pixels left of the
            // axis and centred vertically on the tick.
            labels.Add(new(0, top - LabelHalfHeight, leftMargin - YTickLabelGap, text, TextAlignment.Right));
            longestLabelLength = Math.Max(longestLabelLength, text.Length);
        }
    }

    /// <summary>
    /// Picks the smallest step of the form 1, 2 or 5 times a power of ten, starting at one meter,
    /// whose pixel length reaches MinTickSpacing. E.g. at 3 pixels per meter, 10 gives 30 and 20
    /// gives 60, so 20 is chosen.
    /// </summary>
    private static double ChooseTickStep(double scale)
    {
        // The magnitude overflows to infinity, which ends the loop when no step fits.
        for (double magnitude = 1; !double.IsInfinity(magnitude); magnitude *= 10)
        {
            foreach (double mantissa in TickMantissas)
            {
                double step = mantissa * magnitude;
                if (step * scale >= MinTickSpacing)
                {
                    return step;
                }
            }
        }

        return double.PositiveInfinity;
    }

    /// <summary>
    /// E.g. value 13 with step 5 gives 15; a value already on a step stays unchanged.
    /// </summary>
    private static double RoundUpToStep(double value, double step) => Math.Ceiling(value / step) * step;

    private static string FormatTick(double tick) => tick.ToString(TickFormat, System.Globalization.CultureInfo.CurrentCulture);

    private static Geometry CreateArrows(double originTop, double xTipLeft, double leftMargin)
    {
        StreamGeometry arrows = new();
        using (StreamGeometryContext context = arrows.Open())
        {
            Point x = new(xTipLeft, originTop);
            context.BeginFigure(x, isFilled: true, isClosed: true);
            // A triangle pointing right, with its tip at xTipLeft and its base ArrowLength pixels
            // back.
            context.PolyLineTo(new Point[] { new(x.X - ArrowLength, originTop - ArrowHalfWidth), new(x.X - ArrowLength, originTop + ArrowHalfWidth) }, isStroked: true, isSmoothJoin: false);

            Point y = new(leftMargin, 0);
            context.BeginFigure(y, isFilled: true, isClosed: true);
            // A triangle pointing up, with its tip at the top of the canvas.
            context.PolyLineTo(new Point[] { new(leftMargin - ArrowHalfWidth, ArrowLength), new(leftMargin + ArrowHalfWidth, ArrowLength) }, isStroked: true, isSmoothJoin: false);
        }

        arrows.Freeze();
        return arrows;
    }
}
