using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;

using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// <summary>
/// Provides user-facing texts that report how an operator-applied placement change
/// moves a construction or product instance.
/// </summary>
internal static class PlacementChangeTexts
{
  /// <summary>
  /// Returns the human-readable description of the misaligned-placement problem detected on
  /// <paramref name="constructionName"/>, comparing <paramref name="placement"/> with
  /// <paramref name="constructionPlacement"/>.
  /// </summary>
  internal static string DescribeMisalignment(
    TransformationMatrix placement,
    TransformationMatrix constructionPlacement,
    string constructionName)
  {
    Guard.ThrowIf.Argument.IsNull(placement);
    Guard.ThrowIf.Argument.IsNull(constructionPlacement);
    Guard.ThrowIf.Argument.IsNull(constructionName);

    // When the origins coincide to the nearest millimetre but the axes differ, the problem is
    // reported as a turn instead of a zero-length shift.
    if (!TryFormatShift(placement, constructionPlacement, out string shift))
    {
      return string.Format(
        Strings.MappingProblemTurned,
        constructionName);
    }
    return string.Format(
      Strings.MappingProblemShifted,
      shift,
      constructionName);
  }

  /// <summary>
  /// Returns the human-readable result of recording <paramref name="targetPlacement"/> over
  /// <paramref name="placement"/>, or a note that the placement stays as it is.
  /// </summary>
  internal static string DescribeMove(TransformationMatrix placement, TransformationMatrix targetPlacement)
  {
    Guard.ThrowIf.Argument.IsNull(placement);
    Guard.ThrowIf.Argument.IsNull(targetPlacement);

    // Aligned placements are reported as staying before any distance is measured, so a tiny drift
    // below the alignment check never yields a move text.
    if (ConstructionPlacements.AlignsWith(placement, targetPlacement))
      return Strings.FixOutcomeStays;

    if (!TryFormatShift(placement, targetPlacement, out string shift))
    {
      return Strings.FixOutcomeTurns;
    }
    return string.Format(
      Strings.FixOutcomeMoves,
      shift);
  }

  /// <summary>
  /// Formats a length in millimeters with a thousands separator in the current culture and no
  /// unit suffix, returning <see langword="false"/> when it rounds down to zero millimeters.
  /// </summary>
  [Localizable(false)]
  internal static bool TryFormatMillimeters(double millimeters, [NotNullWhen(true)] out string? text)
  {
    // Lengths from one millimetre up are shown whole, e.g. 1234.5 becomes 1,235 with the current
    // culture's group separator.
    double wholeMillimeters = Math.Round(
      millimeters,
      MidpointRounding.AwayFromZero);
    if (wholeMillimeters >= 1d)
    {
      text = wholeMillimeters.ToString("N0",
        CultureInfo.CurrentCulture);
      return true;
    }

    // Below one whole millimetre, tenths are tried so a drift of 0.3 shows as 0.3 rather than
    // vanishing; 0.04 rounds to 0.0 and yields no text.
    double tenthsOfMillimeter = Math.Round(
      millimeters,
      1,
      MidpointRounding.AwayFromZero);
    if (tenthsOfMillimeter > 0)
    {
      text = tenthsOfMillimeter.ToString("N1",
        CultureInfo.CurrentCulture);
      return true;
    }

    text = null;
    return false;
  }

  /// <summary>
  /// Checks whether <paramref name="placement"/> and <paramref name="targetPlacement"/> differ
  /// in rotation.
  /// </summary>
  internal static bool IsTurned(TransformationMatrix placement, TransformationMatrix targetPlacement)
  {
    Guard.ThrowIf.Argument.IsNull(placement);
    Guard.ThrowIf.Argument.IsNull(targetPlacement);

    // Keeps this placement's origin and takes only the target's axes, so the comparison sees
    // rotation alone and ignores any shift.
    TransformationMatrix objectOfTargetPlacement = new(
      placement.Translation,
      targetPlacement.XAxis,
      targetPlacement.YAxis,
      targetPlacement.ZAxis);

    return !ConstructionPlacements.AlignsWith(placement, objectOfTargetPlacement);
  }

  /// <summary>
  /// Describes how far the origin of <paramref name="placement"/> stands from the origin of
  /// <paramref name="targetPlacement"/>, returning <see langword="false"/> when the drift rounds
  /// down to zero millimeters and the placements differ in rotation.
  /// </summary>
  private static bool TryFormatShift(
    TransformationMatrix placement,
    TransformationMatrix targetPlacement,
    [NotNullWhen(true)] out string? shift)
  {
    double distanceInMillimeters =
      ValueObjectsAccess.Meter.ValueInMillimeter(
        placement.Translation.DistanceTo(targetPlacement.Translation).Meter);
    // A turn with no visible shift returns false so callers pick the turn text; without rotation,
    // the sub-millimetre tenths path still gets a chance.
    if (Math.Round(
          distanceInMillimeters,
          MidpointRounding.AwayFromZero) < 1d
      && IsTurned(placement, targetPlacement))
    {
      shift = null;
      return false;
    }

    if (TryFormatMillimeters(distanceInMillimeters, out shift))
      return true;

    // Without rotation, a drift below one tenth is shown as the next tenth up so it still reads as a shift.
    shift = (Math.Ceiling(distanceInMillimeters * 10d) / 10d).ToString("N1",
      CultureInfo.CurrentCulture);
    return true;
  }
}
