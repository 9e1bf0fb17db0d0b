using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Instance shape for graphics drawing. It combines a graphic model, the current system selection
/// and a list of drawables.
/// </summary>
[ProductInstanceDescription]
public interface IInstanceDescriptionForGraphicsDrawing : IProductInstanceDescription
{
    Presence<ISpaceGraphicModel> SpaceGraphicModelPresence { get; }

    ICurrentSystemSelection CurrentSystemSelection { get; }

    /// <summary>
    /// Each list entry is wrapped in Presence separately, so the list may hold any number of
    /// drawables.
    /// </summary>
    IReadOnlyList<Presence<IDrawable>> DrawableFamilies { get; }
}
