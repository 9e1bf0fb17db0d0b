using System.Globalization;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Represents a sequence of automatic sheet numbers together with the
/// number of counted sheets.
///
/// Each call to <see cref="Next"/> returns the next number for a sheet
/// and optionally increments an internal counter (depending on whether
/// the sheet is counted).
///
/// The numbering follows this rule:
/// - Sheets with automatic numbering get simply increasing numbers.
/// - Once a sheet is marked as not counted, it does not influence the
///   number sequence of the following sheets.
/// </summary>
internal sealed class NumberSequence
{
  /// <summary>
  /// Only automatic sheets advance this, so manual numbers do not shift later automatic ones.
  /// </summary>
  private int _lastAutoNumber;


  /// <summary>
  /// Gets the number of counted sheets in this sequence.
  /// </summary>
  public int Count
  {
    get;
    private set;
  }


  /// <summary>
  /// Gets the next number in the sequence.
  /// </summary>
  /// <param name="numberOverride">Manual override for the current sheet.</param>
  /// <returns>The number to be assigned to the sheet.</returns>
  public string Next(NumberOverride numberOverride)
  {
    // Only counted sheets influence "Count".
    if (numberOverride.IsCounted)
      Count++;

    // Example: Auto, "7", Auto, "-" gives "1", "7", "2", "-" and Count 3.
    if (numberOverride.IsAuto)
      return (++_lastAutoNumber).ToString(CultureInfo.InvariantCulture);

    // "-" is returned as the sheet's number, yet it is not counted above.
    return numberOverride.Text;
  }
}
