using System.Threading.Tasks;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Creates child lifetimes of a lifetime: with the parent's scope, or with a scope of their own
/// holding the tag's and the given registrations.
/// </summary>
internal interface ILifetimeFactory
{
    INestedLifetime Create(ILifetimeImplementation parent);

    INestedLifetime Create<TLifetimeTag>(ILifetimeImplementation parent) where TLifetimeTag : INamedLifetimeTag;

    INestedLifetime Create(ILifetimeImplementation parent, ConstantList<IRegistration> additionalRegistrations);

    INestedLifetime Create<TLifetimeTag>(ILifetimeImplementation parent, ConstantList<IRegistration> additionalRegistrations)
        where TLifetimeTag : INamedLifetimeTag;

    IAsyncNestedLifetime CreateAsync(ILifetimeImplementation parent);

    ValueTask<IAsyncNestedLifetime> CreateAsync<TLifetimeTag>(ILifetimeImplementation parent) where TLifetimeTag : INamedLifetimeTag;

    ValueTask<IAsyncNestedLifetime> CreateAsync(ILifetimeImplementation parent, ConstantList<IRegistration> additionalRegistrations);

    ValueTask<IAsyncNestedLifetime> CreateAsync<TLifetimeTag>(ILifetimeImplementation parent, ConstantList<IRegistration> additionalRegistrations)
        where TLifetimeTag : INamedLifetimeTag;
}
