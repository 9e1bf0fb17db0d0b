using Prisarix.CadInterop.Objects.Primitives;
using Resources = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Shared keywords for choosing the drawing shape; each key resource must contain exactly one
/// character, or char.Parse throws during type initialization.
/// </summary>
public static class ConnectionPointsDrawingTypes
{
    /// <summary>
    /// Because these are static properties with initializers, a bad resource breaks every keyword,
    /// not only this one.
    /// </summary>
    public static PromptKeyword CircleByPointKeyword { get; } = new(char.Parse(Resources.CircleByPointKey),
        Resources.CircleByPoint);

    public static PromptKeyword RectangularKeyword { get; } = new(char.Parse(Resources.RectangleKey),
        Resources.RectangleBy3Points);

    public static PromptKeyword CircleBy3PointsKeyword { get; } = new(char.Parse(Resources.CircleBy3PointsKey),
        Resources.CircleBy3Point);

    public static PromptKeyword EllipseByHalfAxisKeyword { get; } = new(char.Parse(Resources.EllipseByCenterKey),
        Resources.EllipseByCenterAndHalfAxis);

    public static PromptKeyword EllipseByAxisAndHalfAxisKeyword { get; } = new(char.Parse(Resources.EllipseByAxisKey),
        Resources.EllipseByAxisAndHalfAxis);
}
