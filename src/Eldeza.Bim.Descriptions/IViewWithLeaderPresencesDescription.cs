using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View description listing the presences of the view's leaders (199's outdated leader templates controller counts
/// them); 010 writes its implementation.
/// </summary>
[ViewDescription]
public interface IViewWithLeaderPresencesDescription : IViewDescription
{
    IReadOnlyList<Presence<ILeaderBase>> Leaders { get; }
}
