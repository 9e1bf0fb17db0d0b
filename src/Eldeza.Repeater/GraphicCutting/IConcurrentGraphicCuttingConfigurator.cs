using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Repeater.GraphicCutting
{
    /// <summary>
    /// Sets a graphic instance up to be cut to a linear volume.
    /// </summary>
    public interface IConcurrentGraphicCuttingConfigurator
    {
        /// <summary>
        /// False with an error when the graphic cannot be cut; true with an error that is a warning, or none.
        /// </summary>
        bool TryConfigure(RepositoryWriteAccess access, IProductInstance graphicProductInstance,
            ProductPredefinedFamily<ILinearVolume> volumeFamily, [MaybeNullWhen(true)] out string error);
    }
}
