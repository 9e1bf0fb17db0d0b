namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Why a clip contour is invalid; the clip contour geometry reports the first failed check, in this order.
/// </summary>
public enum ClipContourValidationError
{
    /// <summary>Fewer than three vertices.</summary>
    TooFewVertices,

    /// <summary>An edge of zero length.</summary>
    ZeroLengthEdge,

    /// <summary>The contour crosses itself.</summary>
    SelfIntersecting,

    /// <summary>The contour encloses no area.</summary>
    Degenerate
}
