/*
 * Returns the repository product that holds the shared IFC graphics, creating it on first use. An
 * existing product is found by its IIfcGraphics predefined family, not by its name. A new product
 * is of Graphic kind and gets three families: the space graphic model, the compressible static
 * graphic and IIfcGraphics.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentIfcGraphicProductProvider : IConcurrentIfcGraphicProductProvider
    {
        public IProduct GetOrCreateIfcGraphicProduct(RepositoryWriteAccess writeAccess)
        {
            // Because the search is by family, adding IIfcGraphics below is what lets later calls
            // reuse this product instead of creating another one.
            if (TryGetIfcGraphicProduct(writeAccess, out IProduct? product))
                return product;

            IProduct result = writeAccess.NewNamedProduct(Strings.IfcGraphics, ProductKind.Graphic);

            AddGraphicsFamilies(result);

            return result;
        }

        private static bool TryGetIfcGraphicProduct(RepositoryWriteAccess writeAccess, [NotNullWhen(true)] out IProduct? product)
        {
            // If several products carry the family, the first one in GetProducts order wins; if
            // none does, the result is null and the method returns false.
            product = writeAccess.GetProducts().FirstOrDefault(p => p.ContainsPredefinedFamilies<IIfcGraphics>());
            return product is not null;
        }

        private static void AddGraphicsFamilies(IProduct product)
        {
            product.AddFamilyOrThrow<ISpaceGraphicModel>();

            // Mesh and color are unlocked so later imports can overwrite them on this shared
            // product; the transformation (the space graphic model's) is always unlocked here.
            product.AddFamilyOrThrow<IStaticGraphicCompressible>()
                .EditableFacade()
                .SetUnlock(g => g.CompressedMesh, isUnlock: true)
                .SetUnlock(g => g.Color, isUnlock: true);

            // The IFC shell index is unlocked as well, so later imports can also rewrite it on the
            // shared product.
            product.AddFamilyOrThrow<IIfcGraphics>()
                .EditableFacade()
                .SetUnlock(f => f.IfcShellIndex, isUnlock: true);

        }
    }
}
