/*
 * Handles batches of construction-fix requests from the event broker, going through each message
 * in order and passing its product id to the fix named by its kind: remapping instances, rebinding
 * objects or adding a root construction. The subscriber's strategy types ask for straight
 * publishing and raising on the UI thread. Each fix is awaited before the next message starts, and
 * ConfigureAwait(true) keeps continuations on the captured context. The container attribute scopes
 * one instance to a lifetime scope matching IProjectLifetimeTag.
 */
using System;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientCommands.AddRootConstruction;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentConstructionFixRequestHandler : IConcurrentEventSubscriber<object, ConstructionFixRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
    {

        private readonly IConstructionMappingsFix _mappingsFix;
        private readonly IConstructionBindingsFix _bindingsFix;
        private readonly IRootConstructionAddition _rootConstructionAddition;


        public ConcurrentConstructionFixRequestHandler([NotNull] IConstructionMappingsFix mappingsFix,
                                                       [NotNull] IConstructionBindingsFix bindingsFix,
                                                       [NotNull] IRootConstructionAddition rootConstructionAddition)
        {
            Guard.ThrowIf.Argument.IsNull(mappingsFix, nameof(mappingsFix));
            Guard.ThrowIf.Argument.IsNull(bindingsFix, nameof(bindingsFix));
            Guard.ThrowIf.Argument.IsNull(rootConstructionAddition, nameof(rootConstructionAddition));
            _mappingsFix = mappingsFix;
            _bindingsFix = bindingsFix;
            _rootConstructionAddition = rootConstructionAddition;
        }


        /// <summary>
        /// Messages run one after another. If a fix throws, the rest of the pack is skipped and the
        /// exception surfaces through the returned task.
        /// </summary>
        public async Task OnRaise(EventPack<ConstructionFixRequestedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
            foreach (var message in pack)
            {
                var eventArgs = message.EventArgs;
                // Awaiting inside the loop means two fixes from one pack never overlap, even when
                // they target the same product.
                await FixAsync(eventArgs.ProductId, eventArgs.Fix).ConfigureAwait(true);
            }
        }


        /// <summary>
        /// An enum value with no case throws ArgumentOutOfRangeException from this method itself,
        /// before any fix is started.
        /// </summary>
        private Task FixAsync(ProductId productId, ConstructionFix fix)
            => fix switch
            {
                ConstructionFix.RemapInstances => _mappingsFix.FixAsync(productId),
                ConstructionFix.RebindObjects => _bindingsFix.FixAsync(productId),
                ConstructionFix.AddRootConstruction => _rootConstructionAddition.AddAsync(productId),
                _ => throw new ArgumentOutOfRangeException(nameof(fix), fix, null)
            };

    }

}
