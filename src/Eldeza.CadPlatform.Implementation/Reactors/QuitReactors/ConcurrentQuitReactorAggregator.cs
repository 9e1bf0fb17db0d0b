/*
 * Specializes the shared reactor aggregator for quit listeners in the application lifetime scope.
 * It adds only a null check on the holder, which runs after the base constructor has already
 * received it.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.QuitReactors
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;

    [ResolveReactor(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentQuitReactorAggregator : ConcurrentReactorAggregator<Eldeza.CadPlatform.Reactors.QuitReactors.IQuitReactorListener>
    {
        public ConcurrentQuitReactorAggregator(IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.QuitReactors.IQuitReactorListener> reactorHolder)
            : base(reactorHolder)
        {
            Guard.ThrowIf.Argument.IsNull(reactorHolder, nameof(reactorHolder));
        }
    }
}
