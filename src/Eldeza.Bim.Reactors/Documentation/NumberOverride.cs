namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Represents a numbering override value for sheets / stamps.
///
/// Rules:
/// - An empty string means automatic numbering (no manual override).
/// - The string "-" means that the sheet is not counted at all.
///   Such a not-counted sheet MUST NOT influence:
///     a) the automatic numbers of the following sheets,
///     b) the sheets "count" (number of sheets) of the view.
/// - Any other non-empty value is used as an explicit (manual) number
///   for the sheet.
/// </summary>
internal readonly record struct NumberOverride
{
  /// <summary>
  /// Compared ordinally, so only exactly "-" counts as not counted; " -" is a manual number.
  /// </summary>
  private const string NotCountedText = "-";

  public static readonly NumberOverride Auto       = new(string.Empty);
  public static readonly NumberOverride NotCounted = new(NotCountedText);

  private readonly string _text;


  public NumberOverride(string text)
  {
    // Null is rejected so Text is never null; a default struct still has a null text.
    Guard.ThrowIf.Argument.IsNull(text);

    _text = text;
  }


  /// <summary>
  /// Gets the raw underlying text of the manual numbering override.
  /// </summary>
  public string Text => _text;

  /// <summary>
  /// Returns true when automatic numbering should be used (no override).
  /// </summary>
  public bool IsAuto => Text.Length == 0;

  /// <summary>
  /// Returns true when the sheet must be counted (influences counters
  /// and view "count" calculations).
  /// </summary>
  public bool IsCounted => !string.Equals(Text, NotCountedText, StringComparison.Ordinal);
}
