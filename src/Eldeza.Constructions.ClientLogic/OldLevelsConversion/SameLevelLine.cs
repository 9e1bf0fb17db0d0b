using Eldeza.Constructions.ClientLogic.Resources;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
/// The data about a line representing the position of the elements of several old levels in the same level
/// </summary>
public sealed class SameLevelLine
{
    // Constructors
    #region Initialization

    /// <summary>
    /// Initializes the text representing the position of the elements
    /// </summary>
    /// <param name="positionText">The text representing the position of the elements</param>
    /// <param name="originText">The text representing the point of origin of the reference used to define the position of the elements</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="positionText"/> or <paramref name="originText"/> is <see langword="null"/></exception>
    internal SameLevelLine(string positionText, string originText)
    {
        // Both texts are required; an empty string is accepted, only null is rejected.
        Guard.ThrowIf.Argument.IsNull(positionText);
        Guard.ThrowIf.Argument.IsNull(originText);

        // Both values are fixed at construction, so a line never changes after it is built.
        PositionText = positionText;
        OriginText = originText;
    }

    #endregion

    // Public properties and methods
    #region Public properties and methods

    /// <summary>
    /// Returns the text representing the position of the elements
    /// </summary>
    public string PositionText { get; }

    /// <summary>
    /// Returns the text representing the point of origin of the reference used to define the position of the elements
    /// </summary>
    public string OriginText { get; }

    #endregion
}
