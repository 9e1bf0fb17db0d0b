namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// What a clip grip drag changes.
/// </summary>
public enum ClipGripEditKind
{
    /// <summary>
    /// A vertex or edge grip: the contour and the height.
    /// </summary>
    ResizeContour,

    /// <summary>
    /// The pan grip: the content's transformation only.
    /// </summary>
    PanContent
}
