/*
 * Creates an isolated child of the root Autofac scope holding the registrations for TLifetimeTag
 * plus the given objects as instances, resolves TReturn in it, and hands both back in a wrapper
 * that owns the child. Inside the child, ILifetime is a single externally owned
 * LifetimeWithOwnScope over that child scope, so Autofac does not dispose it and the wrapper does.
 * If resolving TReturn fails, the new lifetime is disposed before the exception propagates, so
 * nothing is left open.
 */
using Autofac;
using Eldeza.Container.Registration;
using Prisarix.Collections.WriteProtected.Constant.List;
// ReSharper disable InvertIf

namespace Eldeza.Container.Implementation;

internal sealed class IsolatedLifetimeFactory<TLifetimeTag, TReturn>
    : IIsolatedLifetimeFactory<TLifetimeTag, TReturn>
    where TLifetimeTag : IIsolatedLifetimeTag
{
    public IsolatedLifetimeFactory(ILifetimeScope rootLifetimeScope, IRegistrationsProvider registrationsProvider, IRegistrator registrator)
    {
        Guard.ThrowIf.Argument.IsNull(rootLifetimeScope);
        Guard.ThrowIf.Argument.IsNull(registrationsProvider);
        Guard.ThrowIf.Argument.IsNull(registrator);

        _rootLifetimeScope = rootLifetimeScope;
        _registrationsProvider = registrationsProvider;
        _registrator = registrator;
    }

    public IIsolatedLifetimeWrapper<TReturn> Create(params object[] objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        var registrations = GetRegistrations(objects);

        // The resolved ILifetime is cast to INestedLifetime, so the lifetime registered below must
        // implement it.
        INestedLifetime lifetime = (INestedLifetime)_rootLifetimeScope.BeginLifetimeScope(builder =>
        {
            var builderFactory = new RegistrationBuilderFactory(builder, false);

            _registrator.Register(builderFactory, registrations);

            // Registering of services of resolving lifetime and lifetime itself
            builder.Register(_ => new LifetimeWithOwnScope(
                    _.Resolve<ILifetimeScope>(),
                    new LifetimeFactory(_.Resolve<IRegistrationsProvider>(), _.Resolve<IRegistrator>()))).As<ILifetime>().
                SingleInstance().ExternallyOwned();
            // Resolving IResolvingLifetimeCorrectionScope in this child yields the shared empty
            // scope, whose Dispose does nothing, so the thread's resolving lifetime is not changed
            // through it.
            builder.Register(_ => ComponentResolutionContext.CurrentThreadContext.BeginEmptyCorrectionScope()).
                As<IResolvingLifetimeCorrectionScope>().SingleInstance().ExternallyOwned();
        }).Resolve<ILifetime>();

        try
        {
            return new IsolatedLifetimeWrapper<TReturn>(
                Resolver.Resolve<TReturn>((ILifetimeImplementation)lifetime),
                lifetime);
        }
        catch
        {
            lifetime.Dispose();
            throw;
        }
    }

    private ConstantList<IRegistration> GetRegistrations(params object[] objects)
    {
        // Adding instances as singletons before registered ones to overwrite is with different values
        var originalRegistrations = _registrationsProvider.GetRegistrations<TLifetimeTag>();

        // Capacity is exact: for 3 tag registrations and 2 objects it is 5.
        var builder = ConstantList.CreateBuilder<IRegistration>(originalRegistrations.Count + objects.Length);
        foreach (var obj in objects)
        {
            // Each object becomes an instance registration under TLifetimeTag, in argument order.
            var registration = new InstanceRegistration<TLifetimeTag>(obj);
            builder.Add(registration);
        }
        builder.AddRangeReadOnly(originalRegistrations);

        return builder.MoveToConstant();
    }

    private readonly ILifetimeScope _rootLifetimeScope;
    private readonly IRegistrationsProvider _registrationsProvider;
    private readonly IRegistrator _registrator;
}
