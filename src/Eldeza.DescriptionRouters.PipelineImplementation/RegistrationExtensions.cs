/*
 * Extension methods that each build a new concurrent calculation block registration by calling
 * calculationBlockStorage.GetBlock with a factory lambda and the registrations and functions that
 * lambda needs. GetBlock hands those arguments back to the lambda, which turns each registration
 * into a declared dependency of the context before building the block. WithWhereByInput also
 * subscribes to the notifier's PredicateChanged event and routes it to the created block through a
 * shared holder.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.PipelineImplementation.Building;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;
using Eldeza.Bim.Descriptions;
using Eldeza.Pipeline.BimBlocks;
using System;
using System.Collections.Generic;
using System.Threading;
using Prisarix.Common.Guard;

namespace Eldeza.DescriptionRouters.PipelineImplementation
{
    static class RegistrationExtensions
    {
        /// <summary>
        /// Holds the filter block for an event handler that is subscribed before the block exists,
        /// because the block is only created later inside the GetBlock factory.
        /// </summary>
        private sealed class WhereByInputBlockReference<TInput, TData>
        {
            /// <summary>
            /// Stays null until the factory lambda in WithWhereByInput runs and calls Set.
            /// </summary>
            private ConcurrentWhereByInputBlock<TInput, TData>? _block;

            public void Set(ConcurrentWhereByInputBlock<TInput, TData> block)
            {
                Guard.ThrowIf.Argument.IsNull(block);
                // The write is volatile because the event handler may read the field from another
                // thread, and it must see the stored reference.
                Volatile.Write(ref _block, block);
            }

            public void MarkInputInvalidated(TInput input)
            {
                Guard.ThrowIf.Argument.IsNull(input);

                // Before Set has run the read yields null, so the notification is silently dropped
                // rather than queued.
                Volatile.Read(in _block)?.MarkInputInvalidated(input);
            }
        }

        /// <summary>
        /// Wraps a block producing Optional&lt;TData&gt; so that the ids chosen by familyIds are
        /// looked up through familyFacadeRegistration, and combine turns the data and the resulting
        /// id-to-facade dictionary into the TResult.
        /// </summary>
        internal static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TResult>>, TInput, Optional<TResult>>
            WithFamilyFacades<TInput, TData, TResult>(
            this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
            Func<TData, IReadOnlyCollection<FamilyId>> familyIds,
            Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult> combine,
            IRegistration<IConcurrentCalculationBlock<FamilyId, Optional<IFamilyFacadeBase>>, FamilyId, Optional<IFamilyFacadeBase>> familyFacadeRegistration,
            ICalculationBlockStorage calculationBlockStorage)
        {
            Guard.ThrowIf.Argument.IsNull(originalRegistration);
            Guard.ThrowIf.Argument.IsNull(familyIds);
            Guard.ThrowIf.Argument.IsNull(combine);
            Guard.ThrowIf.Argument.IsNull(familyFacadeRegistration);
            Guard.ThrowIf.Argument.IsNull(calculationBlockStorage);

            // The four trailing arguments are passed back to the lambda as innerRegistration,
            // facadeRegistration, innerFamilyIds and innerCombine. The lambda uses those
            // parameters, not the outer ones. Both registrations are declared as taggable
            // dependencies.
            return calculationBlockStorage.GetBlock<IConcurrentCalculationBlock<TInput, Optional<TResult>>, TInput, Optional<TResult>,
                IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>,
                IRegistration<IConcurrentCalculationBlock<FamilyId, Optional<IFamilyFacadeBase>>, FamilyId, Optional<IFamilyFacadeBase>>,
                Func<TData, IReadOnlyCollection<FamilyId>>, Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult>>(
                (context, innerRegistration, facadeRegistration, innerFamilyIds, innerCombine) =>
                    new ConcurrentFamilyFacadesByIdsBlock<TInput, TData, TResult>(
                        context.DeclareTaggableDependency(innerRegistration),
                        context.DeclareTaggableDependency(facadeRegistration),
                        innerFamilyIds,
                        innerCombine),
                originalRegistration,
                familyFacadeRegistration,
                familyIds,
                combine);
        }

        /// <summary>
        /// Returns a registration whose block is built over the original one with predicate applied
        /// per input, and which is invalidated from outside whenever the notifier reports that the
        /// predicate changed for an input.
        /// </summary>
        internal static IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>
            WithWhereByInput<TInput, TData>(
                this IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>> originalRegistration,
                Func<TInput, bool> predicate,
                IDescriptionNotifier<TInput> notifier,
                IDescriptionBlockStorage descriptionBlockStorage,
                ICalculationBlockStorage calculationBlockStorage)

        {
            Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage);
            Guard.ThrowIf.Argument.IsNull(calculationBlockStorage);
            Guard.ThrowIf.Argument.IsNull(notifier);
            Guard.ThrowIf.Argument.IsNull(predicate);
            Guard.ThrowIf.Argument.IsNull(originalRegistration);

            // A new holder is created on each call, so each call's handler only reaches the block
            // built by that call's factory.
            var blockReference = new WhereByInputBlockReference<TInput, TData>();

            // This subscription is never removed here, so the handler and the holder stay
            // reachable from the notifier for as long as the notifier lives.
            notifier.PredicateChanged += (object? _, TInput id) =>
                blockReference.MarkInputInvalidated(id);

            var registration = calculationBlockStorage.GetBlock<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>,
                IRegistration<IConcurrentCalculationBlock<TInput, Optional<TData>>, TInput, Optional<TData>>, Func<TInput, bool>, IDescriptionNotifier<TInput>>(
                (context, innerRegistration, innerPredicate, notifier) =>
                {
                    // The predicate is wrapped in a new lambda that forwards each id to
                    // innerPredicate. The original registration is declared as a plain dependency,
                    // not a taggable one.
                    var positionsNearbyBlock = new ConcurrentWhereByInputBlock<TInput, TData>(
                        context.DeclareDependency(innerRegistration),
                        id => innerPredicate(id));

                    // Publishing the block here lets later PredicateChanged events reach it. If
                    // the factory ran again, the newest block would replace the stored one.
                    blockReference.Set(positionsNearbyBlock);

                    return positionsNearbyBlock;
                },
                originalRegistration,
                predicate,
                notifier);

            // The returned registration is tied to the same notifier in the description storage,
            // in addition to the per-input invalidation handled above.
            descriptionBlockStorage.RegisterExternallyInvalidatedBlock(registration, notifier);

            return registration;
        }

        /// <summary>
        /// Builds incut points per product instance from four inputs. The first is the given
        /// id-to-id registration. The others are the instances-in-product provider and the
        /// linear-volume and connection-description providers taken from descriptionBlockStorage.
        /// </summary>
        internal static IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<SurfaceIncutPoints>>, ProductInstanceId, Optional<SurfaceIncutPoints>>
            WithSelectNotEmptyIncutPoints(
                this IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<ProductInstanceId>>, ProductInstanceId, Optional<ProductInstanceId>> registration,
                IDescriptionBlockStorage descriptionBlockStorage,
                ICalculationBlockStorage calculationBlockStorage)
        {
            Guard.ThrowIf.Argument.IsNull(calculationBlockStorage);
            Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage);
            Guard.ThrowIf.Argument.IsNull(registration);

            // These three registrations are looked up before GetBlock and passed as its trailing
            // arguments, so the factory receives them as instancesRegistration,
            // volumesRegistration and pointsRegistration.
            var instanceIdsInside = descriptionBlockStorage.GetInstancesInProductProviderRegistration();
            var volumes = descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<IInstanceWithLinearVolume>();
            var points = descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<IGlobalInstanceWithConnectionDescription>();

            // The constructor arguments follow the order of the trailing GetBlock arguments, and
            // each registration is declared as a plain dependency of the context.
            return calculationBlockStorage.GetBlock<IConcurrentCalculationBlock<ProductInstanceId, Optional<SurfaceIncutPoints>>, ProductInstanceId, Optional<SurfaceIncutPoints>,
                IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<ProductInstanceId>>, ProductInstanceId, Optional<ProductInstanceId>>,
                IRegistration<IConcurrentInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>>,
                IRegistration<IConcurrentProductInstanceDescriptionProvider<IInstanceWithLinearVolume>, ProductInstanceId, Optional<IInstanceWithLinearVolume>>,
                IRegistration<IConcurrentProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription>, ProductInstanceId, Optional<IGlobalInstanceWithConnectionDescription>>>(
                (context, idsRegistration, instancesRegistration, volumesRegistration, pointsRegistration)
                    => new ConcurrentIncutPointsForProductInstanceProvider(
                            context.DeclareDependency(idsRegistration),
                            context.DeclareDependency(instancesRegistration),
                            context.DeclareDependency(volumesRegistration),
                            context.DeclareDependency(pointsRegistration)
                        ),
                registration,
                instanceIdsInside,
                volumes,
                points);
        }
    }
}
