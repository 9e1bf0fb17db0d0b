/*
 * Prepares a segment's graphics to be cut against the segment's linear volume. TryConfigure first
 * requires the segment to have a linear volume family. It then goes through the segment's nested
 * instances and hands each one carrying a graphic family to one of two configurators resolved at
 * construction: the parametric one if the instance also has a parametric graphic family, the mesh
 * one otherwise. The first failure stops the walk and its message is returned, and Configure turns
 * a false result into an InvalidOperationException carrying that message.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Repeater.GraphicCutting;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Guard = Prisarix.Common.Guard.Guard;

using Products = Eldeza.ModelsRepository.Products;
using BasicData = Eldeza.ModelsRepository.BasicData;
namespace Eldeza.Api.Repository;

public sealed class ApiGraphicCuttingConfigurator
{
    private readonly IConcurrentMeshCuttingConfigurator      _meshCuttingConfigurator;
    private readonly IConcurrentParametricGraphicCuttingConfigurator _parametricCuttingConfigurator;

    public ApiGraphicCuttingConfigurator()
        : this(Components.ApplicationScope.ResolverAccess)
    {
    }

    internal ApiGraphicCuttingConfigurator(Components.ComponentResolverAccess resolverAccess)
        : this(resolverAccess.Resolve<IConcurrentMeshCuttingConfigurator>()
             , resolverAccess.Resolve<IConcurrentParametricGraphicCuttingConfigurator>())
    {
    }

    internal ApiGraphicCuttingConfigurator(IConcurrentMeshCuttingConfigurator meshCuttingConfigurator
                                         , IConcurrentParametricGraphicCuttingConfigurator parametricCuttingConfigurator)
    {
        Guard.ThrowIf.Argument.IsNull(meshCuttingConfigurator, nameof(meshCuttingConfigurator));
        Guard.ThrowIf.Argument.IsNull(parametricCuttingConfigurator, nameof(parametricCuttingConfigurator));

        _meshCuttingConfigurator = meshCuttingConfigurator;
        _parametricCuttingConfigurator = parametricCuttingConfigurator;
    }

    public void Configure(RepositoryWriteAccess access, Products.IProduct segment, MeshCuttingAdditionalSettings meshCuttingSettings)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        Guard.ThrowIf.Argument.IsNull(meshCuttingSettings, nameof(meshCuttingSettings));

        // When TryConfigure returns false its error is set, so the exception always carries the
        // reason.
        if (!TryConfigure(access, segment, meshCuttingSettings, out string? error))
            throw new InvalidOperationException(error);
    }

    public bool TryConfigure(RepositoryWriteAccess access, Products.IProduct segment, MeshCuttingAdditionalSettings meshCuttingSettings, [Localizable(false)] [MaybeNullWhen(true)] out string error)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        Guard.ThrowIf.Argument.IsNull(meshCuttingSettings, nameof(meshCuttingSettings));

        // A segment without a linear volume fails before any of its instances is touched.
        if (!segment.TryGetPredefinedFamily<BasicData.ILinearVolume>(out ProductPredefinedFamily<BasicData.ILinearVolume> volumeFamily))
        {
            error = "Segment does not contain a linear volume";
            return false;
        }
        // On the first failing instance the method returns at once; instances already configured
        // by earlier iterations are not undone here.
        foreach (Products.IProductInstance graphicInstance in segment.NestedInstances)
        {
            // Nested instances without a graphic family are skipped and do not affect the result,
            // so a segment with no graphic instances succeeds.
            if (graphicInstance.ContainsPredefinedFamilies<BasicData.IGraphic>())
            {
                if (!TryConfigureGraphicInstance(access, graphicInstance, volumeFamily, meshCuttingSettings, out error))
                    return false;
            }
        }
        error = null;
        return true;
    }

    /// <summary>
    /// Both kinds of graphics are cut to the volume alone: Eldeza.Repeater's mesh cutting takes its additional
    /// settings only when it cuts along a repeater's axis.
    /// </summary>
    private bool TryConfigureGraphicInstance(RepositoryWriteAccess access, Products.IProductInstance graphicInstance, ProductPredefinedFamily<BasicData.ILinearVolume> volumeFamily, MeshCuttingAdditionalSettings meshCuttingSettings, [MaybeNullWhen(true)] out string error)
    {
        // The check is on the parametric family alone: an instance with both the graphic and
        // parametric graphic families goes to the parametric configurator.
        if (!graphicInstance.ContainsPredefinedFamilies<BasicData.IParametricGraphic>())
            return _meshCuttingConfigurator.TryConfigure(access, graphicInstance, volumeFamily, out error);

        return _parametricCuttingConfigurator.TryConfigure(access, graphicInstance, volumeFamily, out error);
    }
}
