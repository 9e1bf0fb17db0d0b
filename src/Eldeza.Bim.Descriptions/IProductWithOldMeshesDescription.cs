/*
 * Declares a product description that pairs a product name with a read-only list of
 * Presence-wrapped space meshes.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithOldMeshesDescription : IProductDescription
{
    IProductName Name { get; }

    IReadOnlyList<Presence<ISpaceMesh>> Meshes { get; }
}
