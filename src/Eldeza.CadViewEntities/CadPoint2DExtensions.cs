using Eldeza.MeshDecimation;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using System;

namespace Eldeza.CadViewEntities;

public static class CadPoint2DExtensions
{
  //numPixelsInUnitSquare is a number of pixels of a rectangle point of which is (1, 1) in
  // CAD coordinates. As numbers is CadPoint2D are not integral (at least in ODA) it is
  // treated as a ratio of millimeters to pixels.
  public static PrecisionRange ToViewportPrecision(this CadPoint2D numPixelsInUnitSquare)
  {
    Meter? maxVisualGap = ToPixelSize(numPixelsInUnitSquare);

    return
      maxVisualGap.HasValue ?
        PrecisionRangesHolder.GetRange(maxVisualGap.Value) : PrecisionRange.MaxRange;
  }

  public static Meter? ToPixelSize(this CadPoint2D numPixelsInUnitSquare)
  {
    // The larger of X and Y sets the ratio, which gives the smaller pixel size. For example, 4
    // pixels per mm yields 0.25 mm per pixel.
    double millimetersInPixel = Math.Max(numPixelsInUnitSquare.X, numPixelsInUnitSquare.Y);

    // NaN, zero and negative ratios give no pixel size. ToViewportPrecision then falls back to
    // PrecisionRange.MaxRange.
    if (double.IsNaN(millimetersInPixel) || millimetersInPixel <= 0.0)
    {
      return null;
    }

    return ValueObjectsAccess.Meter.FromMillimeter(1.0 / millimetersInPixel);
  }

  public static bool IsValidMeasure(this CadPoint2D value)
  {
    return value.X.IsValidMeasure() && value.Y.IsValidMeasure();
  }
}
