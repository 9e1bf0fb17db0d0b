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

    /// <summary>
    /// Null for an instance no system selection is attached to (Eldeza.Bim.Reactors attaches one only to named
    /// instances in a project with systems), which is drawn all the same.
    /// </summary>
    ICurrentSystemSelection? CurrentSystemSelection { get; }

    /// <summary>
    /// Each list entry is wrapped in Presence separately, so the list may hold any number of
    /// drawables.
    /// </summary>
    IReadOnlyList<Presence<IDrawable>> DrawableFamilies { get; }
}
