using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Repeater.GraphicCutting
{
    /// <summary>
    /// Cuts a static (mesh) graphic: to a linear volume, or to the length a repeater's axis and parameters give.
    /// </summary>
    public interface IConcurrentMeshCuttingConfigurator : IConcurrentGraphicCuttingConfigurator
    {
        /// <summary>
        /// Sets the mesh's cut direction, start (moved by the settings' offset) and length from the axis and repeat
        /// parameters.
        /// </summary>
        bool TryConfigure(IProductInstance graphicProductInstance, ProductPredefinedFamily<IAxis> axisFamily,
            ProductPredefinedFamily<IRepeatAlongAxisParameters> repeatParamsFamily, MeshCuttingAdditionalSettings additionalSettings,
            [MaybeNullWhen(true)] out string error);
    }
}
