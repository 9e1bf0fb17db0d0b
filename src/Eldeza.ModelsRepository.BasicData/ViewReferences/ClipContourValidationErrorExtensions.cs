using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
///     Provides extension methods for clip contour validation errors.
/// </summary>
public static class ClipContourValidationErrorExtensions
{
    /// <summary>
    ///     Gets the localized message for a clip contour validation error.
    /// </summary>
    /// <param name="error">
    ///     The validation error.
    /// </param>
    /// <returns>
    ///     A localized message.
    /// </returns>
    public static string ToMessage(this ClipContourValidationError error)
    {
        // Unknown enum values throw instead of yielding an empty message.
        return error switch
        {
            ClipContourValidationError.TooFewVertices =>
                Strings.ClipContourTooFewVertices,
            ClipContourValidationError.ZeroLengthEdge =>
                Strings.ClipContourZeroLengthEdge,
            ClipContourValidationError.SelfIntersecting =>
                Strings.ClipContourSelfIntersecting,
            ClipContourValidationError.Degenerate => Strings.ClipContourDegenerate,
            _ => throw new ArgumentOutOfRangeException(nameof(error), error, null)
        };
    }
}
