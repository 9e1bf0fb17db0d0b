/*
 * A readonly value with member-wise equality that bundles a name, top-level product instance
 * descriptions, presences of space-drawable families and the product instance kind.
 */
using System.Collections.Generic;

using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.CacheControllers.ProductGuiDescriptors;

internal readonly record struct GraphicContentComposition(
    string Name,
    IEnumerable<IAnyProductInstanceDescription> TopInstances,
    IReadOnlyList<Presence<ISpaceDrawable>> DrawableFamilyPresences,
    ProductInstanceKind Kind);
