using System.Collections.Immutable;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ViewDocuments;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Контроллер данных кэша определений вида относительно начала начала прикладной системы координат 
/// комплекта документации.
/// </summary>
[ViewDataCacheController]
internal sealed class ConcurrentDocumentationSheetViewDocumentCacheController :
    ConcurrentDocumentCacheController<IDocumentationSheetViewDescription, ISpaceDwgViewData,
        IReadOnlyProductSpaceDwgView>
{
    /// <summary>
    /// Создать данные вида.
    /// </summary>
    /// <param name="viewDescriptionWithOwnerProductId">
    /// Описание вида относительно начала начала прикладной системы координат комплекта документации, с 
    /// идентификатором продукта, которому принадлежит вид.
    /// </param>
    /// <returns>
    /// Созданные данные вида.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="viewDescriptionWithOwnerProductId"/> есть <see langword="null"/>.</para>
    /// </exception>
    public override ISpaceDwgViewData CreateData(
        ViewDescriptionWithOwnerProductId<IDocumentationSheetViewDescription> viewDescriptionWithOwnerProductId)
    {
        var viewDescription = viewDescriptionWithOwnerProductId.ViewDescription;

        // The category hierarchy is always empty for these views; the subtype is derived from the
        // sheet's actual family type.
        return new DocumentationSheetViewData(viewDescription.ViewPath, CategoryHierarchy.Empty,
            viewDescriptionWithOwnerProductId.ProductId, viewDescription.FilteringFamilies,
            viewDescription.DwgViewParameters, viewDescription.SpaceDwgViewParameters,
            viewDescription.IsometricDwgViewParameters, 
            DocumentationSubtypes.FromFamilyType(viewDescription.DocumentationSheetPresence.ActualFamilyType),
            viewDescription.DocumentationSetViewPosition.GetPositionOrZero());
    }
}
