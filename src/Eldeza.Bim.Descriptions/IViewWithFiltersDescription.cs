using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Generated view description holding the view's filtering families, by which the instances shown on
/// the view are filtered.
/// </summary>
[ViewDescription]
public interface IViewWithFiltersDescription : IViewDescription
{
    /// <summary>
    /// Семейства вида, фильтрующие отображаемые экземпляры изделий.
    /// </summary>
    IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
}
