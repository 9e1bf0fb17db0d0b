/*
 * Specialises the generic concurrent reactor aggregator for platform input-context listeners by
 * passing it the listener holder. The null check runs only after the base constructor has already
 * received the holder.
 */
using Eldeza.CadPlatform.Reactors.InputContextReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentInputContextReactorAggregator
    : ConcurrentReactorAggregator<IInputContextReactor>
{
    public ConcurrentInputContextReactorAggregator(IConcurrentReactorListenerHolder<IInputContextReactor> reactorHolder) : base(reactorHolder)
    {
        Guard.ThrowIf.Argument.IsNull(reactorHolder);
    }
}
