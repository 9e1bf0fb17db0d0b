using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.GripsCalculators;

/// <summary>
/// Gives a rectangular connection its four corners as grips and an elliptic one the four ends of
/// its axes. The calculators hold no state, so one of each serves every caller.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSpaceConnectionCalculatorProvider : IConcurrentSpaceConnectionCalculatorProvider
{
    // Corners in the order the rectangle's contour runs (top left, top right, bottom right, bottom left).
    private static readonly SpaceConnectionCalculator RectCalculator = new((1, 1), (1, -1), (-1, -1), (-1, 1));

    // Axis ends: top, right, bottom, left.
    private static readonly SpaceConnectionCalculator EllipseCalculator = new((1, 0), (0, -1), (-1, 0), (0, 1));

    public ISpaceConnectionCalculator Provide(PipeProfileType profile) => profile switch
    {
        PipeProfileType.Rect => RectCalculator,
        PipeProfileType.Ellipse => EllipseCalculator,
        _ => throw new ArgumentOutOfRangeException(nameof(profile), profile, null),
    };
}
