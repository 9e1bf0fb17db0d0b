/*
 * Defines five shared prompt keywords for choosing how a connection point is drawn. Each pairs a
 * one-character key, parsed from a resource string, with its display text. char.Parse throws
 * unless the resource holds exactly one character, and that failure surfaces when the class is
 * first used.
 */
using Prisarix.CadInterop.Jiging;
using Strings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.CadProjectDemo.Commands;

public static class ConnectionPointsDrawingTypes
{
    public static PromptKeyword CircleByPointKeyword { get; } = new(char.Parse(Strings.CircleByPointKey),
        Strings.CircleByPoint);

    public static PromptKeyword RectangularKeyword { get; } = new(char.Parse(Strings.RectangleKey),
        Strings.RectangleBy3Points);

    public static PromptKeyword CircleBy3PointsKeyword { get; } = new(char.Parse(Strings.CircleBy3PointsKey),
        Strings.CircleBy3Point);

    public static PromptKeyword EllipseByHalfAxisKeyword { get; } = new(char.Parse(Strings.EllipseByCenterKey),
        Strings.EllipseByCenterAndHalfAxis);

    public static PromptKeyword EllipseByAxisAndHalfAxisKeyword { get; } = new(char.Parse(Strings.EllipseByAxisKey),
        Strings.EllipseByAxisAndHalfAxis);
}
