/*
 * Marks the aggregator for document-manager listeners for reactor resolution under the
 * application-lifetime tag and hands the base class the concurrent listener holder; the class adds
 * no members of its own.
 */
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using IDocManagerReactor = Eldeza.CadPlatform.Reactors.DocumentReactors.IDocManagerReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors
{
    [ResolveReactor(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentDocManagerReactorAggregator : ConcurrentReactorAggregator<IDocManagerReactor>
    {
        public ConcurrentDocManagerReactorAggregator(
            IConcurrentReactorListenerHolder<IDocManagerReactor> reactorHolder)
            : base(reactorHolder)
        {
            // This runs after the base constructor, because base(...) executes first, so the base
            // has already received the holder when this check throws.
            Guard.ThrowIf.Argument.IsNull(reactorHolder, nameof(reactorHolder));
        }
    }
}
