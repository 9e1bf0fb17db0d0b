/*
 * View shape with the list of user-defined product instance layers set on the view.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface IViewWithProductInstanceLayersDescription : IViewDescription
{
    IReadOnlyList<IProductInstanceUserDefinedLayer> Layers { get; }
}
