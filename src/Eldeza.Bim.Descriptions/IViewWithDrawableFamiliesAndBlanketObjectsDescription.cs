using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View description with the presences of the view's drawable families and its blanket objects (Eldeza.Bim.CacheControllers's view drawing
/// representation controller draws the first and hides the instances the second cover); Eldeza.ProductDescriptions.Generation writes its implementation.
/// </summary>
[ViewDescription]
public interface IViewWithDrawableFamiliesAndBlanketObjectsDescription : IViewDescription
{
    IReadOnlyList<Presence<IDrawable>> DrawableFamilies { get; }

    IReadOnlyList<IBlanketObject> BlanketObjects { get; }
}
