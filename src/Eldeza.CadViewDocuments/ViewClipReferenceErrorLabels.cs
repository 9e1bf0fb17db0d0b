/*
 * Holds one prebuilt label for each view clip reference error: cyclic, invalid, and four contour
 * validation errors. Create builds all six with one MTextCreator, and ForContourError picks the
 * stored label for a contour error value.
 */
using System;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.BasicData.ViewReferences;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// All possible error labels on a view clip reference.
/// </summary>
internal sealed record ViewClipReferenceErrorLabels(ViewReferenceErrorLabel Cyclic, ViewReferenceErrorLabel Invalid, ViewReferenceErrorLabel TooFewVertices, ViewReferenceErrorLabel ZeroLengthEdge, ViewReferenceErrorLabel SelfIntersecting, ViewReferenceErrorLabel Degenerate)
{
    /// <summary>
    /// The cyclic and invalid labels take their text from resource strings, while the four contour
    /// labels take theirs from each error's ToMessage.
    /// </summary>
    public static ViewClipReferenceErrorLabels Create(MTextCreator creator) => new ViewClipReferenceErrorLabels(ViewReferenceErrorLabel.Create(creator, Strings.CyclicViewClipReferenceLabel), ViewReferenceErrorLabel.Create(creator, Strings.InvalidViewClipReferenceLabel), CreateContourErrorLabel(creator, ClipContourValidationError.TooFewVertices),
        CreateContourErrorLabel(creator, ClipContourValidationError.ZeroLengthEdge), CreateContourErrorLabel(creator, ClipContourValidationError.SelfIntersecting), CreateContourErrorLabel(creator, ClipContourValidationError.Degenerate));

    /// <summary>
    /// Any value other than the four contour cases, including an undefined cast value, throws
    /// ArgumentOutOfRangeException instead of returning a label.
    /// </summary>
    public ViewReferenceErrorLabel ForContourError(ClipContourValidationError error) => error switch
    {
        ClipContourValidationError.TooFewVertices => TooFewVertices,
        ClipContourValidationError.ZeroLengthEdge => ZeroLengthEdge,
        ClipContourValidationError.SelfIntersecting => SelfIntersecting,
        ClipContourValidationError.Degenerate => Degenerate,
        _ => throw new ArgumentOutOfRangeException(nameof(error), error, null)
    };

    /// <summary>
    /// Keeps each contour label's text the same as its error's message.
    /// </summary>
    private static ViewReferenceErrorLabel CreateContourErrorLabel(MTextCreator creator, ClipContourValidationError error) => ViewReferenceErrorLabel.Create(creator, error.ToMessage());
}
