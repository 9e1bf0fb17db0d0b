namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Represents the result of an operation on an identifiable construction object.
/// </summary>
public sealed class BindSummaryPartViewModel
{
  internal BindSummaryPartViewModel(
    BindOutcome outcome,
    string text)
  {
    // Text is required because it is displayed as is; the outcome needs no check as it is a value
    // type.
    Guard.ThrowIf.Argument.IsNull(text);

    Outcome = outcome;
    Text = text;
  }

  /// <summary>
  /// Gets an enumerated constant value that describes the outcome of this summary part.
  /// </summary>
  public BindOutcome Outcome { get; }

  /// <summary>
  /// Gets a string value that describes the outcome in natural language, for display.
  /// </summary>
  public string Text { get; }
}
