/*
 * Declares two operations on static graphics. One replaces the mesh and color of an existing
 * compressible graphics family. The other, under write access, replaces a product's static
 * graphics with a compressible one carrying the given mesh and color.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IConcurrentStaticGraphicsReplacer
    {
        void ReplaceMeshAndColor(ProductPredefinedFamily<IStaticGraphicCompressible> graphics, Eldeza.Mesh.Mesh mesh, Color color);

        void ReplaceStaticWithStaticCompressible(RepositoryWriteAccess access, IProduct product, Eldeza.Mesh.Mesh mesh, Color color);
    }
}
