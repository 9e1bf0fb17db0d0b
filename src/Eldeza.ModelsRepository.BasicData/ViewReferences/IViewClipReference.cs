using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Facade of a clip of another view placed on a view: the source view, where the clip stands, its
/// base contour (on its bottom plane) and height, and how the source view's content is placed in it.
/// </summary>
[PredefinedFamily("E62BD179-5D01-43EA-86A6-479901506AB0", "ViewClipReferenceName")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface IViewClipReference : IMultipleFamilyFacade, ISpaceDrawable, IViewDocumentFamily
{
    /// <summary>
    /// Typed as ViewId but serialized as RepositoryObjectId; the view the clip is taken from.
    /// </summary>
    [FamilyProperty("ViewClipReferenceSourceViewId", "SourceViewId", "ViewClipReferenceName", PropertyEditMode.ReadOnly)]
    [PropertySerializedType(typeof(RepositoryObjectId))]
    ViewId SourceViewId { get; }

    /// <summary>
    /// The clip's contour on its bottom plane.
    /// </summary>
    [FamilyProperty("ViewClipReferenceBaseContour", "BaseContour", "ViewClipReferenceName", PropertyEditMode.Hidden)]
    IReadOnlyList<Position3D> BaseContour { get; }

    /// <summary>
    /// The clip zone's height above its base contour.
    /// </summary>
    [FamilyProperty("ViewClipReferenceHeight", "Height", "ViewClipReferenceName", PropertyEditMode.Hidden)]
    Length Height { get; }

    /// <summary>
    /// How the source view's content is placed in the clip.
    /// </summary>
    [FamilyProperty("ViewClipReferenceContentTransformation", "ContentTransformation", "ViewClipReferenceName", PropertyEditMode.Hidden)]
    TransformationMatrix ContentTransformation { get; }
}
