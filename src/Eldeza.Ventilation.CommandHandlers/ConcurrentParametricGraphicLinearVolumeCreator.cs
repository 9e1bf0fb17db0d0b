/*
 * Creates linear volumes for commands whose graphic to cut is a parametric graphic. Support
 * decides whether a command belongs here by resolving that graphic instance. CreateLinearVolume
 * sends the command's two connection-point instances to the shared linear volume creator, with
 * false as the last argument. TryConfigureAutoCutGraphic hands the graphic instance and the volume
 * family to the parametric cutting configurator. The class keeps no state apart from the two
 * injected services.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Ventilation.Commands;
using Eldeza.Repeater.GraphicCutting;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// One instance is shared by every resolution within a lifetime scope that matches
/// IProjectLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentParametricGraphicLinearVolumeCreator : IConcurrentGraphicLinearVolumeCreator
    {
        private readonly IConcurrentLinearVolumeCreator _linearVolumeCreator;
        private readonly IConcurrentParametricGraphicCuttingConfigurator _cuttingConfigurator;

        public ConcurrentParametricGraphicLinearVolumeCreator( IConcurrentLinearVolumeCreator linearVolumeCreator,
                                                               IConcurrentParametricGraphicCuttingConfigurator cuttingConfigurator )
        {
            Guard.ThrowIf.Argument.IsNull( linearVolumeCreator, nameof( linearVolumeCreator ) );
            Guard.ThrowIf.Argument.IsNull( cuttingConfigurator, nameof( cuttingConfigurator ) );

            _linearVolumeCreator = linearVolumeCreator;
            _cuttingConfigurator = cuttingConfigurator;
        }

        public bool Support( CreateLinearVolumeCommand input,
                             IRepositoryReadAccess access )
        {
            Guard.ThrowIf.Argument.IsNull( input, nameof( input ) );
            Guard.ThrowIf.Argument.IsNull( access, nameof( access ) );

            // The checks stop at the first failure, so the repository lookup only runs when an id
            // is present. A command with no GraphicToCut, an id not found in the repository, or an
            // instance without the IParametricGraphic family all give false.
            return input.GraphicToCut.HasValue &&
                   access.TryGetProductInstance( input.GraphicToCut.Value, out var instance ) &&
                   instance.ContainsPredefinedFamilies<IParametricGraphic>();
        }

        public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume( CreateLinearVolumeCommand input,
                                                                       RepositoryWriteAccess access,
                                                                       IProduct product )
        {
            Guard.ThrowIf.Argument.IsNull( input, nameof( input ) );
            Guard.ThrowIf.Argument.IsNull( product, nameof( product ) );

            // The graphic to cut is not used here. Only the two connection-point ids, the write
            // access and the target product are passed on, and the creator's fallible output is
            // returned unchanged.
            return _linearVolumeCreator.CreateLinearVolume( input.FirstInstanceWithConnectionPoint,
                                                            input.SecondInstanceWithConnectionPoint,
                                                            access,
                                                            product,
                                                            false );
        }

        public IFallibleCommandOutput<EmptyOutput> TryConfigureAutoCutGraphic( RepositoryWriteAccess access,
                                                                               IProductInstance graphicProductInstance,
                                                                               Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<ILinearVolume>
                                                                                   volumeFamily )
        {
            Guard.ThrowIf.Argument.IsNull( graphicProductInstance, nameof( graphicProductInstance ) );

            // The configurator's success or failure is returned as it is.
            return _cuttingConfigurator.TryConfigure( access, graphicProductInstance, volumeFamily );
        }
    }
