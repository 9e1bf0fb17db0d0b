/*
 * Supplies the generic ConcurrentReactorAggregator with the holder of platform
 * IDbObjectDeserializationReactor listeners, giving an aggregator resolved in the application
 * lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform.Reactors.DeserializationReactors;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.DeserializationReactors;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentDeserializationReactorsAggregator : ConcurrentReactorAggregator<Eldeza.CadPlatform.Reactors.DeserializationReactors.IDbObjectDeserializationReactor>
{
    /// <summary>
    /// The base constructor receives the holder before this null check runs.
    /// </summary>
    public ConcurrentDeserializationReactorsAggregator(IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.DeserializationReactors.IDbObjectDeserializationReactor> reactorHolder) : base(reactorHolder)
    {
        reactorHolder.ThrowIfNull();
    }
}
