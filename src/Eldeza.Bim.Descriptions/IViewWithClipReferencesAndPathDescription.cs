using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// A view's clip references and its path (its name), as the clip reference cycles are told by (Eldeza.Bim.CacheControllers's cyclic
/// dependencies subscriber).
/// </summary>
[ViewDescription]
public interface IViewWithClipReferencesAndPathDescription : IViewDescription
{
    /// <summary>
    /// The view's clip references.
    /// </summary>
    IReadOnlyList<IViewClipReference> ViewClipReferences { get; }

    /// <summary>
    /// The view's path.
    /// </summary>
    IViewPath Path { get; }
}
