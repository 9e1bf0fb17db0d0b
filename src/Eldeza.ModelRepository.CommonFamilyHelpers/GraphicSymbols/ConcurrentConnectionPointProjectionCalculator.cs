/*
 * Computes how far a connection point's rectangular or elliptical cross-section extends along a
 * direction at a given angle, where angle zero measures the height and a right angle the width.
 * The public method checks the parameters and folds the angle into [0, π/2] using the profile's
 * symmetry. It then chooses a formula by profile type, and the ellipse formula relies on a helper
 * that measures one diameter of the ellipse.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols
{
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  public sealed class ConcurrentConnectionPointProjectionCalculator : IConcurrentConnectionPointProjectionCalculator
  {
    /// <summary>
    /// The interface call forwards to the public overload, so both paths run the same guard and
    /// angle folding.
    /// </summary>
    Length IConcurrentConnectionPointProjectionCalculator.GetProjectionLengthAtAngle(
      in ConnectionPointParameters pointParameters, Angle angle)
    {
      return GetProjectionLengthAtAngle(in pointParameters, angle);
    }

    public Length GetProjectionLengthAtAngle(in ConnectionPointParameters parameters, Angle angle)
    {
      // A default, uninitialized parameters struct is rejected before any arithmetic.
      Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsInitialized, nameof(parameters));
      // A centrally symmetric profile has the same extent at an angle and half a turn later, so
      // the principal angle, in (-π, π], is folded into [0, π]. For example, 200° (-160°) becomes 20°.
      angle = angle.ToPrincipalAngle(AngleConversionStrategy.Trim);
      if (angle.LessThan(Angle.Zero, Angle.Zero))
      {
        angle += Angle.Pi;
      }

      // Both profiles are mirror-symmetric about their own axes, so an angle above π/2 is replaced
      // by its supplement, e.g. 120° becomes 60°, leaving every angle in [0, π/2].
      if (angle.GreaterThan(Angle.HalfPi, Angle.Zero))
      {
        //To Simplify Calculations
        angle = Angle.Pi - angle;
      }

      // Any profile other than Ellipse or Rect throws instead of returning a length.
      return parameters.Profile switch
      {
        PipeProfileType.Ellipse => GetEllipseProjectionLengthAtAngle(angle, parameters.Width, parameters.Height),
        PipeProfileType.Rect => GetRectProjectionLengthAtAngle(angle, parameters.Width, parameters.Height),
        _ => throw new ArgumentOutOfRangeException(nameof(parameters.Profile), parameters.Profile, null)
      };
    }

    /// <summary>
    /// Returns diagonal × cos(angle − atan(w/h)), which equals h·cos(angle) + w·sin(angle); for w =
    /// 3 and h = 4 the diagonal is 5, and angle 0 gives 5 × 0.8 = 4, the height.
    /// </summary>
    private Length GetRectProjectionLengthAtAngle(
      Angle angle, Length width, Length height)
    {
      var angleRectDiagonal = Angle.Atan2(width / height, 1);

      var angleMinus = angle - angleRectDiagonal;
      var square = SquareMeter.Sqrt((width * width) + (height * height));
      return Length.CreateOrThrow(square * Angle.Cos(angleMinus));
    }

    /// <summary>
    /// Picks a diameter whose angle has tangent (w/h)²·tan(angle), measures it with the helper, and
    /// projects it onto the requested direction via the cosine of the angle difference; at angle 0
    /// both angles are 0, so the result is the full height.
    /// </summary>
    private Length GetEllipseProjectionLengthAtAngle(
      Angle angle, Length width, Length height)
    {
      var widthToHeightRatio = width / height;
      var tanAngle = Angle.Tan(angle);
      var tanAngleDiameter = widthToHeightRatio * widthToHeightRatio * tanAngle;
      var angleDiameter = Angle.Atan2(tanAngleDiameter, 1);
      var l = GetEllipseDiameterLengthAtAngle(angleDiameter, width, height);
      var angleMinus = angleDiameter - angle;

      return Length.CreateOrThrow(l * Angle.Cos(angleMinus));
    }

    /// <summary>
    /// Returns 2ab / √((b·cos φ)² + (a·sin φ)²), with a half the height and b half the width, so φ
    /// = 0 gives the height and φ = π/2 the width.
    /// </summary>
    private Length GetEllipseDiameterLengthAtAngle(Angle angle, Length width, Length height)
    {
      var a = height / 2;
      var b = width / 2;

      var bSinPhi = b * Angle.Cos(angle);
      var aCosPhi = a * Angle.Sin(angle);
      var den = SquareMeter.Sqrt(bSinPhi * bSinPhi + aCosPhi * aCosPhi);
      return Length.CreateOrThrow(2 * a * b / den);
    }
  }
}
