/*
 * Binds the holder of platform IDatabaseReactor listeners to the generic
 * ConcurrentReactorAggregator base, giving an aggregator resolved in the application lifetime
 * scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentDatabaseReactorAggregator : ConcurrentReactorAggregator<Eldeza.CadPlatform.Reactors.DatabaseReactors.IDatabaseReactor>
{
    /// <summary>
    /// The base constructor receives the holder before this null check runs.
    /// </summary>
    public ConcurrentDatabaseReactorAggregator(IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.DatabaseReactors.IDatabaseReactor> reactorHolder) : base(reactorHolder)
    {
        reactorHolder.ThrowIfNull();
    }
}
