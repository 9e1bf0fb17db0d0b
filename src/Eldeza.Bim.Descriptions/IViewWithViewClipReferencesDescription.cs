/*
 * View shape with only the view's clip references, without the view path that the clip references
 * and path description adds.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface IViewWithViewClipReferencesDescription : IViewDescription
{
    IReadOnlyList<IViewClipReference> ViewClipReferences { get; }
}
