/*
 * Rebuilds the linear volume of each listed product inside one repository transaction. Products
 * that are missing or lack the ILinearVolume family are skipped without a message. A product is
 * rebuilt only if it has exactly one parametric graphic and exactly two instances with both a
 * connection point and a graphic model, and those two points are mirrored. Every rejected product
 * and every creator error adds a message prefixed with the product name, and later products are
 * still processed. When the transaction ends, any collected message turns the output into one
 * failure that joins them all.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.CommandHandlers.Resources;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.Products;
using Eldeza.Geometry;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentUpdateLinearVolumeCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UpdateLinearVolumeCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentLinearVolumeCreator _linearVolumeCreator;
 
        public ConcurrentUpdateLinearVolumeCommandHandler( IConcurrentRepository repository,
                                                           IConcurrentLinearVolumeCreator linearVolumeCreator )
        {
            Guard.ThrowIf.Argument.IsNull( linearVolumeCreator, nameof( linearVolumeCreator ) );
            Guard.ThrowIf.Argument.IsNull( repository, nameof( repository ) );

            _repository = repository;
            _linearVolumeCreator = linearVolumeCreator;
        }

        public bool TryHandle( UpdateLinearVolumeCommand input, out IFallibleCommandOutput<EmptyOutput> output )
        {
            Guard.ThrowIf.Argument.IsNull( input, nameof( input ) );
            // The lambda below fills this list, so messages from all products end up in the single
            // output.
            var errorMessages = new List<string>();

            var isExecuted = _repository.TryExecuteTransaction( access =>
                                               {
                                                   foreach( var productId in input.ProductIds )
                                                   {
                                                       // A missing product id or a product that is not a
                                                       // linear volume is ignored and produces no message.
                                                       if( !access.TryGetProduct( productId, out var product ) 
                                                           || !product.ContainsPredefinedFamilies<ILinearVolume>() )
                                                       {
                                                           continue;
                                                       }

                                                       // This is the set of instances carrying both a
                                                       // connection point and a graphic model. Its first
                                                       // two entries become the start and end of the
                                                       // rebuilt volume.
                                                       var instancesWithConnection = product.GetInstancesOfFamiliesCombination<ISpaceConnectionPoint, ISpaceGraphicModel>( false );
               
                                                       // This check runs before the connection-point count,
                                                       // so a product failing both checks reports only the
                                                       // parametric-graphic message.
                                                       if( product.GetInstancesOfFamily<IParametricGraphic>( false ).Count != 1 )
                                                       {
                                                           errorMessages.Add( GetErrorMessage( product, Strings.NumberOfParametricGraphicsIsNotEqualToOne ) );
                                                           continue;
                                                       }

                                                       // For example, a product with three such instances
                                                       // gets WrongConnectionPointsCount and is skipped.
                                                       // Exactly two are required because the code below
                                                       // indexes entries 0 and 1.
                                                       if( instancesWithConnection.Count != 2 )
                                                       {
                                                           errorMessages.Add( GetErrorMessage( product, Strings.WrongConnectionPointsCount ) );
                                                           continue;
                                                       }

                                                       if( !AreConnectionPointsMirrored( instancesWithConnection ) )
                                                       {
                                                           errorMessages.Add( GetErrorMessage( product, Strings.ConnectionPointsAreNotMirrored ) );
                                                           continue;
                                                       }

                                                       // The last argument is false, the same value the
                                                       // parametric creator passes. Only the error list is
                                                       // read; the success data is discarded.
                                                       if( !_linearVolumeCreator.CreateLinearVolume( instancesWithConnection[ 0 ].Id,
                                                                                                    instancesWithConnection[ 1 ].Id,
                                                                                                    access,
                                                                                                    product,
                                                                                                    false ).TryGetData( out _, out var errors ) )
                                                       {
                                                           foreach( var error in errors )
                                                           {
                                                               errorMessages.Add( GetErrorMessage( product, error ) );
                                                           }
                                                       }
                                                   }
                                               }, TransactionDescription.UpdatingLinearVolume );

            // The output depends only on the collected messages. For example, errors "\"A\" - x"
            // and "\"B\" - y" are joined as "\"A\" - x,\"B\" - y" inside the failure text.
            output = errorMessages.Any()
                         ? FallibleCommandOutput.Fail( Strings.OneOrMoreLinearVolumesAreNotUpdated( string.Join( ',', errorMessages ) ) )
                         : FallibleCommandOutput.Success();

            // The return value reports whether the transaction ran, not whether every product was
            // updated. It can be true while output is a failure.
            return isExecuted;
        }

        /// <summary>
        /// Expects exactly two entries, which the caller ensures by checking the count first. Entry
        /// 0 is treated as the start and entry 1 as the end.
        /// </summary>
        private static bool AreConnectionPointsMirrored( ReadOnlyList<IProductInstance> instancesWithConnection )
        {
            var startGraphics = instancesWithConnection[ 0 ].GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
            var endGraphics = instancesWithConnection[ 1 ].GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
            var startConnectionPoint = instancesWithConnection[ 0 ].GetPredefinedFamilyOrThrow<ISpaceConnectionPoint>();
            var endConnectionPoint = instancesWithConnection[ 1 ].GetPredefinedFamilyOrThrow<ISpaceConnectionPoint>();

            // Each point's parameters combine its graphic model's transformation with its
            // connection point facade. The mirror test itself is done by
            // ConnectionPointParameters.ArePointsMirrored.
            return new ConnectionPointParameters( startGraphics.Facade().Transformation, startConnectionPoint.Facade() )
                .ArePointsMirrored( new ConnectionPointParameters( endGraphics.Facade().Transformation, endConnectionPoint.Facade() ) );
        }

        private static string GetErrorMessage( IProduct product, string message )
        {
            // For a product named Duct and the message "m", this gives "Duct" in quotes followed
            // by " - m".
            return $"\"{product.GetProductName()}\" - {message}";
        }
    }
