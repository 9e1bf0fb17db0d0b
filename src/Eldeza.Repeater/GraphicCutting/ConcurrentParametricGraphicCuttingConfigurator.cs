using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Repeater.GraphicCutting
{
    /// <summary>
    /// Sets a parametric graphic up for its segment's linear volume. A parametric graphic holds no cut properties (the
    /// static graphic's <see cref="IStaticGraphicBase.CutDirection" />, start and length): it is drawn whole from its
    /// parameters, and its linear volume is measured from its own connection points (Eldeza.Ventilation.CommandHandlers's volume creator leaves the
    /// end point in place for it, and the volume update rebuilds the volume from those points). So only the parts the
    /// volume is measured from are checked: the parametric graphic and the graphic model that places it.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentParametricGraphicCuttingConfigurator : IConcurrentParametricGraphicCuttingConfigurator
    {
        /// <summary>
        /// False with an error when the instance is no placed parametric graphic.
        /// </summary>
        public bool TryConfigure(RepositoryWriteAccess access, IProductInstance graphicProductInstance,
            ProductPredefinedFamily<ILinearVolume> volumeFamily, [MaybeNullWhen(true)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(graphicProductInstance, nameof(graphicProductInstance));

            if (!graphicProductInstance.ContainsPredefinedFamilies<IParametricGraphic>())
            {
                error = $"Product instance {graphicProductInstance.Id} holds no {nameof(IParametricGraphic)}";
                return false;
            }

            if (!graphicProductInstance.ContainsPredefinedFamilies<ISpaceGraphicModel>())
            {
                error = $"Parametric graphic {graphicProductInstance.Id} holds no {nameof(ISpaceGraphicModel)}";
                return false;
            }

            error = null;
            return true;
        }
    }
}
