using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View description listing the presences of the view's leaders (Eldeza.Bim.CacheControllers's outdated leader templates controller counts
/// them); Eldeza.ProductDescriptions.Generation writes its implementation.
/// </summary>
[ViewDescription]
public interface IViewWithLeaderPresencesDescription : IViewDescription
{
    IReadOnlyList<Presence<ILeaderBase>> Leaders { get; }
}
