/*
 * Creates linear volumes for commands whose graphic to cut is a static graphic. Support resolves
 * the graphic instance and checks it for the IStaticGraphicBase family. CreateLinearVolume sends
 * the command's two connection-point instances to the shared linear volume creator, with true as
 * the last argument, where the parametric variant passes false. TryConfigureAutoCutGraphic hands
 * the graphic and the volume family to the mesh cutting configurator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Eldeza.Ventilation.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Repeater.GraphicCutting;

namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// One instance is shared per lifetime scope that matches IProjectLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentStaticGraphicLinearVolumeCreator : IConcurrentGraphicLinearVolumeCreator
    {
        private readonly IConcurrentLinearVolumeCreator _linearVolumeCreator;
        private readonly IConcurrentMeshCuttingConfigurator _cuttingConfigurator;

        public ConcurrentStaticGraphicLinearVolumeCreator( IConcurrentLinearVolumeCreator linearVolumeCreator,
                                                           IConcurrentMeshCuttingConfigurator cuttingConfigurator )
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

            // The conditions stop at the first failure. A missing GraphicToCut, an unknown
            // instance id, or an instance without the IStaticGraphicBase family gives false, and
            // the lookup runs only when an id exists.
            return input.GraphicToCut.HasValue &&
                   access.TryGetProductInstance( input.GraphicToCut.Value, out var instance ) &&
                   instance.ContainsPredefinedFamilies<IStaticGraphicBase>();
        }

        public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume( CreateLinearVolumeCommand input,
                                                                       RepositoryWriteAccess access,
                                                                       IProduct product )
        {
            Guard.ThrowIf.Argument.IsNull( input, nameof( input ) );
            Guard.ThrowIf.Argument.IsNull( product, nameof( product ) );

            // Only the connection-point ids, the access and the product reach the creator; the
            // command's graphic is ignored here.
            return _linearVolumeCreator.CreateLinearVolume( input.FirstInstanceWithConnectionPoint,
                                                            input.SecondInstanceWithConnectionPoint,
                                                            access,
                                                            product,
                                                            true );
        }

        public IFallibleCommandOutput<EmptyOutput> TryConfigureAutoCutGraphic( RepositoryWriteAccess access,
                                                                              IProductInstance graphicProductInstance,
                                                                              Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<ILinearVolume> volumeFamily )
        {
            Guard.ThrowIf.Argument.IsNull( graphicProductInstance, nameof( graphicProductInstance ) );

            // The mesh configurator's result is passed back unchanged.
            return _cuttingConfigurator.TryConfigure( access, graphicProductInstance, volumeFamily );
        }
    }
