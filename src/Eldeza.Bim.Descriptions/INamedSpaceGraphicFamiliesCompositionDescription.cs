/*
 * Declares a plain interface, with no description attribute and no base, holding a product name
 * and a list of Presence-wrapped space drawables.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

public interface INamedSpaceGraphicFamiliesCompositionDescription
{
    IProductName Name { get; }

    IReadOnlyList<Presence<ISpaceDrawable>> DrawableFamilyPresences { get; }
}
